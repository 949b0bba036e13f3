namespace DORSANEX.CRM.Win
{
    partial class FormCampain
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCampain));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtAnswerCount = new Janus.Windows.GridEX.EditControls.MaskedEditBox();
            this.txtSuggest = new System.Windows.Forms.TextBox();
            this.btnCRMPriceListName = new System.Windows.Forms.Button();
            this.txtCRMPriceListName = new System.Windows.Forms.TextBox();
            this.cbxStatus = new System.Windows.Forms.ComboBox();
            this.lblSuggest = new System.Windows.Forms.Label();
            this.lblCRMPriceListName = new System.Windows.Forms.Label();
            this.lblAnswerCount = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.cbxCampainTypeName = new System.Windows.Forms.ComboBox();
            this.campainTypeModelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.lblCampainTypeName = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtCost = new Janus.Windows.GridEX.EditControls.MaskedEditBox();
            this.txtBudje = new Janus.Windows.GridEX.EditControls.MaskedEditBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtRealFinishMinutes = new System.Windows.Forms.NumericUpDown();
            this.txtRealFinishHour = new System.Windows.Forms.NumericUpDown();
            this.txtRealStartMinutes = new System.Windows.Forms.NumericUpDown();
            this.txtRealStartHour = new System.Windows.Forms.NumericUpDown();
            this.txtAlmostfinishMinutes = new System.Windows.Forms.NumericUpDown();
            this.txtAlmostFinishHour = new System.Windows.Forms.NumericUpDown();
            this.txtAlmostStartMinutes = new System.Windows.Forms.NumericUpDown();
            this.txtAlmostStartHour = new System.Windows.Forms.NumericUpDown();
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblDesc = new System.Windows.Forms.Label();
            this.lblRealFinish = new System.Windows.Forms.Label();
            this.lblRealStart = new System.Windows.Forms.Label();
            this.lblAlmostFinish = new System.Windows.Forms.Label();
            this.lblAlmostStart = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.campainTypeModelBindingSource)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRealFinishMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRealFinishHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRealStartMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRealStartHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAlmostfinishMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAlmostFinishHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAlmostStartMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAlmostStartHour)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtAnswerCount);
            this.groupBox1.Controls.Add(this.txtSuggest);
            this.groupBox1.Controls.Add(this.btnCRMPriceListName);
            this.groupBox1.Controls.Add(this.txtCRMPriceListName);
            this.groupBox1.Controls.Add(this.cbxStatus);
            this.groupBox1.Controls.Add(this.lblSuggest);
            this.groupBox1.Controls.Add(this.lblCRMPriceListName);
            this.groupBox1.Controls.Add(this.lblAnswerCount);
            this.groupBox1.Controls.Add(this.lblStatus);
            this.groupBox1.Controls.Add(this.cbxCampainTypeName);
            this.groupBox1.Controls.Add(this.lblCampainTypeName);
            this.groupBox1.Controls.Add(this.lblName);
            this.groupBox1.Controls.Add(this.txtName);
            this.groupBox1.Location = new System.Drawing.Point(8, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(601, 214);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // txtAnswerCount
            // 
            this.txtAnswerCount.Location = new System.Drawing.Point(363, 91);
            this.txtAnswerCount.Name = "txtAnswerCount";
            this.txtAnswerCount.Numeric = true;
            this.txtAnswerCount.Size = new System.Drawing.Size(78, 23);
            this.txtAnswerCount.TabIndex = 13;
            // 
            // txtSuggest
            // 
            this.txtSuggest.Location = new System.Drawing.Point(42, 133);
            this.txtSuggest.Multiline = true;
            this.txtSuggest.Name = "txtSuggest";
            this.txtSuggest.Size = new System.Drawing.Size(486, 72);
            this.txtSuggest.TabIndex = 12;
            // 
            // btnCRMPriceListName
            // 
            this.btnCRMPriceListName.BackColor = System.Drawing.Color.FromArgb(227, 241, 254);
            this.btnCRMPriceListName.Location = new System.Drawing.Point(42, 91);
            this.btnCRMPriceListName.Name = "btnCRMPriceListName";
            this.btnCRMPriceListName.Size = new System.Drawing.Size(46, 23);
            this.btnCRMPriceListName.TabIndex = 11;
            this.btnCRMPriceListName.Text = "...";
            this.btnCRMPriceListName.UseVisualStyleBackColor = false;
            this.btnCRMPriceListName.Click += new System.EventHandler(this.btnCRMPriceListName_Click);
            // 
            // txtCRMPriceListName
            // 
            this.txtCRMPriceListName.Location = new System.Drawing.Point(94, 91);
            this.txtCRMPriceListName.Name = "txtCRMPriceListName";
            this.txtCRMPriceListName.ReadOnly = true;
            this.txtCRMPriceListName.Size = new System.Drawing.Size(146, 23);
            this.txtCRMPriceListName.TabIndex = 10;
            // 
            // cbxStatus
            // 
            this.cbxStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxStatus.FormattingEnabled = true;
            this.cbxStatus.Items.AddRange(new object[] {
            "پیشنهاد شده",
            "آماده اجرا-در حال اجرا",
            "تمام شده",
            "لغو شده-معلق"});
            this.cbxStatus.Location = new System.Drawing.Point(34, 21);
            this.cbxStatus.Name = "cbxStatus";
            this.cbxStatus.Size = new System.Drawing.Size(229, 24);
            this.cbxStatus.TabIndex = 8;
            // 
            // lblSuggest
            // 
            this.lblSuggest.AutoSize = true;
            this.lblSuggest.Location = new System.Drawing.Point(534, 136);
            this.lblSuggest.Name = "lblSuggest";
            this.lblSuggest.Size = new System.Drawing.Size(61, 16);
            this.lblSuggest.TabIndex = 7;
            this.lblSuggest.Text = "پیشنهاد*";
            // 
            // lblCRMPriceListName
            // 
            this.lblCRMPriceListName.AutoSize = true;
            this.lblCRMPriceListName.Location = new System.Drawing.Point(246, 94);
            this.lblCRMPriceListName.Name = "lblCRMPriceListName";
            this.lblCRMPriceListName.Size = new System.Drawing.Size(85, 16);
            this.lblCRMPriceListName.TabIndex = 6;
            this.lblCRMPriceListName.Text = "لیست قیمت*";
            // 
            // lblAnswerCount
            // 
            this.lblAnswerCount.AutoSize = true;
            this.lblAnswerCount.Location = new System.Drawing.Point(446, 94);
            this.lblAnswerCount.Name = "lblAnswerCount";
            this.lblAnswerCount.Size = new System.Drawing.Size(138, 16);
            this.lblAnswerCount.TabIndex = 5;
            this.lblAnswerCount.Text = "تعداد پاسخ مورد انتظار*";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(269, 25);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(54, 16);
            this.lblStatus.TabIndex = 4;
            this.lblStatus.Text = "وضعیت*";
            // 
            // cbxCampainTypeName
            // 
            this.cbxCampainTypeName.DataSource = this.campainTypeModelBindingSource;
            this.cbxCampainTypeName.DisplayMember = "CampainTypeName";
            this.cbxCampainTypeName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCampainTypeName.FormattingEnabled = true;
            this.cbxCampainTypeName.Location = new System.Drawing.Point(419, 49);
            this.cbxCampainTypeName.Name = "cbxCampainTypeName";
            this.cbxCampainTypeName.Size = new System.Drawing.Size(121, 24);
            this.cbxCampainTypeName.TabIndex = 3;
            this.cbxCampainTypeName.ValueMember = "GCampainTypeID";
            // 
            // campainTypeModelBindingSource
            // 
            this.campainTypeModelBindingSource.DataSource = typeof(DORSANEX.CRMModel.CampainTypeModel);
            // 
            // lblCampainTypeName
            // 
            this.lblCampainTypeName.AutoSize = true;
            this.lblCampainTypeName.Location = new System.Drawing.Point(546, 52);
            this.lblCampainTypeName.Name = "lblCampainTypeName";
            this.lblCampainTypeName.Size = new System.Drawing.Size(34, 16);
            this.lblCampainTypeName.TabIndex = 2;
            this.lblCampainTypeName.Text = "نوع*";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(546, 25);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(32, 16);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "نام*";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(419, 22);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(121, 23);
            this.txtName.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtCost);
            this.groupBox2.Controls.Add(this.txtBudje);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.txtRealFinishMinutes);
            this.groupBox2.Controls.Add(this.txtRealFinishHour);
            this.groupBox2.Controls.Add(this.txtRealStartMinutes);
            this.groupBox2.Controls.Add(this.txtRealStartHour);
            this.groupBox2.Controls.Add(this.txtAlmostfinishMinutes);
            this.groupBox2.Controls.Add(this.txtAlmostFinishHour);
            this.groupBox2.Controls.Add(this.txtAlmostStartMinutes);
            this.groupBox2.Controls.Add(this.txtAlmostStartHour);
            this.groupBox2.Controls.Add(this.txtDesc);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.lblDesc);
            this.groupBox2.Controls.Add(this.lblRealFinish);
            this.groupBox2.Controls.Add(this.lblRealStart);
            this.groupBox2.Controls.Add(this.lblAlmostFinish);
            this.groupBox2.Controls.Add(this.lblAlmostStart);
            this.groupBox2.Location = new System.Drawing.Point(8, 215);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(599, 209);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // txtCost
            // 
            this.txtCost.Location = new System.Drawing.Point(343, 84);
            this.txtCost.Name = "txtCost";
            this.txtCost.Numeric = true;
            this.txtCost.Size = new System.Drawing.Size(98, 23);
            this.txtCost.TabIndex = 32;
            // 
            // txtBudje
            // 
            this.txtBudje.Location = new System.Drawing.Point(42, 84);
            this.txtBudje.Name = "txtBudje";
            this.txtBudje.Numeric = true;
            this.txtBudje.Size = new System.Drawing.Size(98, 23);
            this.txtBudje.TabIndex = 33;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(385, 52);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(13, 16);
            this.label13.TabIndex = 24;
            this.label13.Text = ":";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(85, 50);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(13, 16);
            this.label12.TabIndex = 23;
            this.label12.Text = ":";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(85, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 16);
            this.label1.TabIndex = 22;
            this.label1.Text = ":";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(387, 21);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(13, 16);
            this.label8.TabIndex = 18;
            this.label8.Text = ":";
            // 
            // txtRealFinishMinutes
            // 
            this.txtRealFinishMinutes.Location = new System.Drawing.Point(98, 48);
            this.txtRealFinishMinutes.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.txtRealFinishMinutes.Name = "txtRealFinishMinutes";
            this.txtRealFinishMinutes.Size = new System.Drawing.Size(42, 23);
            this.txtRealFinishMinutes.TabIndex = 17;
            // 
            // txtRealFinishHour
            // 
            this.txtRealFinishHour.Location = new System.Drawing.Point(42, 48);
            this.txtRealFinishHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.txtRealFinishHour.Name = "txtRealFinishHour";
            this.txtRealFinishHour.Size = new System.Drawing.Size(42, 23);
            this.txtRealFinishHour.TabIndex = 16;
            // 
            // txtRealStartMinutes
            // 
            this.txtRealStartMinutes.Location = new System.Drawing.Point(98, 18);
            this.txtRealStartMinutes.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.txtRealStartMinutes.Name = "txtRealStartMinutes";
            this.txtRealStartMinutes.Size = new System.Drawing.Size(42, 23);
            this.txtRealStartMinutes.TabIndex = 15;
            // 
            // txtRealStartHour
            // 
            this.txtRealStartHour.Location = new System.Drawing.Point(42, 18);
            this.txtRealStartHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.txtRealStartHour.Name = "txtRealStartHour";
            this.txtRealStartHour.Size = new System.Drawing.Size(42, 23);
            this.txtRealStartHour.TabIndex = 14;
            // 
            // txtAlmostfinishMinutes
            // 
            this.txtAlmostfinishMinutes.Location = new System.Drawing.Point(399, 50);
            this.txtAlmostfinishMinutes.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.txtAlmostfinishMinutes.Name = "txtAlmostfinishMinutes";
            this.txtAlmostfinishMinutes.Size = new System.Drawing.Size(42, 23);
            this.txtAlmostfinishMinutes.TabIndex = 13;
            // 
            // txtAlmostFinishHour
            // 
            this.txtAlmostFinishHour.Location = new System.Drawing.Point(343, 50);
            this.txtAlmostFinishHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.txtAlmostFinishHour.Name = "txtAlmostFinishHour";
            this.txtAlmostFinishHour.Size = new System.Drawing.Size(42, 23);
            this.txtAlmostFinishHour.TabIndex = 12;
            // 
            // txtAlmostStartMinutes
            // 
            this.txtAlmostStartMinutes.Location = new System.Drawing.Point(399, 18);
            this.txtAlmostStartMinutes.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.txtAlmostStartMinutes.Name = "txtAlmostStartMinutes";
            this.txtAlmostStartMinutes.Size = new System.Drawing.Size(42, 23);
            this.txtAlmostStartMinutes.TabIndex = 11;
            // 
            // txtAlmostStartHour
            // 
            this.txtAlmostStartHour.Location = new System.Drawing.Point(343, 18);
            this.txtAlmostStartHour.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
            this.txtAlmostStartHour.Name = "txtAlmostStartHour";
            this.txtAlmostStartHour.Size = new System.Drawing.Size(44, 23);
            this.txtAlmostStartHour.TabIndex = 10;
            // 
            // txtDesc
            // 
            this.txtDesc.Location = new System.Drawing.Point(42, 113);
            this.txtDesc.Multiline = true;
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.Size = new System.Drawing.Size(486, 87);
            this.txtDesc.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(146, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 16);
            this.label7.TabIndex = 6;
            this.label7.Text = "بودجه*";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(447, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(137, 16);
            this.label6.TabIndex = 5;
            this.label6.Text = "هزینه پیش بینی شده*";
            // 
            // lblDesc
            // 
            this.lblDesc.AutoSize = true;
            this.lblDesc.Location = new System.Drawing.Point(534, 116);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(42, 16);
            this.lblDesc.TabIndex = 4;
            this.lblDesc.Text = "شرح*";
            // 
            // lblRealFinish
            // 
            this.lblRealFinish.AutoSize = true;
            this.lblRealFinish.Location = new System.Drawing.Point(166, 52);
            this.lblRealFinish.Name = "lblRealFinish";
            this.lblRealFinish.Size = new System.Drawing.Size(100, 16);
            this.lblRealFinish.TabIndex = 3;
            this.lblRealFinish.Text = "زمان اتمام واقعی";
            // 
            // lblRealStart
            // 
            this.lblRealStart.AutoSize = true;
            this.lblRealStart.Location = new System.Drawing.Point(162, 25);
            this.lblRealStart.Name = "lblRealStart";
            this.lblRealStart.Size = new System.Drawing.Size(104, 16);
            this.lblRealStart.TabIndex = 2;
            this.lblRealStart.Text = "زمان شروع واقعی";
            // 
            // lblAlmostFinish
            // 
            this.lblAlmostFinish.AutoSize = true;
            this.lblAlmostFinish.Location = new System.Drawing.Point(475, 52);
            this.lblAlmostFinish.Name = "lblAlmostFinish";
            this.lblAlmostFinish.Size = new System.Drawing.Size(106, 16);
            this.lblAlmostFinish.TabIndex = 1;
            this.lblAlmostFinish.Text = "زمان اتمام تقریبی";
            // 
            // lblAlmostStart
            // 
            this.lblAlmostStart.AutoSize = true;
            this.lblAlmostStart.Location = new System.Drawing.Point(471, 25);
            this.lblAlmostStart.Name = "lblAlmostStart";
            this.lblAlmostStart.Size = new System.Drawing.Size(110, 16);
            this.lblAlmostStart.TabIndex = 0;
            this.lblAlmostStart.Text = "زمان شروع تقریبی";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.btnCancel);
            this.groupBox3.Controls.Add(this.btnOk);
            this.groupBox3.Location = new System.Drawing.Point(8, 427);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(598, 71);
            this.groupBox3.TabIndex = 31;
            this.groupBox3.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(395, 26);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 28);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.Location = new System.Drawing.Point(493, 26);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(85, 28);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "ذخیره";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // FormCampain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.ClientSize = new System.Drawing.Size(615, 501);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "FormCampain";
            this.Text = "تعریف کمپین";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCampain_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.campainTypeModelBindingSource)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRealFinishMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRealFinishHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRealStartMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRealStartHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAlmostfinishMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAlmostFinishHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAlmostStartMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAlmostStartHour)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblSuggest;
        private System.Windows.Forms.Label lblCRMPriceListName;
        private System.Windows.Forms.Label lblAnswerCount;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ComboBox cbxCampainTypeName;
        private System.Windows.Forms.Label lblCampainTypeName;
        private System.Windows.Forms.ComboBox cbxStatus;
        private System.Windows.Forms.TextBox txtCRMPriceListName;
        private System.Windows.Forms.Button btnCRMPriceListName;
        private System.Windows.Forms.TextBox txtSuggest;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown txtRealFinishMinutes;
        private System.Windows.Forms.NumericUpDown txtRealFinishHour;
        private System.Windows.Forms.NumericUpDown txtRealStartMinutes;
        private System.Windows.Forms.NumericUpDown txtRealStartHour;
        private System.Windows.Forms.NumericUpDown txtAlmostfinishMinutes;
        private System.Windows.Forms.NumericUpDown txtAlmostFinishHour;
        private System.Windows.Forms.NumericUpDown txtAlmostStartMinutes;
        private System.Windows.Forms.NumericUpDown txtAlmostStartHour;
        private System.Windows.Forms.TextBox txtDesc;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lblDesc;
        private System.Windows.Forms.Label lblRealFinish;
        private System.Windows.Forms.Label lblRealStart;
        private System.Windows.Forms.Label lblAlmostFinish;
        private System.Windows.Forms.Label lblAlmostStart;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.BindingSource campainTypeModelBindingSource;
        private Janus.Windows.GridEX.EditControls.MaskedEditBox txtAnswerCount;
        private Janus.Windows.GridEX.EditControls.MaskedEditBox txtCost;
        private Janus.Windows.GridEX.EditControls.MaskedEditBox txtBudje;
    }
}
