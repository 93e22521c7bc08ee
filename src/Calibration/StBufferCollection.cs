/*
 * Converts a measured code and a temperature into pH, using buffer solutions as calibration
 * standards. Each StBuffer keeps two tables sorted by temperature: known pH points and
 * measured-code calibration points. Lookups find the two bracketing points by binary search and
 * interpolate linearly between them; outside the table they extrapolate from the first or last
 * pair. StBufferCollection evaluates every calibrated buffer at the requested temperature, builds
 * a code-to-pH table from the results, and interpolates in that table in the same way. Because
 * AddCalPoint reads the pH curve when it is called, pH points should be added before calibration
 * points.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calibration
{
    /// <summary>
    /// контрольная точка буфера по температуре на шкале "температура, pH"
    /// </summary>
    public class StBufPHPoint : IComparable<StBufPHPoint>
    {
        #region private fields
        //-------------------------------------------
        private double _t;
        private double _ph;
        //-------------------------------------------
        #endregion
        #region constructors
        //-------------------------------------------
        public StBufPHPoint()
        {}
        //-------------------------------------------
        public StBufPHPoint(double at, double aph)
        { _t = at; _ph = aph; }
        //-------------------------------------------
        #endregion
        #region public properties
        //-------------------------------------------
        /// <summary>
        /// t
        /// </summary>
        public double t
        {
            get { return _t; }
            set { _t = value; }
        }
        /// <summary>
        /// ph
        /// </summary>
        public double ph
        {
            get { return _ph; }
            set { _ph = value; }
        }
        //-------------------------------------------
        #endregion
        #region interface IComparable<StBufPHPoint>
        //-------------------------------------------
        public int CompareTo(StBufPHPoint other)
        {
            // Points are ordered by temperature alone, so List.Sort gives ascending t. Points with
            // equal t compare as equal, and List.Sort is unstable, so their relative order is not
            // fixed. A null argument throws NullReferenceException.
            return _t.CompareTo(other._t);
        }
        //-------------------------------------------
        #endregion
    }
    /// <summary>
    /// контрольная точка буфера по температуре на шкале "температура, код и (или) pH"
    /// </summary>
    public class StBufCalPoint : IComparable<StBufCalPoint>
    {
        #region private fields
        //-------------------------------------------
        private double _t;
        private double _code;
        /// <summary>
        /// Stays 0 when the two-argument constructor is used. In StBuffer it is filled from the
        /// buffer's pH curve at insertion time and is printed only by the ToString methods, never
        /// read by the lookups.
        /// </summary>
        private double _ph;
        //-------------------------------------------
        #endregion
        #region constructors
        //-------------------------------------------
        public StBufCalPoint()
        {}
        //-------------------------------------------
        public StBufCalPoint(double at, double acode)
        { _t = at; _code = acode; }
        //-------------------------------------------
        public StBufCalPoint(double at, double acode, double aph)
        { _t = at; _code = acode; _ph = aph; }
        //-------------------------------------------
        #endregion
        #region public properties
        //-------------------------------------------
        /// <summary>
        /// t
        /// </summary>
        public double t
        {
            get { return _t; }
            set { _t = value; }
        }
        /// <summary>
        /// code
        /// </summary>
        public double code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// ph
        /// </summary>
        public double ph
        {
            get { return _ph; }
            set { _ph = value; }
        }
        //-------------------
        #endregion
        #region interface IComparable<StBufCalPoint>
        //-------------------------------------------
        public int CompareTo(StBufCalPoint other)
        {
            return _t.CompareTo(other._t);
        }
        //-------------------------------------------
        #endregion
        #region string open functions
        //-------------------------------------------
        /// <summary>
        /// перевод в строку
        /// </summary>
        public override string ToString()
        {
            // Temperature and pH get two decimals and the code is rounded to a whole number, all
            // in the current culture; for example t=25, code=1234.6, ph=7 gives "[25.00, 1235,
            // 7.00]" where the decimal separator is a dot.
            return "[" + _t.ToString("f2") + ", " + _code.ToString("f0") + ", " + _ph.ToString("f2") + "]";
        }
        //-------------------------------------------
        #endregion
    }
    /// <summary>
    /// буфер
    /// </summary>
    public class StBuffer : IComparable<StBuffer>
    {
        #region private fields
        //-------------------------------------------
        private string _name;
        private double _phRef;
        /// <summary>
        /// Kept in ascending temperature order by AddPHPoint, which ph(t) needs for its binary
        /// search; assigning a list through the setter or adding to it directly skips that sort.
        /// </summary>
        private List<StBufPHPoint> _phPointCol;
        /// <summary>
        /// Kept in ascending temperature order by AddCalPoint for the binary search in code(t),
        /// with the same caveat about the setter and direct adds.
        /// </summary>
        private List<StBufCalPoint> _calPointCol;
        //-------------------------------------------
        #endregion
        #region constructors
        //-------------------------------------------
        public StBuffer()
        {
            // Both constructors create empty lists, so the add and lookup methods never meet a
            // null list unless a setter assigns one.
            _phPointCol = new List<StBufPHPoint>();
            _calPointCol = new List<StBufCalPoint>();
        }
        //-------------------------------------------
        public StBuffer(string aname, double aphRef)
        {
            // phRef orders buffers inside the collection and is the pH that ph(t) returns when the
            // buffer has no pH points.
            _name = aname; _phRef = aphRef;
            _phPointCol = new List<StBufPHPoint>();
            _calPointCol = new List<StBufCalPoint>();
        }
        //-------------------------------------------
        #endregion
        #region public properties
        //-------------------------------------------
        /// <summary>
        /// property Name
        /// </summary>
        public string name
        {
            get { return _name; }
            set { _name= value; }
        }
        /// <summary>
        /// property phRef
        /// </summary>
        public double phRef
        {
            get { return _phRef; }
            set { _phRef = value; }
        }
        /// <summary>
        /// коллекция контрольных точек
        /// </summary>
        public List<StBufPHPoint> phPointCol
        {
            get { return _phPointCol; }
            set { _phPointCol = value; }
        }
        /// <summary>
        /// добавление контрольной точки
        /// </summary>
        public void AddPHPoint(double at, double aph)
        {
            _phPointCol.Add(new StBufPHPoint(at, aph));
            // The list is re-sorted after every insertion so the binary search in ph(t) always
            // sees ordered data; each add costs a full sort.
            _phPointCol.Sort();
        }
        //-------------------
        /// <summary>
        /// коллекция калибровочных точек
        /// </summary>
        public List<StBufCalPoint> calPointCol
        {
            get { return _calPointCol; }
            set { _calPointCol = value; }
        }
        /// <summary>
        /// добавление калибровочной точки
        /// </summary>
        public void AddCalPoint(double at, double acode)
        {
            // The stored pH comes from the current pH curve; with pH points (20, 4.00) and (30,
            // 4.02), a calibration at 25 stores 4.00 + 0.02*5/10 = 4.01. pH points added later do
            // not update it.
            double aph = ph(at);
            _calPointCol.Add(new StBufCalPoint(at, acode, aph));
            _calPointCol.Sort();
        }
        //-------------------------------------------
        #endregion
        #region string open functions
        //-------------------------------------------
        /// <summary>
        /// преобразование в строку
        /// </summary>
        public override string ToString()
        {
            string s = "";
            s = s + "name = " + _name;
            // Unlike the point values, phRef is printed with the default double format, not a
            // fixed number of decimals.
            s = s + "\r\nphRef = " + _phRef;
            s = s + "\r\nphPointColl:";
            foreach (StBufPHPoint pt in _phPointCol)
                s = s + "\r\n\t["  + pt.t.ToString("f2")
                      + ", " + pt.ph.ToString("f2") + "]";
            // In this listing the code is printed with two decimals, while StBufCalPoint.ToString
            // rounds it to a whole number.
            s = s + "\r\ncalPointColl:";
            foreach (StBufCalPoint pt in _calPointCol)
                s = s + "\r\n\t[" + pt.t.ToString("f2")
                      + ", " + pt.code.ToString("f2") + ", " + pt.ph.ToString("f2") + "]";
            return s;
        }
        //-------------------------------------------
        #endregion
        #region interface IComparable<StBuffer>
        //------------------
        public int CompareTo(StBuffer other)
        {
            // Buffers are ordered by reference pH, so the collection's list runs from the lowest
            // to the highest phRef.
            return _phRef.CompareTo(other._phRef);
        }
        //---------------------
        #endregion
        #region вычисляемые свойства
        //--------------------
        /// <summary>
        /// вычислить рН при температуре t
        /// </summary>
        public double ph(double t)
        {
            // Picks indices i0 and i1 of two neighbouring points and interpolates linearly between
            // them. Below the first point it uses points 0 and 1, and above the last it uses the
            // last two, so values outside the table are extrapolated rather than clamped. With
            // points (10, 4.00), (20, 4.01), (30, 4.03), t=40 gives 4.01 + 0.02*20/10 = 4.05.
            int i0, i1, if0;
            // если контрольных точек не было, то возвращаем только _phRef
            if (_phPointCol.Count <= 0) return _phRef;
            // если была только одна контрольная точка, то возвращаем эту фиксированную рН
            if (_phPointCol.Count == 1) return _phPointCol[0].ph;
            // теперь ищем нагляднее
            i0 = 0;
            i1 = _phPointCol.Count - 1;
            if (t <= _phPointCol[i0].t) i1 = i0 + 1;
            else
            if (t >= _phPointCol[i1].t) i0 = i1 - 1;
            else
            {
                // Inside the range the loop keeps point[i0].t <= t < point[i1].t and halves the
                // gap until the two indices are adjacent; for t=25 with the three points above,
                // if0=1 moves i0 to 1, and the result is 4.01 + 0.02*5/10 = 4.02.
                while (i1 - i0 > 1)
                {
                    // Integer division rounds down, so if0 lies strictly between i0 and i1 while
                    // they differ by more than one, and the loop always terminates.
                    if0 = (i0+i1) / 2;
                    if (t < _phPointCol[if0].t) i1 = if0;
                         else i0 = if0;
                }
            }
            // Two points that share the same t would divide by zero on the next line.
            if (_phPointCol[i1].t == _phPointCol[i0].t) return _phPointCol[i1].ph;
            return _phPointCol[i0].ph + (_phPointCol[i1].ph - _phPointCol[i0].ph) * (t - _phPointCol[i0].t) / (_phPointCol[i1].t - _phPointCol[i0].t);
         }
        //---------------
        /// <summary>
        /// вычислить искомый код при температуре t
        /// </summary>
        public double code(double t)
        {
            // Same search and interpolation as ph(t), applied to the calibration table. With no
            // points it returns -1, and with one point it returns that point's code at every
            // temperature. With points (20, 1000) and (30, 1100), t=24 gives 1000 + 100*4/10 =
            // 1040.
            int i0, i1, if0;
            // если контрольных точек не было, то возвращаем -1
            if (_calPointCol.Count <= 0) return -1.0;
            // если была только одна контрольная точка, 
            // то возвращаем фиксированный код
            if (_calPointCol.Count == 1) return _calPointCol[0].code;
            // теперь ищем нагляднее
            i0 = 0;
            i1 = _calPointCol.Count - 1;
            if (t <= _calPointCol[i0].t) i1 = i0 + 1;
            else
            if (t >= _calPointCol[i1].t) i0 = i1 - 1;
            else
            {
                while (i1 - i0 > 1)
                {
                    if0 = (i0 + i1) / 2;
                    if (t < _calPointCol[if0].t) i1 = if0;
                    else i0 = if0;
                }
            }
            // Two calibration points at the same temperature would make the interpolation divide
            // by zero, so the code of the upper index is returned instead.
            if (_calPointCol[i1].t == _calPointCol[i0].t) return _calPointCol[i1].code;
            // Same linear interpolation and extrapolation as ph(t), on code instead of pH.
            return _calPointCol[i0].code + (_calPointCol[i1].code - _calPointCol[i0].code) * (t - _calPointCol[i0].t) / (_calPointCol[i1].t - _calPointCol[i0].t);
        }
        //-------------------
        #endregion
    }
    /// <summary>
    /// точка зависимости pH от кода
    /// </summary>
    public class CodePHPoint : IComparable<CodePHPoint>
    {
        #region private fields
        //-------------------------------------------
        private double _code;
        private double _ph;
        //-------------------------------------------
        #endregion
        #region constructors
        //-------------------------------------------
        public CodePHPoint()
        {}
        //-------------------------------------------
        public CodePHPoint(double acode, double aph)
        { _code = acode; _ph = aph; }
        //-------------------------------------------
        #endregion
        #region public properties
        //-------------------------------------------
        /// <summary>
        /// code
        /// </summary>
        public double code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// ph
        /// </summary>
        public double ph
        {
            get { return _ph; }
            set { _ph = value; }
        }
        //-------------------------------------------
        #endregion
        #region interface IComparable<CodePHPoint>
        //-------------------------------------------
        public int CompareTo(CodePHPoint other)
        {
            // Ordering by code lets StBufferCollection.ph binary-search this table by the measured
            // code.
            return _code.CompareTo(other._code);
        }
        //-------------------------------------------
        #endregion
    }
    /// <summary>
    /// коллекция буферов
    /// </summary>
    public class StBufferCollection
    {
        #region private fields
        //-------------------------------------------
        private List<StBuffer> _stBufCol;
        /// <summary>
        /// Cleared and rebuilt on every call to ph, so it holds only the table from the last call;
        /// concurrent calls on one instance would share and overwrite this list.
        /// </summary>
        private List<CodePHPoint> _codePHPointCol; // заполняется до вычислений функций
        //-------------------------------------------
        #endregion
        #region constructors
        //-------------------------------------------
        public StBufferCollection()
        {
            _stBufCol = new List<StBuffer>();
            _codePHPointCol = new List<CodePHPoint>();
        }
        //-------------------------------------------
        #endregion
        #region public properties
        //-------------------------------------------
        /// <summary>
        /// collection of buffers
        /// </summary>
        public List<StBuffer> stBufCol
        {
            get { return _stBufCol; }
            set { _stBufCol = value; }
        }
        /// <summary>
        /// добавление буфера
        /// </summary>
        public void AddStBuf(StBuffer asb)
        {
            _stBufCol.Add(asb);
            // Keeps buffers ordered by phRef; ph() does not depend on this order, because it
            // re-sorts its own table by code.
            _stBufCol.Sort();
        }
        //-------------------------------------------
        #endregion
        #region string open functions
        //-------------------------------------------
        /// <summary>
        /// преобразование в строку
        /// </summary>
        public override string ToString()
        {
            string s = "Коллекция буферных растворов:";
            int n = 0;
            foreach (StBuffer sb in _stBufCol)
            {
                // Post-increment numbers the buffers from #0 in list order, that is, by ascending
                // phRef.
                s = s + "\r\n#" + n++ + " -------------------";
                s = s + "\r\n" + sb.ToString();
            }
            return s;
        }
        //-------------------------------------------
        #endregion
        #region вычисляемые свойства
        //------------------
        /// <summary>
        /// вычислить pH раствора при заданном коде
        /// </summary>
        public double ph(double at, double acode)
        {
            // Each calibrated buffer gives one point (its code at temperature at, its pH at at),
            // and the result is interpolated by acode in that table. It returns 0.0 when no buffer
            // has calibration points, and the single buffer's pH when only one has them. Example
            // at 25: buffer A at (1000, 4.01) and B at (2000, 7.00), acode 1500 gives 4.01 +
            // 2.99*500/1000 = 5.505.
            int i0, i1, if0;
            //----------------
            _codePHPointCol.Clear();
            // заполняем _codePHPointCol
            foreach (StBuffer sb in _stBufCol)
            {
                // Buffers without calibration points are skipped, so their code(at) fallback of -1
                // never enters the table.
                if (sb.calPointCol.Count > 0)
                    _codePHPointCol.Add(new CodePHPoint(sb.code(at), sb.ph(at)));
            }
            // Sorted by code, not by pH, because the search below looks up by code.
            _codePHPointCol.Sort();
            //-----------------
            if (_codePHPointCol.Count <= 0) return 0.0;
            // если была только одна контрольная точка, 
            // то возвращаем фиксированную pH
            if (_codePHPointCol.Count == 1) return _codePHPointCol[0].ph;
            i0 = 0;
            i1 = _codePHPointCol.Count - 1;
            // A code below the smallest or above the largest buffer code is extrapolated from the
            // two end points, so the result can fall outside the range of the buffers' pH values.
            if (acode <= _codePHPointCol[i0].code) i1 = i0 + 1;
            else
                if (acode >= _codePHPointCol[i1].code) i0 = i1 - 1;
                else
                {
                    while (i1 - i0 > 1)
                    {
                        if0 = (i0 + i1) / 2;
                        // The same halving search as in StBuffer, keeping code[i0] <= acode <
                        // code[i1].
                        if (acode < _codePHPointCol[if0].code) i1 = if0;
                        else i0 = if0;
                    }
                }
            // Two buffers that give the same code at this temperature would divide by zero below.
            if (_codePHPointCol[i1].code == _codePHPointCol[i0].code) return _codePHPointCol[i1].ph;
            // Linear interpolation in code between the two bracketing buffers, using each buffer's
            // pH at the requested temperature and not its phRef.
            return _codePHPointCol[i0].ph + (_codePHPointCol[i1].ph - _codePHPointCol[i0].ph) * (acode - _codePHPointCol[i0].code) / (_codePHPointCol[i1].code - _codePHPointCol[i0].code);
        }
        //---------------
        #endregion
    }
}
