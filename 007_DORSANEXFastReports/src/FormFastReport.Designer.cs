namespace DORSANEX.FastReports
{
    partial class FormFastReport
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
            if (disposing && (components != null))
            {
                components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFastReport));
            this.CmbShowType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.previewControl1 = new FastReport.Preview.PreviewControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnSendFax = new System.Windows.Forms.Button();
            this.btnEmail = new System.Windows.Forms.Button();
            this.btnDesign = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // CmbShowType
            // 
            this.CmbShowType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CmbShowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbShowType.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.CmbShowType.FormattingEnabled = true;
            this.CmbShowType.Items.AddRange(new object[] {
            "Visual Studio",
            "Office 2003",
            "Office 2007 (blue)",
            "Office 2007 (silver)",
            "Office 2007 (black)",
            "Vista Glass"});
            this.CmbShowType.Location = new System.Drawing.Point(669, 26);
            this.CmbShowType.Name = "CmbShowType";
            this.CmbShowType.Size = new System.Drawing.Size(188, 26);
            this.CmbShowType.TabIndex = 12;
            this.CmbShowType.SelectedIndexChanged += new System.EventHandler(this.CmbShowType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(863, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "پوسته نمايش";
            // 
            // previewControl1
            // 
            this.previewControl1.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.previewControl1.Buttons = ((FastReport.PreviewButtons)((((((((FastReport.PreviewButtons.Print | FastReport.PreviewButtons.Open)
                        | FastReport.PreviewButtons.Save)
                        | FastReport.PreviewButtons.Email)
                        | FastReport.PreviewButtons.Find)
                        | FastReport.PreviewButtons.Zoom)
                        | FastReport.PreviewButtons.Outline)
                        | FastReport.PreviewButtons.PageSetup)
                        | FastReport.PreviewButtons.Navigator));
            this.previewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewControl1.Font = new System.Drawing.Font("Tahoma", 8F);
            this.previewControl1.Location = new System.Drawing.Point(0, 64);
            this.previewControl1.Name = "previewControl1";
            this.previewControl1.PageOffset = new System.Drawing.Point(10, 10);
            this.previewControl1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.previewControl1.Size = new System.Drawing.Size(944, 319);
            this.previewControl1.TabIndex = 8;
            this.previewControl1.UIStyle = FastReport.Utils.UIStyle.VisualStudio2005;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnExit);
            this.groupBox1.Controls.Add(this.CmbShowType);
            this.groupBox1.Controls.Add(this.btnSendFax);
            this.groupBox1.Controls.Add(this.btnEmail);
            this.groupBox1.Controls.Add(this.btnDesign);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(944, 64);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            // 
            // btnExit
            // 
            this.btnExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExit.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnExit.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnExit.Image = global::DORSANEX.FastReports.Properties.Resources.Exit;
            this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExit.Location = new System.Drawing.Point(12, 20);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(98, 38);
            this.btnExit.TabIndex = 14;
            this.btnExit.Text = "خروج Esc";
            this.btnExit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnSendFax
            // 
            this.btnSendFax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendFax.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSendFax.Image = global::DORSANEX.FastReports.Properties.Resources.fax;
            this.btnSendFax.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSendFax.Location = new System.Drawing.Point(558, 20);
            this.btnSendFax.Name = "btnSendFax";
            this.btnSendFax.Size = new System.Drawing.Size(105, 38);
            this.btnSendFax.TabIndex = 13;
            this.btnSendFax.Text = "ارسال فكس";
            this.btnSendFax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSendFax.UseVisualStyleBackColor = true;
            this.btnSendFax.Click += new System.EventHandler(this.btnSendFax_Click);
            // 
            // btnEmail
            // 
            this.btnEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEmail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnEmail.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnEmail.Image = global::DORSANEX.FastReports.Properties.Resources.mail;
            this.btnEmail.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEmail.Location = new System.Drawing.Point(447, 20);
            this.btnEmail.Name = "btnEmail";
            this.btnEmail.Size = new System.Drawing.Size(105, 38);
            this.btnEmail.TabIndex = 0;
            this.btnEmail.Text = "ارسال ایمیل";
            this.btnEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnEmail.UseVisualStyleBackColor = true;
            this.btnEmail.Click += new System.EventHandler(this.btnEmail_Click);
            // 
            // btnDesign
            // 
            this.btnDesign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDesign.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDesign.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.btnDesign.Image = global::DORSANEX.FastReports.Properties.Resources.custom_reports;
            this.btnDesign.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDesign.Location = new System.Drawing.Point(336, 20);
            this.btnDesign.Name = "btnDesign";
            this.btnDesign.Size = new System.Drawing.Size(105, 38);
            this.btnDesign.TabIndex = 0;
            this.btnDesign.Text = "طراحي گزارش";
            this.btnDesign.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDesign.UseVisualStyleBackColor = true;
            this.btnDesign.Visible = false;
            this.btnDesign.Click += new System.EventHandler(this.btnDesign_Click);
            // 
            // FormFastReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(944, 383);
            this.Controls.Add(this.previewControl1);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormFastReport";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "تهيه گزارش";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormFastReport_FormClosed);
            this.Load += new System.EventHandler(this.FormFastReport_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormFastReport_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox CmbShowType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnDesign;
        private System.Windows.Forms.Button btnSendFax;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnEmail;
        public FastReport.Preview.PreviewControl previewControl1;
        public string WaterMarkStr=string.Empty;
    }
}
