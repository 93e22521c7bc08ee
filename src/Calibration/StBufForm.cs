/*
 * A modal dialog for a new buffer solution whose read-only properties read its controls directly.
 * They are meant to be read after ShowDialog returns OK, while the controls still hold what was
 * typed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Calibration
{
    /// <summary>
    /// диалог нового буферного раствора
    /// </summary>
    public partial class StBufForm : Form
    {
        public StBufForm()
        {
            InitializeComponent();
        }
        #region public properties
        //-------------------------------------------
        /// <summary>
        /// название буфера
        /// </summary>
        public string name
        {
            get { return textBoxName.Text; }
        }
        /// <summary>
        /// номинальная pH
        /// </summary>
        public double phRef
        {
            // NumericUpDown limits this to 0..14 with two decimals.
            get { return (double)numericUpDownPhRef.Value; }
        }
        /// <summary>
        /// контрольные точки pH(t), строки таблицы с обеими заполненными ячейками
        /// </summary>
        public List<StBufPHPoint> phPointCol
        {
            get
            {
                // Builds a new list on every read, so changes made to it do not reach the grid.
                List<StBufPHPoint> col = new List<StBufPHPoint>();
                // This includes the grid's empty new-row at the end, whose cells are null and so
                // are skipped.
                foreach (DataGridViewRow row in dataGridViewPH.Rows)
                {
                    if (row.Cells[0].Value != null && row.Cells[1].Value != null)
                        col.Add(new StBufPHPoint(Convert.ToDouble(row.Cells[0].Value), Convert.ToDouble(row.Cells[1].Value)));
                }
                // Rows keep their grid order here, e.g. temperatures 10, 30, 20 come out in that
                // order.
                return col;
            }
        }
        //-------------------------------------------
        #endregion
    }
}
