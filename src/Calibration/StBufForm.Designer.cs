namespace Calibration
{
    partial class StBufForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelPhRef = new System.Windows.Forms.Label();
            this.numericUpDownPhRef = new System.Windows.Forms.NumericUpDown();
            this.dataGridViewPH = new System.Windows.Forms.DataGridView();
            this.columnT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPhRef)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPH)).BeginInit();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 15);
            this.labelName.Name = "labelName";
            this.labelName.Text = "Название";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(120, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(240, 20);
            this.textBoxName.TabIndex = 0;
            // 
            // labelPhRef
            // 
            this.labelPhRef.AutoSize = true;
            this.labelPhRef.Location = new System.Drawing.Point(12, 41);
            this.labelPhRef.Name = "labelPhRef";
            this.labelPhRef.Text = "Номинальная pH";
            // 
            // numericUpDownPhRef
            // 
            this.numericUpDownPhRef.DecimalPlaces = 2;
            this.numericUpDownPhRef.Location = new System.Drawing.Point(120, 38);
            this.numericUpDownPhRef.Maximum = new decimal(new int[] { 14, 0, 0, 0 });
            this.numericUpDownPhRef.Name = "numericUpDownPhRef";
            this.numericUpDownPhRef.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownPhRef.TabIndex = 1;
            // 
            // dataGridViewPH
            // 
            this.dataGridViewPH.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnT,
            this.columnPH});
            this.dataGridViewPH.Location = new System.Drawing.Point(12, 66);
            this.dataGridViewPH.Name = "dataGridViewPH";
            this.dataGridViewPH.Size = new System.Drawing.Size(348, 200);
            this.dataGridViewPH.TabIndex = 2;
            // 
            // columnT
            // 
            this.columnT.HeaderText = "t, °C";
            this.columnT.Name = "columnT";
            this.columnT.ValueType = typeof(double);
            // 
            // columnPH
            // 
            this.columnPH.HeaderText = "pH";
            this.columnPH.Name = "columnPH";
            this.columnPH.ValueType = typeof(double);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(204, 276);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(285, 276);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Отмена";
            // 
            // StBufForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(372, 311);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelPhRef);
            this.Controls.Add(this.numericUpDownPhRef);
            this.Controls.Add(this.dataGridViewPH);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StBufForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Новый буферный раствор";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPhRef)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPH)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label labelPhRef;
        private System.Windows.Forms.NumericUpDown numericUpDownPhRef;
        private System.Windows.Forms.DataGridView dataGridViewPH;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnT;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnPH;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
