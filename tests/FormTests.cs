/*
 * Runs Form1 end to end on the test thread, with its inputs set through the ATMega16 environment
 * variables and its calibration file in a fresh working folder. Modal dialogs and message boxes
 * are answered by WinForms timers, which keep ticking inside the modal message loop, and
 * asynchronous effects are awaited by pumping messages with Until. The tests read state through
 * control names and the private dev field, and check the calibration chart, the recorded trace,
 * the output pins and the saving of StBufCol.xml.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Calibration;
using phMeter;
using Xunit;
using ZedGraph;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Form1 as Program starts it, in a working folder holding a copy of the shipped StBufCol.xml,
/// with the board stand-in giving code 544 at 25 °C.
/// </summary>
public class FormTests : IDisposable
{
    /// <summary>
    /// Each test gets its own random folder, deleted with its contents in Dispose.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private readonly string startDir = Directory.GetCurrentDirectory();
    private Form1 form;

    public FormTests()
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        Directory.CreateDirectory(dir);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StBufCol.xml"), Path.Combine(dir, "StBufCol.xml"));
        // Form1 opens and saves StBufCol.xml by relative path, so the working folder decides which
        // copy it uses.
        Directory.SetCurrentDirectory(dir);
        Environment.SetEnvironmentVariable("ATMEGA16_ADC0", "544");
        Environment.SetEnvironmentVariable("ATMEGA16_DS18B20", "25.0");
        // The variables are process-wide and some tests change them, so each test resets all
        // three.
        Environment.SetEnvironmentVariable("ATMEGA16_UNPLUGGED", null);
    }

    public void Dispose()
    {
        // Disposing the form before deleting the folder releases it first.
        if (form != null) form.Dispose();
        Directory.SetCurrentDirectory(startDir);
        Directory.Delete(dir, true);
    }

    #region helpers
    private static bool Until(Func<bool> done, int ms = 5000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        // DoEvents lets timers, dialogs and the form's own polling run while waiting; the result
        // is checked once more after the deadline.
        while (!done() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
        return done();
    }

    /// <summary>
    /// answers the dialog or message box with this caption when it opens; the timer stops then
    /// </summary>
    private static System.Windows.Forms.Timer Answer(string caption, Action<Form> act)
    {
        // Ticking every 100 ms, the timer keeps looking until a form with exactly this caption is
        // open.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Text == caption);
            if (f == null) return;
            // Stopping before acting keeps a second tick from answering again; tests use Enabled
            // == false to prove the dialog appeared.
            timer.Stop();
            act(f);
        };
        timer.Start();
        return timer;
    }

    private static T Find<T>(Control parent, string name) where T : Control
    {
        // Searches all nested controls; a missing name throws IndexOutOfRangeException rather than
        // returning null.
        return (T)parent.Controls.Find(name, true)[0];
    }

    /// <summary>
    /// Mono's SaveFileDialog: the file name typed, then its Save or Cancel button
    /// </summary>
    private static void AnswerSaveAs(string path, string button)
    {
        Answer("Save As", f =>
        {
            // The second ComboBox is taken as the file name field.
            f.Controls.OfType<ComboBox>().ElementAt(1).Text = path;
            f.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
        });
    }

    private ToolStripItem Item(string name) { return Find<ToolStrip>(form, "toolStrip").Items[name]; }
    private string Status { get { return Find<StatusStrip>(form, "statusStrip1").Items[0].Text; } }
    private string PH { get { return Item("toolStripTextBoxPH").Text; } }
    private AvrUsbDevice.ATMega16 Board
    {
        // Reads the form's private dev field by reflection to see the pin registers it wrote.
        get { return (AvrUsbDevice.ATMega16)typeof(Form1).GetField("dev", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form); }
    }
    private ZedGraphControl CalChart { get { return Find<ZedGraphControl>(form, "zedGraphControlCal"); } }
    private CurveItem BufferCurve(string name)
    {
        return CalChart.GraphPane.CurveList.FirstOrDefault(c => c.Tag != null && ((StBuffer)c.Tag).name == name);
    }

    private void Start()
    {
        form = new Form1();
        form.Show();
        // The form shows this status once it has read 25 °C and code 544 from the board.
        Assert.True(Until(() => Status == "Температура = 25.00°C; Код АЦП = 544"), Status);
    }

    private void ShowCalibration()
    {
        Find<TabControl>(form, "tabControl").SelectedIndex = 1;
        // Selecting the second tab is followed by waiting until the new-point button is enabled.
        Until(() => Item("toolStripButtonNewCalPoint").Enabled);
    }

    private void MouseTo(double t, double code)
    {
        // Converts axis values (temperature, code) to pixel coordinates on the chart.
        PointF pt = CalChart.GraphPane.GeneralTransform(t, code, CoordType.AxisXYScale);
        // Calls the protected OnMouseMove, so the chart's mouse-move handlers run as for a real
        // pointer.
        typeof(Control).GetMethod("OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(CalChart, new object[] { new MouseEventArgs(MouseButtons.None, 0, (int)pt.X, (int)pt.Y, 0) });
    }

    private ToolStripItemCollection OpenChartMenu()
    {
        ContextMenuStrip menu = CalChart.ContextMenuStrip;
        // Showing the menu once, at the position last given by MouseTo, lets its items be read.
        menu.Show(CalChart, new Point(10, 10));
        menu.Close();
        return menu.Items;
    }
    #endregion

    [Fact]
    public void Start_WithoutCalibrationFile_WarnsAndRunsWithEmptyCalibration()
    {
        File.Delete("StBufCol.xml");
        var warning = Answer("Нет калибровочных данных", f => f.DialogResult = DialogResult.OK);
        Start();
        // The timer having stopped proves the missing-file warning was shown and answered.
        Assert.False(warning.Enabled);
        // An empty collection gives pH 0, shown as "0.00".
        Assert.Equal("0.00", PH);
        // with no buffer the new point's dialog cannot be confirmed
        ShowCalibration();
        bool okEnabled = true;
        var dialog = Answer("Новая калибровочная точка", f =>
        {
            okEnabled = Find<Button>(f, "buttonOK").Enabled;
            f.DialogResult = DialogResult.Cancel;
        });
        Item("toolStripButtonNewCalPoint").PerformClick();
        Assert.False(dialog.Enabled);
        // OK is disabled because the buffer list is empty.
        Assert.False(okEnabled);
    }

    [Fact]
    public void Start_WithoutBoard_ShowsUsbErrorAndCloses()
    {
        Environment.SetEnvironmentVariable("ATMEGA16_UNPLUGGED", "1");
        var error = Answer("Ошибка USB", f => f.DialogResult = DialogResult.OK);
        form = new Form1();
        form.Show();
        Assert.True(Until(() => !error.Enabled));
        // After the USB error is answered the form hides itself.
        Assert.True(Until(() => !form.Visible));
    }

    [Fact]
    public void LiveReading_ShowsCalibratedPhTemperatureAndCode()
    {
        Start();
        // Code 544 at 25 °C matches the 6.84 checked in CalibrationTests.
        Assert.Equal("6.84", PH);
        Environment.SetEnvironmentVariable("ATMEGA16_DS18B20", "-10.5");
        Environment.SetEnvironmentVariable("ATMEGA16_ADC0", "700");
        Assert.True(Until(() => Status == "Температура = -10.50°C; Код АЦП = 700"), Status);
        Environment.SetEnvironmentVariable("ATMEGA16_DS18B20", null);
        // Unsetting the temperature variable makes the bus report no sensor, and the status says
        // so.
        Assert.True(Until(() => Status == "Нет датчика температуры; Код АЦП = 700"), Status);
    }

    [Fact]
    public void Record_PlotsPhAgainstMinutesAndSwapsTheImage()
    {
        Start();
        ToolStripItem record = Item("toolStripButtonRecord");
        Image play = record.Image;
        record.PerformClick();
        Assert.Equal("Остановить запись регистрограммы", record.ToolTipText);
        // Recording swaps the button's image as well as its tooltip.
        Assert.NotSame(play, record.Image);
        IPointList trace = Find<ZedGraphControl>(form, "zedGraphControl").GraphPane.CurveList[0].Points;
        Assert.True(Until(() => trace.Count >= 2));
        record.PerformClick();
        Assert.Equal("Начать запись регистрограммы", record.ToolTipText);
        int n = trace.Count;
        // Waits 1.2 s without a condition to show that a stopped recording adds no points.
        Until(() => false, 1200);
        Assert.Equal(n, trace.Count);
        // X is in minutes, so the first samples sit well below 0.1; Y holds the live pH.
        Assert.True(trace[0].X < trace[1].X && trace[1].X < 0.1);
        Assert.Equal(6.84, trace[1].Y, 2);
    }

    [Fact]
    public void SaveTrace_WritesOneLinePerPointAndNothingOnCancel()
    {
        Start();
        Item("toolStripButtonRecord").PerformClick();
        IPointList trace = Find<ZedGraphControl>(form, "zedGraphControl").GraphPane.CurveList[0].Points;
        Until(() => trace.Count >= 2);
        Item("toolStripButtonRecord").PerformClick();
        string path = Path.Combine(dir, "trace.txt");
        AnswerSaveAs(path, "Save");
        Item("toolStripButtonSave").PerformClick();
        string[] lines = File.ReadAllLines(path);
        Assert.Equal(trace.Count, lines.Length);
        for (int i = 0; i < lines.Length; i++)
            Assert.Equal(trace[i].X.ToString() + "\t6.84", lines[i]);
        File.Delete(path);
        AnswerSaveAs(path, "Cancel");
        Item("toolStripButtonSave").PerformClick();
        Assert.False(File.Exists(path));
    }

    [Fact]
    public void Measure_SwitchesPD7AndPB0OnAndOff()
    {
        Start();
        // From start PD7 and PB0 are outputs, and their levels are switched by the measure button.
        Assert.Equal(0x80, Board.DDRD & 0x80);
        Assert.Equal(0x01, Board.DDRB & 0x01);
        Item("toolStripButtonMeasure").PerformClick();
        Assert.Equal(0x80, Board.PORTD & 0x80);
        Assert.Equal(0x01, Board.PORTB & 0x01);
        // While measuring, the status gains the elapsed time of the current measurement.
        Assert.True(Until(() => Status.StartsWith("Температура = 25.00°C; Код АЦП = 544; Время текущего измерения = 0:")), Status);
        Item("toolStripButtonMeasure").PerformClick();
        Assert.Equal(0, Board.PORTD & 0x80);
        Assert.Equal(0, Board.PORTB & 0x01);
    }

    [Fact]
    public void CalibrationChart_DrawsBuffersAndCurrentPointAndReadsOutTheMouse()
    {
        Start();
        ShowCalibration();
        CurveList curves = CalChart.GraphPane.CurveList;
        // One curve per buffer with its calibration points, then the current reading as one point.
        Assert.Equal(new[] { 9, 10, 10, 10, 1 }, curves.Select(c => c.Points.Count));
        Assert.Equal(740, BufferCurve("Натрия тетраборат 10 водный").Points[0].Y);
        PointPair current = curves[4].Points[0];
        // The current point carries temperature as X, code as Y and pH as Z.
        Assert.Equal(new[] { 25, 544, 6.84 }, new[] { current.X, current.Y, Math.Round(current.Z, 2) });
        MouseTo(14.19, 740);
        Assert.StartsWith("pH(", Status);
        // Over a buffer point, the status names the buffer's index and name and the point's index.
        Assert.EndsWith("; Буфер #3 : 'Натрия тетраборат 10 водный', точка #0", Status);
    }

    [Fact]
    public void ChartMenu_DeletesThePointOrBufferUnderTheMouseOnly()
    {
        Start();
        ShowCalibration();
        MouseTo(14.19, 740);
        // The pointer at 48 °C, code 450 is away from every point, so the menu offers no point to
        // delete.
        MouseTo(48, 450);
        Assert.Null(OpenChartMenu()["deletePoint"]);
        MouseTo(33.63, 688);
        var confirm = Answer("Необратимая операция", f => f.DialogResult = DialogResult.Yes);
        // Deleting asks for confirmation; answering Yes lets it proceed.
        OpenChartMenu()["deletePoint"].PerformClick();
        Assert.False(confirm.Enabled);
        CurveItem borate = BufferCurve("Натрия тетраборат 10 водный");
        // The borate curve loses the point at 33.63 °C, leaving 9 of its 10.
        Assert.Equal(9, borate.Points.Count);
        Assert.DoesNotContain(Enumerable.Range(0, 9), i => borate.Points[i].X == 33.63);
        MouseTo(14.06, 591);
        Answer("Необратимая операция", f => f.DialogResult = DialogResult.Yes);
        OpenChartMenu()["deleteCurve"].PerformClick();
        Assert.Null(BufferCurve("Калий дигидрофосфат + Натрий моногидрофосфат"));
        // Deleting the phosphate buffer leaves three buffer curves plus the current point.
        Assert.Equal(4, CalChart.GraphPane.CurveList.Count);
    }

    [Fact]
    public void NewBuffer_DialogAddsTheEnteredBuffer()
    {
        Start();
        ShowCalibration();
        Answer("Новый буферный раствор", f =>
        {
            Find<TextBox>(f, "textBoxName").Text = "Тест";
            Find<NumericUpDown>(f, "numericUpDownPhRef").Value = 5.5m;
            DataGridView grid = Find<DataGridView>(f, "dataGridViewPH");
            grid.Rows.Add("10", "5.4");
            grid.Rows.Add("30", "5.6");
            // Rows entered as strings and out of temperature order.
            grid.Rows.Add("20", "5.5");
            Find<Button>(f, "buttonOK").PerformClick();
        });
        Item("toolStripButtonNewStBuf").PerformClick();
        StBuffer sb = (StBuffer)BufferCurve("Тест").Tag;
        Assert.Equal(5.5, sb.phRef);
        // The buffer holds its pH points sorted by temperature, whatever the grid order.
        Assert.Equal(new[] { 10.0, 20, 30 }, sb.phPointCol.Select(p => p.t));
        // 25 °C lies halfway between 20 °C (5.5) and 30 °C (5.6), giving 5.55.
        Assert.Equal(5.55, sb.ph(25), 6);
        Answer("Новый буферный раствор", f => Find<Button>(f, "buttonCancel").PerformClick());
        Item("toolStripButtonNewStBuf").PerformClick();
        // Cancel adds nothing, so the count stays at five plus the new buffer.
        Assert.Equal(6, CalChart.GraphPane.CurveList.Count);
    }

    [Fact]
    public void NewCalPoint_OffersTheReadingAndAddsThePointSavedOnClose()
    {
        Start();
        ShowCalibration();
        int selected = -1;
        decimal t = 0, code = 0;
        Answer("Новая калибровочная точка", f =>
        {
            selected = Find<ComboBox>(f, "comboBoxStBuf").SelectedIndex;
            t = Find<NumericUpDown>(f, "numericUpDownT").Value;
            code = Find<NumericUpDown>(f, "numericUpDownCode").Value;
            Find<NumericUpDown>(f, "numericUpDownCode").Value = 550;
            Find<Button>(f, "buttonOK").PerformClick();
        });
        Item("toolStripButtonNewCalPoint").PerformClick();
        // The dialog preselects buffer 2 and offers the live reading, 25 °C and code 544.
        Assert.Equal(new[] { 2m, 25, 544 }, new[] { selected, t, code });
        const string phosphate = "Калий дигидрофосфат + Натрий моногидрофосфат";
        IPointList points = BufferCurve(phosphate).Points;
        Assert.Contains(Enumerable.Range(0, points.Count), i => points[i].X == 25 && points[i].Y == 550);
        // Closing with unsaved changes asks first; Yes writes the collection back to StBufCol.xml
        // in the working folder.
        var ask = Answer("Возможная потеря калибровочных данных", f => f.DialogResult = DialogResult.Yes);
        form.Close();
        Assert.False(ask.Enabled);
        using (StreamReader sr = new StreamReader("StBufCol.xml"))
        {
            StBufferCollection saved = (StBufferCollection)new XmlSerializer(typeof(StBufferCollection)).Deserialize(sr);
            Assert.Contains(saved.stBufCol.First(b => b.name == phosphate).calPointCol, p => p.t == 25 && p.code == 550);
        }
    }

    [Fact]
    public void Close_AsksToSaveTheChangedCalibrationAndSwitchesTheOutputsOff()
    {
        Start();
        ShowCalibration();
        string before = File.ReadAllText("StBufCol.xml");
        Item("toolStripButtonMeasure").PerformClick();
        Answer("Новый буферный раствор", f => Find<Button>(f, "buttonOK").PerformClick());
        Item("toolStripButtonNewStBuf").PerformClick();
        Answer("Возможная потеря калибровочных данных", f => f.DialogResult = DialogResult.Cancel);
        form.Close();
        // Cancel keeps the form open and the measurement outputs still on.
        Assert.True(form.Visible);
        Assert.Equal(0x80, Board.PORTD & 0x80);
        var ask = Answer("Возможная потеря калибровочных данных", f => f.DialogResult = DialogResult.No);
        form.Close();
        Assert.False(ask.Enabled);
        Assert.False(form.Visible);
        // No closes without saving, so the file is unchanged and both outputs are switched off.
        Assert.Equal(before, File.ReadAllText("StBufCol.xml"));
        Assert.Equal(0, Board.PORTD & 0x80);
        Assert.Equal(0, Board.PORTB & 0x01);
    }
}
