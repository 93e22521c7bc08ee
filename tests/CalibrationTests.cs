/*
 * Checks the StBuffer and StBufferCollection arithmetic on the shipped calibration file: pH and
 * ADC code against temperature, pH from a code across buffers, degenerate inputs, text output and
 * an XML round trip. xUnit builds a new instance for each test, so each test reads a fresh
 * collection and changes such as those made to its buffers stay within it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Calibration;
using Xunit;

/// <summary>
/// The calibration rules on the shipped StBufCol.xml, read as Form1.InitStBufColFromXML reads it.
/// </summary>
public class CalibrationTests
{
    private readonly StBufferCollection col;
    private readonly XmlSerializer xs = new XmlSerializer(typeof(StBufferCollection));

    public CalibrationTests()
    {
        // Invariant culture makes ToString("f2") and the expected texts use a dot as decimal
        // separator.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        using (StreamReader sr = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StBufCol.xml"), Encoding.UTF8))
            col = (StBufferCollection)xs.Deserialize(sr);
    }

    /// <summary>
    /// The fourth buffer in file order; the tests take index 0 as pH 1.65, 1 as 4.01, 2 as 6.86 and
    /// 3 as 9.18.
    /// </summary>
    private StBuffer Borate { get { return col.stBufCol[3]; } }

    [Fact]
    public void StBuffer_PhAndCode_InterpolateInsideAndExtrapolateOutsideThePoints()
    {
        Assert.Equal("Натрия тетраборат 10 водный", Borate.name);
        Assert.Equal(9.18, Borate.ph(25), 6);
        // Halfway between 25 and 30 °C the value lies halfway between their pH values, giving
        // 9.155.
        Assert.Equal(9.155, Borate.ph(27.5), 6);
        Assert.Equal(9.55, Borate.ph(-5), 6);
        Assert.Equal(8.80, Borate.ph(100), 6);
        Assert.Equal(699, Borate.code(25), 6);
        Assert.Equal(695, Borate.code(27.22), 6);
        // At 10 °C, below the first calibration point (14.19 °C, code 740), the expected code
        // extends a slope of 18 codes per 2.06 °C back by 4.19 °C, giving about 776.6.
        Assert.Equal(740 + 18 * 4.19 / 2.06, Borate.code(10), 6);
        // At 50 °C the expected code extends the last segment's slope of 2 codes per 2.81 °C for
        // another 5 °C below 685.
        Assert.Equal(685 - 2 * 5 / 2.81, Borate.code(50), 6);
        StBuffer sb = new StBuffer("x", 7.0);
        Assert.Equal(7.0, sb.ph(25));
        // With no calibration points code returns -1, and with no pH points ph returns phRef.
        Assert.Equal(-1, sb.code(25));
        sb.AddPHPoint(20, 7.1);
        sb.AddCalPoint(20, 500);
        // A single point gives a constant: the same value at 30 °C as at the point's 20 °C.
        Assert.Equal(7.1, sb.ph(30));
        Assert.Equal(500, sb.code(30));
    }

    [Fact]
    public void StBufferCollection_Ph_InterpolatesBetweenBuffersByCode()
    {
        Assert.Equal("6.84", col.ph(25, 544).ToString("f2"));
        Assert.Equal(9.18, col.ph(25, 699), 6);
        double below = col.ph(25, 100), above = col.ph(25, 900);
        // A code below every buffer is extrapolated along the line through buffers 0 and 1 at that
        // temperature.
        Assert.Equal(1.65 + (4.01 - 1.65) * (100 - col.stBufCol[0].code(25)) / (col.stBufCol[1].code(25) - col.stBufCol[0].code(25)), below, 6);
        // A code above every buffer uses the two highest buffers, 6.86 and 9.18.
        Assert.Equal(9.18 + (9.18 - 6.86) * (900 - 699) / (699 - col.stBufCol[2].code(25)), above, 6);
        StBufferCollection one = new StBufferCollection();
        // An empty collection gives pH 0, and a single buffer gives its own pH for any code.
        Assert.Equal(0.0, one.ph(25, 544));
        one.AddStBuf(Borate);
        Assert.Equal(9.18, one.ph(25, 544), 6);
    }

    [Fact]
    public void PointsAtOneTemperatureOrBuffersAtOneCode_GiveNumbers()
    {
        StBuffer a = new StBuffer("A", 4.0), b = new StBuffer("B", 7.0);
        a.AddPHPoint(20, 4.0);
        a.AddPHPoint(20, 4.0);
        a.AddCalPoint(20, 300);
        a.AddCalPoint(20, 300);
        b.AddCalPoint(20, 500);
        Assert.Equal(4.0, a.ph(20));
        Assert.Equal(300, a.code(20));
        StBufferCollection ab = new StBufferCollection();
        ab.AddStBuf(a);
        ab.AddStBuf(b);
        // Codes 300 (pH 4.0) and 500 (pH 7.0) put code 400 halfway, 4.0 + 3.0 × 100 / 200 = 5.5.
        Assert.Equal(5.5, ab.ph(20, 400), 6);
        b.calPointCol[0].code = 300;
        // With both buffers at code 300 the result must still be a number, one of the two buffer
        // pH values.
        Assert.Contains(ab.ph(20, 400), new[] { 4.0, 7.0 });
    }

    [Fact]
    public void ToString_ListsBuffersAndPoints()
    {
        // A calibration point prints as [t, code, pH] with two decimals except the code.
        Assert.Equal("[14.19, 740, 9.30]", Borate.calPointCol[0].ToString());
        Assert.StartsWith("name = Натрия тетраборат 10 водный\r\nphRef = 9.18\r\nphPointColl:\r\n\t[0.00, 9.48]\r\n\t[5.00, 9.41]", Borate.ToString());
        Assert.Contains("\r\n\t[90.00, 8.84]\r\ncalPointColl:\r\n\t[14.19, 740.00, 9.30]\r\n", Borate.ToString());
        Assert.StartsWith("Коллекция буферных растворов:\r\n#0 -------------------\r\nname = Калий тетраоксалат 2-водный", col.ToString());
        Assert.Contains("\r\n#3 -------------------\r\n" + Borate.ToString(), col.ToString());
    }

    [Fact]
    public void Xml_WrittenAsCalSaveDoes_ReadsBackTheSameCollection()
    {
        StringWriter sw = new StringWriter();
        xs.Serialize(sw, col);
        StBufferCollection back = (StBufferCollection)xs.Deserialize(new StringReader(sw.ToString()));
        // Comparing ToString output checks every name, pH and point that survives serialization.
        Assert.Equal(col.ToString(), back.ToString());
    }
}
