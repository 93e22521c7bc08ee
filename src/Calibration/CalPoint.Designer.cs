namespace Calibration
{
    partial class CalPoint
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
            this.labelStBuf = new System.Windows.Forms.Label();
            this.comboBoxStBuf = new System.Windows.Forms.ComboBox();
            this.labelT = new System.Windows.Forms.Label();
            this.numericUpDownT = new System.Windows.Forms.NumericUpDown();
            this.labelCode = new System.Windows.Forms.Label();
            this.numericUpDownCode = new System.Windows.Forms.NumericUpDown();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCode)).BeginInit();
            this.SuspendLayout();
            // 
            // labelStBuf
            // 
            this.labelStBuf.AutoSize = true;
            this.labelStBuf.Location = new System.Drawing.Point(12, 15);
            this.labelStBuf.Name = "labelStBuf";
            this.labelStBuf.Text = "Буфер";
            // 
            // comboBoxStBuf
            // 
            this.comboBoxStBuf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStBuf.Location = new System.Drawing.Point(120, 12);
            this.comboBoxStBuf.Name = "comboBoxStBuf";
            this.comboBoxStBuf.Size = new System.Drawing.Size(320, 21);
            this.comboBoxStBuf.TabIndex = 0;
            // 
            // labelT
            // 
            this.labelT.AutoSize = true;
            this.labelT.Location = new System.Drawing.Point(12, 42);
            this.labelT.Name = "labelT";
            this.labelT.Text = "t, °C";
            // 
            // numericUpDownT
            // 
            this.numericUpDownT.DecimalPlaces = 2;
            this.numericUpDownT.Location = new System.Drawing.Point(120, 39);
            this.numericUpDownT.Minimum = new decimal(new int[] { 55, 0, 0, -2147483648 });
            this.numericUpDownT.Maximum = new decimal(new int[] { 125, 0, 0, 0 });
            this.numericUpDownT.Name = "numericUpDownT";
            this.numericUpDownT.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownT.TabIndex = 1;
            // 
            // labelCode
            // 
            this.labelCode.AutoSize = true;
            this.labelCode.Location = new System.Drawing.Point(12, 68);
            this.labelCode.Name = "labelCode";
            this.labelCode.Text = "Код АЦП";
            // 
            // numericUpDownCode
            // 
            this.numericUpDownCode.Location = new System.Drawing.Point(120, 65);
            this.numericUpDownCode.Maximum = new decimal(new int[] { 1023, 0, 0, 0 });
            this.numericUpDownCode.Name = "numericUpDownCode";
            this.numericUpDownCode.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownCode.TabIndex = 2;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(284, 96);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(365, 96);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Отмена";
            // 
            // CalPoint
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(452, 131);
            this.Controls.Add(this.labelStBuf);
            this.Controls.Add(this.comboBoxStBuf);
            this.Controls.Add(this.labelT);
            this.Controls.Add(this.numericUpDownT);
            this.Controls.Add(this.labelCode);
            this.Controls.Add(this.numericUpDownCode);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CalPoint";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Новая калибровочная точка";
            this.Load += new System.EventHandler(this.CalPoint_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCode)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelStBuf;
        private System.Windows.Forms.ComboBox comboBoxStBuf;
        private System.Windows.Forms.Label labelT;
        private System.Windows.Forms.NumericUpDown numericUpDownT;
        private System.Windows.Forms.Label labelCode;
        private System.Windows.Forms.NumericUpDown numericUpDownCode;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
