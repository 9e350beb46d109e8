namespace FIRDesigner
    {
    partial class frmMain
        {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (this.components != null))
                {
                this.components.Dispose();
                }
            base.Dispose(disposing);
            }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdoHighPass = new System.Windows.Forms.RadioButton();
            this.rdoLowPass = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbWindow = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numOrder = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.numKaiserBeta = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.numWc = new System.Windows.Forms.NumericUpDown();
            this.picMain = new System.Windows.Forms.PictureBox();
            this.btnApply = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkCoeffScl = new System.Windows.Forms.CheckBox();
            this.txtScl = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.numWidth = new System.Windows.Forms.NumericUpDown();
            this.btnGenCode = new System.Windows.Forms.Button();
            this.txtCoeff = new System.Windows.Forms.TextBox();
            this.sfdSave = new System.Windows.Forms.SaveFileDialog();
            this.tt = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numKaiserBeta)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMain)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoHighPass);
            this.groupBox1.Controls.Add(this.rdoLowPass);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(109, 64);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Low / High Pass";
            // 
            // rdoHighPass
            // 
            this.rdoHighPass.AutoSize = true;
            this.rdoHighPass.Location = new System.Drawing.Point(6, 42);
            this.rdoHighPass.Name = "rdoHighPass";
            this.rdoHighPass.Size = new System.Drawing.Size(77, 16);
            this.rdoHighPass.TabIndex = 1;
            this.rdoHighPass.Text = "High Pass";
            this.rdoHighPass.UseVisualStyleBackColor = true;
            // 
            // rdoLowPass
            // 
            this.rdoLowPass.AutoSize = true;
            this.rdoLowPass.Checked = true;
            this.rdoLowPass.Location = new System.Drawing.Point(6, 20);
            this.rdoLowPass.Name = "rdoLowPass";
            this.rdoLowPass.Size = new System.Drawing.Size(71, 16);
            this.rdoLowPass.TabIndex = 0;
            this.rdoLowPass.TabStop = true;
            this.rdoLowPass.Text = "Low Pass";
            this.rdoLowPass.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 79);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "Window:";
            // 
            // cmbWindow
            // 
            this.cmbWindow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWindow.FormattingEnabled = true;
            this.cmbWindow.Items.AddRange(new object[] {
            "Rectangular",
            "Bartlett",
            "Hanning",
            "Hamming",
            "Blackman",
            "Kaiser"});
            this.cmbWindow.Location = new System.Drawing.Point(12, 94);
            this.cmbWindow.Name = "cmbWindow";
            this.cmbWindow.Size = new System.Drawing.Size(109, 20);
            this.cmbWindow.TabIndex = 2;
            this.cmbWindow.SelectedIndexChanged += new System.EventHandler(this.cmbWindow_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 156);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "Order:";
            // 
            // numOrder
            // 
            this.numOrder.Location = new System.Drawing.Point(12, 171);
            this.numOrder.Maximum = new decimal(new int[] {
            4096,
            0,
            0,
            0});
            this.numOrder.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numOrder.Name = "numOrder";
            this.numOrder.Size = new System.Drawing.Size(109, 21);
            this.numOrder.TabIndex = 4;
            this.numOrder.Value = new decimal(new int[] {
            64,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 117);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "beta for Kaiser:";
            // 
            // numKaiserBeta
            // 
            this.numKaiserBeta.DecimalPlaces = 2;
            this.numKaiserBeta.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.numKaiserBeta.Location = new System.Drawing.Point(12, 132);
            this.numKaiserBeta.Maximum = new decimal(new int[] {
            150,
            0,
            0,
            65536});
            this.numKaiserBeta.Name = "numKaiserBeta";
            this.numKaiserBeta.Size = new System.Drawing.Size(109, 21);
            this.numKaiserBeta.TabIndex = 3;
            this.numKaiserBeta.Value = new decimal(new int[] {
            55,
            0,
            0,
            65536});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 195);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "Normalized Wc:";
            // 
            // numWc
            // 
            this.numWc.DecimalPlaces = 3;
            this.numWc.Increment = new decimal(new int[] {
            5,
            0,
            0,
            196608});
            this.numWc.Location = new System.Drawing.Point(12, 210);
            this.numWc.Maximum = new decimal(new int[] {
            995,
            0,
            0,
            196608});
            this.numWc.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            196608});
            this.numWc.Name = "numWc";
            this.numWc.Size = new System.Drawing.Size(109, 21);
            this.numWc.TabIndex = 5;
            this.numWc.Value = new decimal(new int[] {
            500,
            0,
            0,
            196608});
            // 
            // picMain
            // 
            this.picMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picMain.BackColor = System.Drawing.SystemColors.WindowText;
            this.picMain.Location = new System.Drawing.Point(127, 12);
            this.picMain.Name = "picMain";
            this.picMain.Size = new System.Drawing.Size(327, 262);
            this.picMain.TabIndex = 10;
            this.picMain.TabStop = false;
            this.picMain.Paint += new System.Windows.Forms.PaintEventHandler(this.picMain_Paint);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(12, 237);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 6;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.chkCoeffScl);
            this.groupBox2.Controls.Add(this.txtScl);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.numWidth);
            this.groupBox2.Controls.Add(this.btnGenCode);
            this.groupBox2.Controls.Add(this.txtCoeff);
            this.groupBox2.Location = new System.Drawing.Point(460, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(160, 262);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Coefficients && Code";
            // 
            // chkCoeffScl
            // 
            this.chkCoeffScl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkCoeffScl.AutoSize = true;
            this.chkCoeffScl.Location = new System.Drawing.Point(6, 181);
            this.chkCoeffScl.Name = "chkCoeffScl";
            this.chkCoeffScl.Size = new System.Drawing.Size(60, 16);
            this.chkCoeffScl.TabIndex = 11;
            this.chkCoeffScl.Text = "Scale:";
            this.chkCoeffScl.UseVisualStyleBackColor = true;
            this.chkCoeffScl.CheckedChanged += new System.EventHandler(this.chkCoeffScl_CheckedChanged);
            // 
            // txtScl
            // 
            this.txtScl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtScl.Enabled = false;
            this.txtScl.Location = new System.Drawing.Point(72, 179);
            this.txtScl.Name = "txtScl";
            this.txtScl.Size = new System.Drawing.Size(82, 21);
            this.txtScl.TabIndex = 8;
            this.txtScl.Text = "1.0";
            this.tt.SetToolTip(this.txtScl, "In order to avoid overflow\r\ninduced by passband ripple.");
            this.txtScl.Leave += new System.EventHandler(this.txtScl_Leave);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 208);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 12);
            this.label5.TabIndex = 3;
            this.label5.Text = "Data width:";
            // 
            // numWidth
            // 
            this.numWidth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.numWidth.Location = new System.Drawing.Point(89, 206);
            this.numWidth.Maximum = new decimal(new int[] {
            64,
            0,
            0,
            0});
            this.numWidth.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numWidth.Name = "numWidth";
            this.numWidth.Size = new System.Drawing.Size(65, 21);
            this.numWidth.TabIndex = 9;
            this.numWidth.Value = new decimal(new int[] {
            16,
            0,
            0,
            0});
            // 
            // btnGenCode
            // 
            this.btnGenCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGenCode.Location = new System.Drawing.Point(6, 233);
            this.btnGenCode.Name = "btnGenCode";
            this.btnGenCode.Size = new System.Drawing.Size(148, 23);
            this.btnGenCode.TabIndex = 10;
            this.btnGenCode.Text = "Generate Verilog Code";
            this.btnGenCode.UseVisualStyleBackColor = true;
            this.btnGenCode.Click += new System.EventHandler(this.btnGenCode_Click);
            // 
            // txtCoeff
            // 
            this.txtCoeff.AcceptsReturn = true;
            this.txtCoeff.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCoeff.Location = new System.Drawing.Point(6, 20);
            this.txtCoeff.Multiline = true;
            this.txtCoeff.Name = "txtCoeff";
            this.txtCoeff.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtCoeff.Size = new System.Drawing.Size(148, 153);
            this.txtCoeff.TabIndex = 7;
            this.tt.SetToolTip(this.txtCoeff, "You can enter you own coefficients\r\nand press the button below\r\nto generate corr" +
                    "esponding code.");
            // 
            // sfdSave
            // 
            this.sfdSave.DefaultExt = "v";
            this.sfdSave.Filter = "Verilog HDL Source (.v)|*.v";
            this.sfdSave.Title = "Save Verilog HDL Source";
            // 
            // tt
            // 
            this.tt.AutoPopDelay = 10000;
            this.tt.InitialDelay = 500;
            this.tt.ReshowDelay = 100;
            this.tt.ShowAlways = true;
            // 
            // frmMain
            // 
            this.AcceptButton = this.btnApply;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 286);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.picMain);
            this.Controls.Add(this.numWc);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.numKaiserBeta);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numOrder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbWindow);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.MinimumSize = new System.Drawing.Size(563, 308);
            this.Name = "frmMain";
            this.Text = "FIR Designer (Soltario ELTATEC.ZENTEFEN)";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numKaiserBeta)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMain)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdoHighPass;
        private System.Windows.Forms.RadioButton rdoLowPass;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbWindow;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numOrder;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numKaiserBeta;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown numWc;
        private System.Windows.Forms.PictureBox picMain;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnGenCode;
        private System.Windows.Forms.TextBox txtCoeff;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numWidth;
        private System.Windows.Forms.SaveFileDialog sfdSave;
        private System.Windows.Forms.ToolTip tt;
        private System.Windows.Forms.TextBox txtScl;
        private System.Windows.Forms.CheckBox chkCoeffScl;
    }
}
