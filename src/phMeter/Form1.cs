/*
 * Drives a USB-attached ATMega16 pH meter. A 50 ms timer samples ADC channel 0 into running sums,
 * and a 1 s timer averages them into one code, starts a 1-Wire temperature conversion whose result
 * a 750 ms timer stores in t0, and turns (t0, code) into pH through the calibration collection.
 * The pH goes to the toolbar box and, while recording, onto a time chart that can be saved as
 * text. The calibration tab plots each buffer's points by temperature and ADC code and tracks the
 * point under the mouse in bufIndex and pointIndex so the context menu can delete it; adding or
 * deleting buffers and points sets calChanged, and closing then offers to save StBufCol.xml.
 * Form1_Load must run before the timers, because it opens dev and builds the chart lists they
 * write to.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZedGraph;
using System.Xml.Serialization;
using System.IO;

namespace phMeter
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Device handle created in Form1_Load; all three timers and the Measure button read and
        /// write its ADC, 1-Wire and port registers through it.
        /// </summary>
        private AvrUsbDevice.ATMega16 dev;
        /// <summary>
        /// USB identifiers passed to the ATMega16 constructor and shown in hex in the error message
        /// if the device cannot be opened.
        /// </summary>
        private ushort vid = 0x16C0;
        private ushort pid = 0x5DC;
        /// <summary>
        /// Latest temperature in °C, written by timer750ms_Tick and used for every pH conversion;
        /// it stays 20 until the first sensor reading arrives.
        /// </summary>
        private double t0 = 20;
        /// <summary>
        /// Value returned by OWSearchAll on the last 1 s tick; below 1 no conversion is started and
        /// the status bar reports that no temperature sensor was found.
        /// </summary>
        private byte dm;
        /// <summary>
        /// Last pH computed from t0 and d; toolStripButtonNewCalPoint_Click also uses it to
        /// preselect the buffer with the nearest reference pH.
        /// </summary>
        private double ph;
        /// <summary>
        /// ADC code averaged over the previous second's samples; it keeps its old value when no
        /// sample arrived.
        /// </summary>
        private int d;
        /// <summary>
        /// Running sum and count of raw ADC samples, filled by timer50ms_Tick and reset by
        /// timer1sec_Tick after each average.
        /// </summary>
        private int dSum, iSum;

        /// <summary>
        /// Origins for the recording's minute axis and for the elapsed time of the current
        /// measurement.
        /// </summary>
        private DateTime tim0, timM0;

        private Calibration.StBuffer sb;
        /// <summary>
        /// Calibration data, loaded in the constructor, edited on the calibration tab and written
        /// by CalSave.
        /// </summary>
        private Calibration.StBufferCollection stBufCol;

        /// <summary>
        /// Set by every add or delete on the calibration data and cleared after loading; it decides
        /// whether closing asks to save.
        /// </summary>
        private bool calChanged = false;
        /// <summary>
        /// Buffer and point under the mouse, set by zedGraphControlCal_MouseMoveEvent and read by
        /// DeleteBuffer and DeletePoint; they are meaningful only while overPoint is true.
        /// </summary>
        private int bufIndex, pointIndex;
        /// <summary>
        /// True only when the last mouse move landed near a point of a buffer curve; the context
        /// menu adds its delete items only then.
        /// </summary>
        private bool overPoint = false;
        /// <summary>
        /// True while the mouse is over the calibration chart area, so the 1 s tick leaves the
        /// status text written by the mouse handler alone.
        /// </summary>
        private bool inCalPane = false;
        /// <summary>
        /// Buffer index preselected in the add-point dialog.
        /// </summary>
        private int bufIndexT = 0;


        #region ZedGraph

        /// <summary>
        /// Time chart: pane, its (minutes, pH) point list and the curve drawn from that list.
        /// </summary>
        private GraphPane pane;
        private PointPairList aList;
        private LineItem aCurve;
        /// <summary>
        /// Shared color for axes, grids, borders and labels on both charts.
        /// </summary>
        private Color gc = Color.LightGray;

        /// <summary>
        /// Calibration chart; ppl and curveCal are rebuilt for every buffer in DrawCalPoints.
        /// </summary>
        private GraphPane paneCal;
        private PointPairList ppl;
        private LineItem curveCal;
        /// <summary>
        /// Color stops for symbols filled by Z, where Z is pH over the range 1 to 12, running from
        /// red at low pH to violet at high pH.
        /// </summary>
        private Color[] cols = 
        {
            Color.Red,
			Color.Orange,
			Color.Yellow,
			Color.Green,
			Color.Blue,
			Color.Violet
		};
        /// <summary>
        /// Single-point list for the live reading on the calibration chart (X temperature, Y code,
        /// Z pH); pp refers to that point so the 1 s tick can move it in place.
        /// </summary>
        private PointPairList aListCur;
        private LineItem aCurveCur;
        private PointPair pp;
        
        #endregion

        public Form1()
        {
            InitializeComponent();
            // Calibration buttons are enabled and disabled on each idle pass rather than on tab
            // changes.
            Application.Idle += new EventHandler(OnIdle);

            // Relative path, so the file is looked up in the process's working directory.
            InitStBufColFromXML("StBufCol.xml");
        }

        /// <summary>
        /// Builds a built-in collection of four buffers. AddPHPoint takes (temperature °C, pH),
        /// giving the buffer's pH against temperature, and AddCalPoint takes (temperature °C, ADC
        /// code) measured in that buffer.
        /// </summary>
        private void InitStBufCol()
        {
            stBufCol = new Calibration.StBufferCollection();
            // Калий гидрофталат
            sb = new Calibration.StBuffer("Калий гидрофталат", 4.01);
            // ph(t)
            sb.AddPHPoint(0, 4.00);
            sb.AddPHPoint(5, 4.00);
            sb.AddPHPoint(10, 4.00);
            sb.AddPHPoint(15, 4.00);
            sb.AddPHPoint(20, 4.00);
            sb.AddPHPoint(25, 4.01);
            sb.AddPHPoint(30, 4.01);
            sb.AddPHPoint(37, 4.02);
            sb.AddPHPoint(40, 4.03);
            sb.AddPHPoint(50, 4.05);
            sb.AddPHPoint(60, 4.08);
            sb.AddPHPoint(70, 4.12);
            sb.AddPHPoint(80, 4.16);
            sb.AddPHPoint(90, 4.21);
            // code(pH, t)
            sb.AddCalPoint(14.81, 394);
            sb.AddCalPoint(17.50, 374);
            sb.AddCalPoint(19.69, 363);
            sb.AddCalPoint(25.38, 348);
            sb.AddCalPoint(29.31, 341);
            sb.AddCalPoint(31.19, 338);
            sb.AddCalPoint(35.38, 334);
            sb.AddCalPoint(39.00, 330);
            sb.AddCalPoint(42.63, 327);
            sb.AddCalPoint(45.13, 326);
            stBufCol.AddStBuf(sb);
            // Калий тетраоксалат 2-водный
            sb = new Calibration.StBuffer("Калий тетраоксалат 2-водный", 1.65);
            // ph(t)
            sb.AddPHPoint(20, 1.64);
            sb.AddPHPoint(25, 1.65);
            sb.AddPHPoint(30, 1.65);
            sb.AddPHPoint(37, 1.65);
            sb.AddPHPoint(10, 1.64);
            sb.AddPHPoint(15, 1.64);
            sb.AddPHPoint(40, 1.65);
            sb.AddPHPoint(70, 1.67);
            sb.AddPHPoint(80, 1.69);
            sb.AddPHPoint(50, 1.65);
            sb.AddPHPoint(90, 1.72);
            sb.AddPHPoint(60, 1.66);
            // code(pH, t)
            sb.AddCalPoint(14.00, 255);
            sb.AddCalPoint(38.44, 166);
            sb.AddCalPoint(16.50, 234);
            sb.AddCalPoint(43.81, 160);
            sb.AddCalPoint(19.88, 214);
            sb.AddCalPoint(22.06, 205);
            sb.AddCalPoint(24.88, 196);
            sb.AddCalPoint(28.44, 185);
            sb.AddCalPoint(33.69, 173);
            stBufCol.AddStBuf(sb);
            // Натрия тетраборат 10 водный
            sb = new Calibration.StBuffer("Натрия тетраборат 10 водный", 9.18);
            // ph(t)
            sb.AddPHPoint(0, 9.48);
            sb.AddPHPoint(5, 9.41);
            sb.AddPHPoint(10, 9.35);
            sb.AddPHPoint(15, 9.29);
            sb.AddPHPoint(20, 9.23);
            sb.AddPHPoint(25, 9.18);
            sb.AddPHPoint(30, 9.13);
            sb.AddPHPoint(37, 9.07);
            sb.AddPHPoint(40, 9.05);
            sb.AddPHPoint(50, 8.98);
            sb.AddPHPoint(60, 8.93);
            sb.AddPHPoint(70, 8.90);
            sb.AddPHPoint(80, 8.88);
            sb.AddPHPoint(90, 8.84);
            // code(pH, t)
            sb.AddCalPoint(14.19, 740);
            sb.AddCalPoint(16.25, 722);
            sb.AddCalPoint(19.19, 712);
            sb.AddCalPoint(25.00, 699);
            sb.AddCalPoint(29.44, 691);
            sb.AddCalPoint(33.63, 688);
            sb.AddCalPoint(37.44, 688);
            sb.AddCalPoint(39.94, 688);
            sb.AddCalPoint(42.19, 687);
            sb.AddCalPoint(45.00, 685);
            stBufCol.AddStBuf(sb);
            // Калий дигидрофосфат + Натрий моногидрофосфат
            sb = new Calibration.StBuffer("Калий дигидрофосфат + Натрий моногидрофосфат", 6.86);
            // ph(t)
            sb.AddPHPoint(0, 6.96);
            sb.AddPHPoint(5, 6.94);
            sb.AddPHPoint(10, 6.91);
            sb.AddPHPoint(15, 6.89);
            sb.AddPHPoint(20, 6.87);
            sb.AddPHPoint(25, 6.86);
            sb.AddPHPoint(30, 6.84);
            sb.AddPHPoint(37, 6.83);
            sb.AddPHPoint(40, 6.82);
            sb.AddPHPoint(50, 6.81);
            sb.AddPHPoint(60, 6.82);
            sb.AddPHPoint(70, 6.83);
            sb.AddPHPoint(80, 6.85);
            sb.AddPHPoint(90, 6.90);
            // code(pH, t)
            sb.AddCalPoint(14.06, 591);
            sb.AddCalPoint(17.00, 570);
            sb.AddCalPoint(19.31, 560);
            sb.AddCalPoint(21.75, 552);
            sb.AddCalPoint(25.81, 544);
            sb.AddCalPoint(29.31, 539);
            sb.AddCalPoint(32.13, 537);
            sb.AddCalPoint(35.69, 536);
            sb.AddCalPoint(39.63, 534);
            sb.AddCalPoint(44.38, 531);
            stBufCol.AddStBuf(sb);
        } // InitStBufCol
        private void InitStBufColFromXML(string path)
        {
            if (File.Exists(path))
            {
                StreamReader sr;
                XmlSerializer xs;

                sr = new StreamReader(path, Encoding.UTF8);
                xs = new XmlSerializer(typeof(Calibration.StBufferCollection));
                try
                {
                    // XmlSerializer reports malformed or mismatched XML as
                    // InvalidOperationException, which is caught below; other exceptions are not
                    // caught here.
                    stBufCol = (Calibration.StBufferCollection)xs.Deserialize(sr);
                }
                catch (InvalidOperationException ex)
                {
                    MessageBox.Show("Ошибка в файле с калибровочными данными \"StBufCol.xml\":\r\n" + ex.Message, "Нет калибровочных данных", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // Falls back to an empty collection so later ph calls and DrawCalPoints still
                    // have a non-null collection.
                    stBufCol = new Calibration.StBufferCollection();
                }
                finally
                {
                    // The reader is closed whether deserialization succeeded or failed.
                    sr.Close();
                }
            }
            else
            {
                MessageBox.Show("Не найден файл с калибровочными данными \"StBufCol.xml\".\r\nНеобходимо провести калибровку прибора или создать файл\r\nдругим способом", "Нет калибровочных данных", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                stBufCol = new Calibration.StBufferCollection();
            }
            // The data now matches the file or is an empty fallback, so closing will not prompt to
            // save.
            calChanged = false;
        }
        /// <summary>
        /// Overwrites the file (append false) in UTF-8; the writer is closed even if Serialize
        /// throws, and the exception still propagates. calChanged is left as it is.
        /// </summary>
        private void CalSave(string path)
        {
            XmlSerializer xs = new XmlSerializer(stBufCol.GetType());
            StreamWriter sw = new StreamWriter(path, false, Encoding.UTF8);
            try
            {
                xs.Serialize(sw, stBufCol);
            }
            finally
            {
                sw.Close();
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = false;
            if (calChanged)
            {
                // Yes saves, No closes and discards the edits, Cancel keeps the form open and the
                // hardware on.
                DialogResult dr = MessageBox.Show("Калибровочные данные были изменены. Вы хотите сохранить их?", "Возможная потеря калибровочных данных", MessageBoxButtons.YesNoCancel);
                if (dr == DialogResult.Yes)
                    CalSave("StBufCol.xml");
                else if (dr == DialogResult.Cancel)
                    e.Cancel = true;
            }
            if (!e.Cancel) // Выключаем оборудование
            {
                // Clears the same two output bits that the Measure button sets, so they are not
                // left high after the program exits.
                dev.PORTD &= 0x7F;
                dev.PORTB &= 0xFE;
            }
        } // Form1_FormClosing
        /// <summary>
        /// Enables the add-buffer and add-point buttons only while tab index 1, the calibration
        /// tab, is selected.
        /// </summary>
        public void OnIdle(object sender, EventArgs e)
        {
            if (tabControl.SelectedIndex == 1)
            { 
                toolStripButtonNewStBuf.Enabled = true;
                toolStripButtonNewCalPoint.Enabled = true;
            }
            else
            {
                toolStripButtonNewStBuf.Enabled = false;
                toolStripButtonNewCalPoint.Enabled = false;
            }
        }
        /// <summary>
        /// Formats Y axis labels with two decimals, so 7 is shown as "7.00".
        /// </summary>
        public string YScaleFormatEvent(GraphPane pane, Axis axis, double val, int index)
        {
            return val.ToString("f2");
        }
        private void Form1_Load(object sender, EventArgs e)
        {
            #region AvrUsbDevice
            dev = new AvrUsbDevice.ATMega16(vid, pid);
            // If the device is missing, the return skips all further setup, so the timers never
            // start.
            if (!dev.IsOpen())
            {
                MessageBox.Show(string.Format("Невозможно найти устройство vid = 0x{0:X}, pid = 0x{1:X}", vid, pid), "Ошибка USB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            // Настройка ADC
            dev.ADMUX = 0xC0; // REFS1 | REFS0, analog channel 0
            dev.ADCSRA = 0x87; // ADEN | ADPS2 | ADPS1 | ADPS0
            // PORTB bit 0 and PORTD bit 7 become outputs; the Measure button drives them high and
            // low.
            dev.DDRB |= (1 << 0);
            dev.DDRD |= (1 << 7);
            #endregion

            #region GraphPane GUI
            pane = zedGraphControl.GraphPane;
            pane.Title.IsVisible = false;
            pane.Fill = new Fill(Color.Black);
            pane.Chart.Fill = new Fill(Color.Black);
            pane.Chart.Border.Color = gc;
            pane.XAxis.Title.Text = "Время, мин";
            pane.XAxis.Title.FontSpec.FontColor = gc;
            pane.XAxis.Title.FontSpec.IsBold = false;
            pane.XAxis.Scale.MaxAuto = true;
            pane.XAxis.Scale.FontSpec.Size = 12;
            pane.XAxis.MajorGrid.IsVisible = true;
            pane.XAxis.Color = gc;
            pane.XAxis.Scale.FontSpec.FontColor = gc;
            pane.XAxis.MajorGrid.Color = gc;
            pane.YAxis.Title.Text = "pH";
            pane.YAxis.Title.FontSpec.FontColor = gc;
            pane.YAxis.Title.FontSpec.IsBold = false;
            pane.YAxis.Scale.FontSpec.Size = 12;
            pane.YAxis.MajorGrid.IsVisible = true;
            pane.YAxis.Color = gc;
            pane.YAxis.Scale.FontSpec.FontColor = gc;
            pane.YAxis.MajorGrid.Color = gc;
            pane.YAxis.ScaleFormatEvent += new Axis.ScaleFormatHandler(YScaleFormatEvent);
            aList = new PointPairList();
            // The curve keeps a reference to aList, so points added on later ticks appear after
            // AxisChange and Refresh.
            aCurve = pane.AddCurve("", aList, Color.Lime, SymbolType.None);
            pane.YAxis.MajorGrid.IsZeroLine = false;
            zedGraphControl.AxisChange();
            
            paneCal = zedGraphControlCal.GraphPane;
            paneCal.Title.IsVisible = false;
            paneCal.Legend.IsVisible = false;
            paneCal.Fill = new Fill(Color.Black);
            paneCal.Chart.Fill = new Fill(Color.Black);
            paneCal.Chart.Border.Color = gc;
            paneCal.XAxis.Title.Text = "Температура,°C";
            paneCal.XAxis.Title.FontSpec.FontColor = gc;
            paneCal.XAxis.Title.FontSpec.IsBold = false;
            paneCal.XAxis.Scale.FontSpec.Size = 12;
            paneCal.XAxis.MajorGrid.IsVisible = true;
            paneCal.XAxis.Color = gc;
            paneCal.XAxis.Scale.FontSpec.FontColor = gc;
            paneCal.XAxis.MajorGrid.Color = gc;
            // The temperature axis is fixed at 10–50 °C.
            paneCal.XAxis.Scale.Min = 10;
            paneCal.XAxis.Scale.Max = 50;
            paneCal.YAxis.Title.Text = "Код АЦП";
            paneCal.YAxis.Title.FontSpec.FontColor = gc;
            paneCal.YAxis.Title.FontSpec.IsBold = false;
            paneCal.YAxis.Scale.FontSpec.Size = 12;
            paneCal.YAxis.MajorGrid.IsVisible = true;
            paneCal.YAxis.Color = gc;
            paneCal.YAxis.Scale.FontSpec.FontColor = gc;
            paneCal.YAxis.MajorGrid.Color = gc;
            // The code range 0–1024 matches the 10-bit ADC, but the two Auto flags below switch
            // both ends back to following the data.
            paneCal.YAxis.Scale.Min = 0;
            paneCal.YAxis.Scale.Max = 1024;
            paneCal.YAxis.Scale.MaxAuto = true;
            paneCal.YAxis.Scale.MinAuto = true;
            zedGraphControlCal.AxisChange();
            zedGraphControlCal.ContextMenuBuilder += new ZedGraphControl.ContextMenuBuilderEventHandler(CalContextMenuBuilder);
            aListCur = new PointPairList();
            // Placeholder marker at 25 °C, code 500, pH 7; it must exist before DrawCalPoints
            // plots aListCur, and the first 1 s tick overwrites it.
            aListCur.Add(25.0, 500.0, 7.0);
            DrawCalPoints();
            #endregion

            timer1sec.Start();
            dSum = 0;
            iSum = 0;
            timer50ms.Start();
        }
        private void timer1sec_Tick(object sender, EventArgs e)
        {
            dm = dev.OWSearchAll();
            // The conversion result is read 750 ms later by timer750ms_Tick, so the pH below uses
            // the temperature from an earlier cycle.
            if (dm >= 1)
            {
                dev.OWReset();
                dev.OWCommand(0x44); // Convert
                timer750ms.Start();
            }
            if (iSum != 0)
            {
                // Rounded mean: dSum 10050 over iSum 20 gives 502.5 + 0.5, truncated to 503. With
                // no samples, d keeps its previous value.
                d = (int)((double)dSum / iSum + 0.5);
                iSum = 0;
                dSum = 0;
            }
            ph = stBufCol.ph(t0, d);
            toolStripTextBoxPH.Text = ph.ToString("f2");
            TimeSpan ts = DateTime.Now - tim0;
            // Minutes since recording started, built from days, hours, minutes, seconds and
            // milliseconds. For example, 1 h 2 min 30.5 s gives 62.508.
            double min = ts.Days * 24 * 60 + ts.Hours * 60 + ts.Minutes + (ts.Seconds + ts.Milliseconds * 0.001) / 60;
            if (toolStripButtonRecord.Checked)
            {
                // Points are added only while Record is checked; X is minutes since tim0.
                aList.Add(min, ph);
                zedGraphControl.AxisChange();
                zedGraphControl.Refresh();
            }
            // Moves the single marker point in place; the chart's curve refers to this list, so no
            // curve rebuild is needed.
            pp = aListCur.First();
            pp.X = t0;
            pp.Y = d;
            pp.Z = ph;
            zedGraphControlCal.AxisChange();
            zedGraphControlCal.Refresh();

            string str;
            if (dm < 1) str = "Нет датчика температуры";
            else str = "Температура = " + t0.ToString("f2") + "°C";
            str += "; Код АЦП = " + d.ToString();
            if (toolStripButtonMeasure.Checked)
            {
                TimeSpan tsd = DateTime.Now - timM0;
                // Seconds are not zero-padded, so 3 min 7 s shows as "3:7".
                str += "; Время текущего измерения = " + ((int)tsd.TotalMinutes).ToString() + ":" + tsd.Seconds.ToString();
            }
            // Skipped only when a non-time tab is selected and the mouse is over the calibration
            // chart, where the mouse handler owns the status text.
            if (!(tabControl.SelectedIndex != 0 && inCalPane))
                toolStripStatusLabel1.Text = str;
        } // timer1sec_Tick
        private void timer750ms_Tick(object sender, EventArgs e)
        {
            // Stopped at once so it acts as a one-shot armed by each 1 s tick.
            timer750ms.Stop();

            dev.OWReset();
            dev.OWCommand(0xBE, 0);
            ushort st = dev.OWReadByte();
            // Low byte is read first, then the high byte is shifted above it.
            st |= (ushort)(dev.OWReadByte() << 8);
            // Bit 12 marks a negative reading; 65536 - st gives the magnitude of the 16-bit
            // two's-complement value.
            bool sign = (st & 0x1000) != 0;
            if (sign) st = (ushort)(65536 - st);
            // The low four bits are sixteenths of a degree, and st >> 4 is the whole degrees. For
            // example, 0x0191 = 401 gives 25 + 0.0625 = 25.0625 °C, and 0xFF5E gives 65536 - 65374
            // = 162 = 0xA2, so 10 + 0.125, negated to -10.125 °C.
            double dSt = ((st & 8) != 0 ? 0.5 : 0)
                        + ((st & 4) != 0 ? 0.25 : 0)
                        + ((st & 2) != 0 ? 0.125 : 0)
                        + ((st & 1) != 0 ? 0.0625 : 0);
            t0 = (st >> 4) + dSt;
            if (sign) t0 = -t0;
        } // timer750ms_Tick
        private void timer50ms_Tick(object sender, EventArgs e)
        { //measurement
            // Masking with 0xE0 keeps the reference and adjust bits set in Form1_Load and zeroes
            // the channel select.
            dev.ADMUX &= 0xE0; // Analog channel 0
            dev.ADCSRA |= 0x40; // Start conversion
            while ((dev.ADCSRA & 0x10) == 0); // Wait
            // C# evaluates operands left to right, so ADCL is read before ADCH, the order the AVR
            // needs for a consistent 10-bit result from 0 to 1023.
            int adc = dev.ADCL + (dev.ADCH << 8);
            dSum += adc;
            iSum++;
        } // timer50ms_Tick
        /// <summary>
        /// CheckOnClick has already flipped Checked when Click fires. Starting a recording clears
        /// old points and resets the time origin; stopping keeps the points so they can be saved.
        /// </summary>
        private void toolStripButtonRecord_Click(object sender, EventArgs e)
        {
            if (toolStripButtonRecord.Checked)
            {
                toolStripButtonRecord.Image = Properties.Resources.Stop;
                toolStripButtonRecord.ToolTipText = "Остановить запись регистрограммы";
                tim0 = DateTime.Now;
                aList.Clear();
                zedGraphControl.AxisChange();
                zedGraphControl.Refresh();
            }
            else
            {
                toolStripButtonRecord.Image = Properties.Resources.Play;
                toolStripButtonRecord.ToolTipText = "Начать запись регистрограммы";
            }
        }
        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // One line per point: minutes since recording started, tab, pH as the toolbar box shows it.
                StreamWriter sw = new StreamWriter(saveFileDialog.FileName, false, Encoding.UTF8);
                try
                {
                    // X is written with the current culture's default number format.
                    foreach (PointPair p in aList)
                        sw.WriteLine(p.X.ToString() + "\t" + p.Y.ToString("f2"));
                }
                finally
                {
                    sw.Close();
                }
            }
        }
        /// <summary>
        /// Checking sets PORTD bit 7 and PORTB bit 0 and restarts the measurement timer; unchecking
        /// clears both bits.
        /// </summary>
        private void toolStripButtonMeasure_Click(object sender, EventArgs e)
        {
            if (toolStripButtonMeasure.Checked)
            {
                dev.PORTD |= (1 << 7);
                dev.PORTB |= (1 << 0);
                timM0 = DateTime.Now;
            }
            else
            {
                dev.PORTD &= 0x7F;
                dev.PORTB &= 0xFE;
            }

        }
        /// <summary>
        /// Rebuilds the calibration chart from scratch: one symbol-only curve per buffer, then the
        /// live-reading marker. It must be called after every change to stBufCol so that curve
        /// order and Tags match the collection.
        /// </summary>
        private void DrawCalPoints()
        {
            paneCal.CurveList.Clear();
            foreach (Calibration.StBuffer stb in stBufCol.stBufCol)
            {
                ppl = new PointPairList();
                foreach (Calibration.StBufCalPoint scp in stb.calPointCol)
                {
                    // Points go in calPointCol order, so a curve's point index equals the index in
                    // calPointCol that DeletePoint removes.
                    ppl.Add(new PointPair(scp.t, scp.code, scp.ph));
                }
                curveCal = paneCal.AddCurve("", ppl, Color.Orange, SymbolType.Circle);
                // The Tag links the curve to its buffer object, which the mouse handler matches by
                // reference.
                curveCal.Tag = stb;
                curveCal.Symbol.Size = 8;
                curveCal.Line.IsVisible = false;
                curveCal.Symbol.Border.IsVisible = false;
                curveCal.Symbol.Fill = new Fill(cols);
                // Fill color comes from each point's Z, its pH, within the 1–12 range.
                curveCal.Symbol.Fill.Type = FillType.GradientByZ;
                curveCal.Symbol.Fill.RangeMin = 1;
                curveCal.Symbol.Fill.RangeMax = 12;
                curveCal.Symbol.Fill.SecondaryValueGradientColor = Color.Empty;
            }
            // The marker curve is added last and has no Tag, so the mouse handler never treats it
            // as a buffer.
            aCurveCur = paneCal.AddCurve("", aListCur, Color.Red, SymbolType.Diamond);
            aCurveCur.Symbol.Size = 16;
            aCurveCur.Line.IsVisible = false;
            aCurveCur.Symbol.Border.IsVisible = false;
            aCurveCur.Symbol.Fill = new Fill(cols);
            aCurveCur.Symbol.Fill.Type = FillType.GradientByZ;
            aCurveCur.Symbol.Fill.RangeMin = 1;
            aCurveCur.Symbol.Fill.RangeMax = 12;
            aCurveCur.Symbol.Fill.SecondaryValueGradientColor = Color.Empty;
            zedGraphControlCal.AxisChange();
            zedGraphControlCal.Refresh();
        }
        
        private void CalContextMenuBuilder(ZedGraphControl control, ContextMenuStrip menuStrip, Point mousePt, ZedGraphControl.ContextMenuObjectState objState)
        {
            // Without a buffer point under the mouse, the default ZedGraph menu is shown
            // unchanged.
            if (!overPoint) return;
            // Add new items to the context menu
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Name = "deleteCurve";
            item.Tag = "deleteCurve";
            item.Text = "Удалить весь буфер";
            item.Click += new EventHandler(DeleteBuffer);
            menuStrip.Items.Add(item);
            item = new ToolStripMenuItem();
            item.Name = "deletePoint";
            item.Tag = "deletePoint";
            item.Text = "Удалить калибровочную точку";
            item.Click += new EventHandler(DeletePoint);
            menuStrip.Items.Add(item);
        }
        protected void DeleteBuffer(object sender, EventArgs e)
        {
            if (MessageBox.Show("Вы действительно хотите удалить буфер\n\r'" + stBufCol.stBufCol[bufIndex].name + "'?", "Необратимая операция", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                stBufCol.stBufCol.RemoveAt(bufIndex);
                // The stored indices no longer refer to the same items after removal, so they are
                // invalidated until the next mouse move.
                overPoint = false;
                DrawCalPoints();
                calChanged = true;
            }
        }
        protected void DeletePoint(object sender, EventArgs e)
        {
            // bufIndex and pointIndex come from the last mouse move, which is what enabled this
            // menu item.
            Calibration.StBufCalPoint stbcp = stBufCol.stBufCol[bufIndex].calPointCol[pointIndex];
            if (MessageBox.Show(
                "Вы действительно хотите удалить точку\n\r" + "t = " + stbcp.t.ToString("f2") + "°C, код АЦП = " + stbcp.code.ToString("f0") + ", pH = " + stbcp.ph.ToString("f2") + "\n\r" +
                "буфера '" + stBufCol.stBufCol[bufIndex].name + "' (pH = " + stBufCol.stBufCol[bufIndex].phRef.ToString("f2") + ")?",
                "Необратимая операция",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                stBufCol.stBufCol[bufIndex].calPointCol.RemoveAt(pointIndex);
                overPoint = false;
                DrawCalPoints();
                calChanged = true;
            }
        }
        private bool zedGraphControlCal_MouseMoveEvent(ZedGraphControl sender, MouseEventArgs e)
        {
            // Save the mouse location
            PointF mousePt = new PointF(e.X, e.Y);
            // Returns null when the mouse is outside the chart area, which clears inCalPane.
            GraphPane pane = sender.MasterPane.FindChartRect(mousePt);
            toolStripStatusLabel1.Text = String.Empty;
            if (pane != null)
            {
                inCalPane = true;
                double x, y;
                pane.ReverseTransform(mousePt, out x, out y);
                // Shows the pH that the calibration would give for the temperature and code under
                // the cursor.
                toolStripStatusLabel1.Text = "pH(" + x.ToString("f2") + ", " + y.ToString("f2") + ") = " + stBufCol.ph(x, y).ToString("f2");

                CurveItem nearestCurve;
                // On success, pointIndex is the point's index within nearestCurve.
                if (pane.FindNearestPoint(mousePt, out nearestCurve, out pointIndex))
                {
                    // Looks up the curve's buffer by reference; the marker curve's null Tag
                    // matches nothing, so the loop ends at Count and overPoint stays false.
                    for (bufIndex = 0; bufIndex < stBufCol.stBufCol.Count; bufIndex++)
                        if (stBufCol.stBufCol[bufIndex] == (Calibration.StBuffer)nearestCurve.Tag) break;
                    if (bufIndex < stBufCol.stBufCol.Count)
                    {
                        overPoint = true;
                        toolStripStatusLabel1.Text += "; Буфер #" + bufIndex.ToString() + " : '" + stBufCol.stBufCol[bufIndex].name + "', точка #" + pointIndex.ToString();
                    }
                    else overPoint = false;
                }
                else overPoint = false;
            }
            else
            {
                overPoint = false;
                inCalPane = false;
            }
            // Returning false lets ZedGraph continue its own mouse handling.
            return false;
        }

        private void toolStripButtonNewStBuf_Click(object sender, EventArgs e)
        {
            Calibration.StBufForm dlg = new Calibration.StBufForm();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The new buffer has reference pH and pH-versus-temperature points but no
                // calibration points until points are added to it.
                sb = new Calibration.StBuffer(dlg.name, dlg.phRef);
                foreach (Calibration.StBufPHPoint pp in dlg.phPointCol)
                {
                    sb.AddPHPoint(pp.t, pp.ph);
                }
                stBufCol.AddStBuf(sb);
                calChanged = true;
                DrawCalPoints();
            }
        }
        private void toolStripButtonNewCalPoint_Click(object sender, EventArgs e)
        {
            // The dialog is prefilled with the live temperature and averaged code and receives the
            // collection so it can list the buffers.
            Calibration.CalPoint cp = new Calibration.CalPoint();
            cp.stBufCol = stBufCol;
            cp.t = t0;
            cp.code = d;
            bufIndexT = 0;
            // Picks the buffer whose reference pH is nearest the current pH. For ph 6.7 against
            // 4.01, 1.65, 9.18 and 6.86, the differences are 2.69, 5.05, 2.48 and 0.16, so index 3
            // is chosen; with no buffers, index 0 remains.
            double difph = 100;
            double dif;
            for (int i = 0; i < stBufCol.stBufCol.Count; i++)
            {
                dif = Math.Abs(ph - stBufCol.stBufCol[i].phRef);
                if (dif < difph)
                {
                    bufIndexT = i;
                    difph = dif;
                }
            }
            cp.selIndex = bufIndexT;
            if (cp.ShowDialog() == DialogResult.OK)
            {
                // Uses the dialog's values and selection, which the user may have edited.
                stBufCol.stBufCol[cp.selIndex].AddCalPoint(cp.t, cp.code);
                calChanged = true;
                DrawCalPoints();
            }
        }

    }
}
