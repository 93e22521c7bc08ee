/*
 * A modal dialog for entering one calibration point: the caller fills stBufCol, t, code and
 * selIndex before showing it, CalPoint_Load copies them into the controls, and buttonOK_Click
 * copies the edited values back into the same fields. The caller reads the fields only when the
 * dialog returns OK, because Cancel leaves them as the caller set them.
 */
using System;
using System.Windows.Forms;

namespace Calibration
{
    /// <summary>
    /// диалог новой калибровочной точки
    /// </summary>
    public partial class CalPoint : Form
    {
        #region public fields
        //-------------------------------------------
        public StBufferCollection stBufCol;
        /// <summary>
        /// Shown in numericUpDownT, whose range is -55 to 125 with two decimals.
        /// </summary>
        public double t;
        /// <summary>
        /// Shown in numericUpDownCode, whose range is 0 to 1023.
        /// </summary>
        public int code;
        /// <summary>
        /// индекс выбранного буфера в stBufCol.stBufCol
        /// </summary>
        public int selIndex;
        //-------------------------------------------
        #endregion
        public CalPoint()
        {
            InitializeComponent();
        }
        private void CalPoint_Load(object sender, EventArgs e)
        {
            foreach (StBuffer sb in stBufCol.stBufCol)
                comboBoxStBuf.Items.Add(sb.name + " (pH = " + sb.phRef.ToString("f2") + ")");
            // без буферов точку добавить некуда
            buttonOK.Enabled = comboBoxStBuf.Items.Count > 0;
            // SelectedIndex is set only when the list has items, so with no buffers selIndex is
            // never applied; it must be a valid index into stBufCol.stBufCol or the combo box
            // throws.
            if (buttonOK.Enabled) comboBoxStBuf.SelectedIndex = selIndex;
            // Setting Value outside the control's Minimum/Maximum throws
            // ArgumentOutOfRangeException, so t must already lie within -55..125 and code within
            // 0..1023.
            numericUpDownT.Value = (decimal)t;
            numericUpDownCode.Value = code;
        }
        private void buttonOK_Click(object sender, EventArgs e)
        {
            t = (double)numericUpDownT.Value;
            code = (int)numericUpDownCode.Value;
            // Stays the index set in CalPoint_Load unless the user picks another buffer, because a
            // DropDownList cannot be left empty once an item is selected.
            selIndex = comboBoxStBuf.SelectedIndex;
        }
    }
}
