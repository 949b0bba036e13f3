namespace DORSANEX.CRM.Win
{
    partial class FormCustomerCrm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCustomerCrm));
            Janus.Windows.GridEX.GridEXLayout GrdAccounts_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GrdCustomerCredit_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GrdContacts_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GrdCustomerCompet_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.CityBS = new System.Windows.Forms.BindingSource(this.components);
            this.ProvinceBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.grpMaster = new System.Windows.Forms.GroupBox();
            this.btnNewCode = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.CmbDetailGroup = new System.Windows.Forms.ComboBox();
            this.DetailGroupBS = new System.Windows.Forms.BindingSource(this.components);
            this.label46 = new System.Windows.Forms.Label();
            this.ChkStatus = new System.Windows.Forms.CheckBox();
            this.rdHoghooghi = new System.Windows.Forms.RadioButton();
            this.rdHaghighi = new System.Windows.Forms.RadioButton();
            this.label19 = new System.Windows.Forms.Label();
            this.txtCustDesc = new System.Windows.Forms.TextBox();
            this.txtCustomerName = new System.Windows.Forms.TextBox();
            this.txtSemat = new System.Windows.Forms.TextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.txtCompanyName = new System.Windows.Forms.TextBox();
            this.txtEshterakNo = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtCustName = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.labelCustomerName = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPreName = new System.Windows.Forms.TextBox();
            this.txtCustNo = new System.Windows.Forms.TextBox();
            this.CmbCustomerGroup = new System.Windows.Forms.ComboBox();
            this.CustomerGroupBS = new System.Windows.Forms.BindingSource(this.components);
            this.lblCustGroup = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtCardNo = new System.Windows.Forms.TextBox();
            this.tabPageTafzil6 = new System.Windows.Forms.TabPage();
            this.txtRegistNo = new System.Windows.Forms.TextBox();
            this.txtPostCode = new System.Windows.Forms.TextBox();
            this.txtEconomNo = new System.Windows.Forms.TextBox();
            this.txtNationalID = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.CmbTaxType = new System.Windows.Forms.ComboBox();
            this.label30 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.tabPageTafzil5 = new System.Windows.Forms.TabPage();
            this.pnlAddHesabNo = new System.Windows.Forms.Panel();
            this.GrdAccounts = new Janus.Windows.GridEX.GridEX();
            this.AccountsBS = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.btnAddHesabNo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.btnEditHesabNo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeleteHesabNo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.label29 = new System.Windows.Forms.Label();
            this.tabPageTafzil = new System.Windows.Forms.TabPage();
            this.GrdCustomerCredit = new Janus.Windows.GridEX.GridEX();
            this.CustomerCreditBS = new System.Windows.Forms.BindingSource(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtCustDebit = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtCreditChkd = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.txtCustCredit = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label22 = new System.Windows.Forms.Label();
            this.tabPageMoein = new System.Windows.Forms.TabPage();
            this.txtUserCount = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.txtBirthDate = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.txtRoute = new System.Windows.Forms.TextBox();
            this.txtEshterakType = new System.Windows.Forms.TextBox();
            this.txtCampain = new System.Windows.Forms.TextBox();
            this.txtMantaghe = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtVisitPriod = new System.Windows.Forms.NumericUpDown();
            this.label28 = new System.Windows.Forms.Label();
            this.btnRoute = new System.Windows.Forms.Button();
            this.btnEshterakType = new System.Windows.Forms.Button();
            this.txtKnowMode = new System.Windows.Forms.TextBox();
            this.btnSelectCampain = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.btnRouteDel = new System.Windows.Forms.Button();
            this.btnEshterakTypeDel = new System.Windows.Forms.Button();
            this.btnRemoveCampain = new System.Windows.Forms.Button();
            this.btnMantagheDel = new System.Windows.Forms.Button();
            this.btnRemoveUserName = new System.Windows.Forms.Button();
            this.btnMantaghe = new System.Windows.Forms.Button();
            this.btnSelectUserName = new System.Windows.Forms.Button();
            this.label26 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btnRemoveKnowMode = new System.Windows.Forms.Button();
            this.btnSelectKnowMode = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.tabPageKol = new System.Windows.Forms.TabPage();
            this.txtAddress4 = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.txtAddress3 = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.txtAddress2 = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.txtAddress1 = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.txtMobile4 = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.txtMobile3 = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.txtMobile2 = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.txtphone3 = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.txtphone2 = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.txtWebSite = new System.Windows.Forms.TextBox();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.txtfaxno = new System.Windows.Forms.TextBox();
            this.txtMobile = new System.Windows.Forms.TextBox();
            this.labelAdress = new System.Windows.Forms.Label();
            this.txtphone = new System.Windows.Forms.TextBox();
            this.btnRefreshProvince = new System.Windows.Forms.Button();
            this.btnRefreshCity = new System.Windows.Forms.Button();
            this.cmbCity = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.cmbProvince = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.gMapControl1 = new GMap.NET.WindowsForms.GMapControl();
            this.tabControlRiz = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.GrdContacts = new Janus.Windows.GridEX.GridEX();
            this.ContactsBS = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAddContact = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnEditContact = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDeleteContact = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExcelContact = new System.Windows.Forms.ToolStripButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.GrdCustomerCompet = new Janus.Windows.GridEX.GridEX();
            this.CustomerCompetBS = new System.Windows.Forms.BindingSource(this.components);
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.btnAddSharik = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.btnEditSharik = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDelSharik = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExcelSharik = new System.Windows.Forms.ToolStripButton();
            this.TbCrmActivity = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.CityBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProvinceBS)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.grpMaster.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DetailGroupBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CustomerGroupBS)).BeginInit();
            this.tabPageTafzil6.SuspendLayout();
            this.tabPageTafzil5.SuspendLayout();
            this.pnlAddHesabNo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdAccounts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AccountsBS)).BeginInit();
            this.toolStrip4.SuspendLayout();
            this.tabPageTafzil.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdCustomerCredit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CustomerCreditBS)).BeginInit();
            this.panel1.SuspendLayout();
            this.tabPageMoein.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVisitPriod)).BeginInit();
            this.tabPageKol.SuspendLayout();
            this.tabControlRiz.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdContacts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactsBS)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdCustomerCompet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CustomerCompetBS)).BeginInit();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // CityBS
            // 
            this.CityBS.DataSource = typeof(JalnovoAccModel.CitiesModel);
            // 
            // ProvinceBS
            // 
            this.ProvinceBS.DataSource = typeof(JalnovoAccModel.ProvinceModel);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.btnOk);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox2.Location = new System.Drawing.Point(5, 488);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1031, 65);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(844, 22);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 31);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "خروج";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.Location = new System.Drawing.Point(933, 22);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(83, 31);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "ذخيره";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Visible = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // grpMaster
            // 
            this.grpMaster.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpMaster.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(236)))), ((int)(((byte)(250)))));
            this.grpMaster.Controls.Add(this.btnNewCode);
            this.grpMaster.Controls.Add(this.btnRefresh);
            this.grpMaster.Controls.Add(this.label11);
            this.grpMaster.Controls.Add(this.CmbDetailGroup);
            this.grpMaster.Controls.Add(this.label46);
            this.grpMaster.Controls.Add(this.ChkStatus);
            this.grpMaster.Controls.Add(this.rdHoghooghi);
            this.grpMaster.Controls.Add(this.rdHaghighi);
            this.grpMaster.Controls.Add(this.label19);
            this.grpMaster.Controls.Add(this.txtCustDesc);
            this.grpMaster.Controls.Add(this.txtCustomerName);
            this.grpMaster.Controls.Add(this.txtSemat);
            this.grpMaster.Controls.Add(this.label23);
            this.grpMaster.Controls.Add(this.txtCompanyName);
            this.grpMaster.Controls.Add(this.txtEshterakNo);
            this.grpMaster.Controls.Add(this.label10);
            this.grpMaster.Controls.Add(this.txtCustName);
            this.grpMaster.Controls.Add(this.label31);
            this.grpMaster.Controls.Add(this.labelCustomerName);
            this.grpMaster.Controls.Add(this.label4);
            this.grpMaster.Controls.Add(this.txtPreName);
            this.grpMaster.Controls.Add(this.txtCustNo);
            this.grpMaster.Controls.Add(this.CmbCustomerGroup);
            this.grpMaster.Controls.Add(this.lblCustGroup);
            this.grpMaster.Location = new System.Drawing.Point(8, 10);
            this.grpMaster.Name = "grpMaster";
            this.grpMaster.Size = new System.Drawing.Size(1024, 183);
            this.grpMaster.TabIndex = 0;
            this.grpMaster.TabStop = false;
            this.grpMaster.Text = "اطلاعات مشتری";
            // 
            // btnNewCode
            // 
            this.btnNewCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNewCode.Image = global::DORSANEX.CRM.Win.Properties.Resources.lp;
            this.btnNewCode.Location = new System.Drawing.Point(633, 49);
            this.btnNewCode.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnNewCode.Name = "btnNewCode";
            this.btnNewCode.Size = new System.Drawing.Size(31, 25);
            this.btnNewCode.TabIndex = 84;
            this.btnNewCode.TabStop = false;
            this.btnNewCode.UseVisualStyleBackColor = true;
            this.btnNewCode.Visible = false;
            this.btnNewCode.Click += new System.EventHandler(this.btnNewCode_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Location = new System.Drawing.Point(501, 20);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(87, 25);
            this.btnRefresh.TabIndex = 83;
            this.btnRefresh.TabStop = false;
            this.btnRefresh.Text = "بازیابی مجدد";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Visible = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Location = new System.Drawing.Point(380, 81);
            this.label11.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(90, 16);
            this.label11.TabIndex = 82;
            this.label11.Text = "نام در گزارشات";
            // 
            // CmbDetailGroup
            // 
            this.CmbDetailGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CmbDetailGroup.DataSource = this.DetailGroupBS;
            this.CmbDetailGroup.DisplayMember = "DetailName";
            this.CmbDetailGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbDetailGroup.FormattingEnabled = true;
            this.CmbDetailGroup.Location = new System.Drawing.Point(590, 21);
            this.CmbDetailGroup.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.CmbDetailGroup.Name = "CmbDetailGroup";
            this.CmbDetailGroup.Size = new System.Drawing.Size(262, 24);
            this.CmbDetailGroup.TabIndex = 0;
            this.CmbDetailGroup.ValueMember = "GDetailID";
            // 
            // DetailGroupBS
            // 
            this.DetailGroupBS.DataSource = typeof(JalnovoAccModel.DetailGroupModel);
            // 
            // label46
            // 
            this.label46.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label46.AutoSize = true;
            this.label46.ForeColor = System.Drawing.Color.Black;
            this.label46.Location = new System.Drawing.Point(937, 25);
            this.label46.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(78, 16);
            this.label46.TabIndex = 81;
            this.label46.Text = "گروه تفضیلی";
            // 
            // ChkStatus
            // 
            this.ChkStatus.AutoSize = true;
            this.ChkStatus.Checked = true;
            this.ChkStatus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkStatus.Enabled = false;
            this.ChkStatus.Location = new System.Drawing.Point(538, 51);
            this.ChkStatus.Margin = new System.Windows.Forms.Padding(1);
            this.ChkStatus.Name = "ChkStatus";
            this.ChkStatus.Size = new System.Drawing.Size(50, 20);
            this.ChkStatus.TabIndex = 3;
            this.ChkStatus.Text = "فعال";
            this.ChkStatus.UseVisualStyleBackColor = true;
            // 
            // rdHoghooghi
            // 
            this.rdHoghooghi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rdHoghooghi.AutoSize = true;
            this.rdHoghooghi.Checked = true;
            this.rdHoghooghi.Enabled = false;
            this.rdHoghooghi.Location = new System.Drawing.Point(666, 79);
            this.rdHoghooghi.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.rdHoghooghi.Name = "rdHoghooghi";
            this.rdHoghooghi.Size = new System.Drawing.Size(66, 20);
            this.rdHoghooghi.TabIndex = 6;
            this.rdHoghooghi.TabStop = true;
            this.rdHoghooghi.Text = "حقوقی";
            this.rdHoghooghi.UseVisualStyleBackColor = true;
            // 
            // rdHaghighi
            // 
            this.rdHaghighi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rdHaghighi.AutoSize = true;
            this.rdHaghighi.Enabled = false;
            this.rdHaghighi.Location = new System.Drawing.Point(785, 79);
            this.rdHaghighi.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.rdHaghighi.Name = "rdHaghighi";
            this.rdHaghighi.Size = new System.Drawing.Size(67, 20);
            this.rdHaghighi.TabIndex = 5;
            this.rdHaghighi.Text = "حقیقی";
            this.rdHaghighi.UseVisualStyleBackColor = true;
            this.rdHaghighi.CheckedChanged += new System.EventHandler(this.rdHaghighi_CheckedChanged);
            // 
            // label19
            // 
            this.label19.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label19.AutoSize = true;
            this.label19.ForeColor = System.Drawing.Color.Black;
            this.label19.Location = new System.Drawing.Point(958, 136);
            this.label19.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(57, 16);
            this.label19.TabIndex = 62;
            this.label19.Text = "توضیحات";
            // 
            // txtCustDesc
            // 
            this.txtCustDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustDesc.BackColor = System.Drawing.SystemColors.Window;
            this.txtCustDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCustDesc.Location = new System.Drawing.Point(22, 133);
            this.txtCustDesc.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtCustDesc.MaxLength = 500;
            this.txtCustDesc.Multiline = true;
            this.txtCustDesc.Name = "txtCustDesc";
            this.txtCustDesc.ReadOnly = true;
            this.txtCustDesc.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtCustDesc.Size = new System.Drawing.Size(830, 43);
            this.txtCustDesc.TabIndex = 12;
            // 
            // txtCustomerName
            // 
            this.txtCustomerName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustomerName.BackColor = System.Drawing.SystemColors.Window;
            this.txtCustomerName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCustomerName.Location = new System.Drawing.Point(22, 77);
            this.txtCustomerName.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtCustomerName.MaxLength = 200;
            this.txtCustomerName.Name = "txtCustomerName";
            this.txtCustomerName.ReadOnly = true;
            this.txtCustomerName.Size = new System.Drawing.Size(357, 23);
            this.txtCustomerName.TabIndex = 7;
            this.txtCustomerName.TabStop = false;
            // 
            // txtSemat
            // 
            this.txtSemat.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSemat.BackColor = System.Drawing.SystemColors.Window;
            this.txtSemat.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSemat.Location = new System.Drawing.Point(22, 106);
            this.txtSemat.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtSemat.MaxLength = 50;
            this.txtSemat.Name = "txtSemat";
            this.txtSemat.ReadOnly = true;
            this.txtSemat.Size = new System.Drawing.Size(357, 23);
            this.txtSemat.TabIndex = 11;
            // 
            // label23
            // 
            this.label23.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label23.AutoSize = true;
            this.label23.ForeColor = System.Drawing.Color.Black;
            this.label23.Location = new System.Drawing.Point(429, 109);
            this.label23.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(41, 16);
            this.label23.TabIndex = 72;
            this.label23.Text = "سمت";
            // 
            // txtCompanyName
            // 
            this.txtCompanyName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCompanyName.BackColor = System.Drawing.SystemColors.Window;
            this.txtCompanyName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCompanyName.Location = new System.Drawing.Point(666, 106);
            this.txtCompanyName.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtCompanyName.MaxLength = 50;
            this.txtCompanyName.Name = "txtCompanyName";
            this.txtCompanyName.ReadOnly = true;
            this.txtCompanyName.Size = new System.Drawing.Size(106, 23);
            this.txtCompanyName.TabIndex = 9;
            this.toolTip1.SetToolTip(this.txtCompanyName, "نام");
            this.txtCompanyName.Leave += new System.EventHandler(this.txtPreName_Leave);
            // 
            // txtEshterakNo
            // 
            this.txtEshterakNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEshterakNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtEshterakNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEshterakNo.Location = new System.Drawing.Point(213, 50);
            this.txtEshterakNo.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtEshterakNo.MaxLength = 20;
            this.txtEshterakNo.Name = "txtEshterakNo";
            this.txtEshterakNo.ReadOnly = true;
            this.txtEshterakNo.Size = new System.Drawing.Size(166, 23);
            this.txtEshterakNo.TabIndex = 4;
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(381, 53);
            this.label10.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(89, 16);
            this.label10.TabIndex = 68;
            this.label10.Text = "شماره اشتراک";
            // 
            // txtCustName
            // 
            this.txtCustName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustName.BackColor = System.Drawing.SystemColors.Window;
            this.txtCustName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCustName.Location = new System.Drawing.Point(479, 106);
            this.txtCustName.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtCustName.MaxLength = 100;
            this.txtCustName.Name = "txtCustName";
            this.txtCustName.ReadOnly = true;
            this.txtCustName.Size = new System.Drawing.Size(185, 23);
            this.txtCustName.TabIndex = 10;
            this.toolTip1.SetToolTip(this.txtCustName, "نام خانوادگی / شرکت");
            this.txtCustName.Leave += new System.EventHandler(this.txtPreName_Leave);
            // 
            // label31
            // 
            this.label31.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label31.AutoSize = true;
            this.label31.ForeColor = System.Drawing.Color.Black;
            this.label31.Location = new System.Drawing.Point(948, 81);
            this.label31.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(67, 16);
            this.label31.TabIndex = 49;
            this.label31.Text = "نوع شخص";
            // 
            // labelCustomerName
            // 
            this.labelCustomerName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelCustomerName.AutoSize = true;
            this.labelCustomerName.ForeColor = System.Drawing.Color.Black;
            this.labelCustomerName.Location = new System.Drawing.Point(863, 109);
            this.labelCustomerName.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.labelCustomerName.Name = "labelCustomerName";
            this.labelCustomerName.Size = new System.Drawing.Size(152, 16);
            this.labelCustomerName.TabIndex = 50;
            this.labelCustomerName.Text = "نام خانوادگی/نام شرکت *";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(936, 53);
            this.label4.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(79, 16);
            this.label4.TabIndex = 48;
            this.label4.Text = "كد مشتري *";
            // 
            // txtPreName
            // 
            this.txtPreName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPreName.BackColor = System.Drawing.SystemColors.Window;
            this.txtPreName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPreName.Location = new System.Drawing.Point(774, 106);
            this.txtPreName.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtPreName.MaxLength = 20;
            this.txtPreName.Name = "txtPreName";
            this.txtPreName.ReadOnly = true;
            this.txtPreName.Size = new System.Drawing.Size(78, 23);
            this.txtPreName.TabIndex = 8;
            this.txtPreName.Tag = "0";
            this.toolTip1.SetToolTip(this.txtPreName, "آقا\r\nخانم\r\nشرکت\r\nموسسه");
            this.txtPreName.Leave += new System.EventHandler(this.txtPreName_Leave);
            // 
            // txtCustNo
            // 
            this.txtCustNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtCustNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCustNo.Location = new System.Drawing.Point(667, 50);
            this.txtCustNo.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtCustNo.MaxLength = 20;
            this.txtCustNo.Name = "txtCustNo";
            this.txtCustNo.ReadOnly = true;
            this.txtCustNo.Size = new System.Drawing.Size(185, 23);
            this.txtCustNo.TabIndex = 2;
            this.txtCustNo.Tag = "0";
            // 
            // CmbCustomerGroup
            // 
            this.CmbCustomerGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CmbCustomerGroup.DataSource = this.CustomerGroupBS;
            this.CmbCustomerGroup.DisplayMember = "GroupName";
            this.CmbCustomerGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbCustomerGroup.FormattingEnabled = true;
            this.CmbCustomerGroup.Location = new System.Drawing.Point(57, 21);
            this.CmbCustomerGroup.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.CmbCustomerGroup.Name = "CmbCustomerGroup";
            this.CmbCustomerGroup.Size = new System.Drawing.Size(322, 24);
            this.CmbCustomerGroup.TabIndex = 1;
            this.CmbCustomerGroup.ValueMember = "GCustomerGroupID";
            // 
            // CustomerGroupBS
            // 
            this.CustomerGroupBS.DataSource = typeof(BuyAndSale.Entity.CustomerGroupModel);
            // 
            // lblCustGroup
            // 
            this.lblCustGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCustGroup.AutoSize = true;
            this.lblCustGroup.ForeColor = System.Drawing.Color.Black;
            this.lblCustGroup.Location = new System.Drawing.Point(394, 25);
            this.lblCustGroup.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.lblCustGroup.Name = "lblCustGroup";
            this.lblCustGroup.Size = new System.Drawing.Size(76, 16);
            this.lblCustGroup.TabIndex = 79;
            this.lblCustGroup.Text = "گروه مشتری";
            // 
            // txtCardNo
            // 
            this.txtCardNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCardNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCardNo.Location = new System.Drawing.Point(597, 48);
            this.txtCardNo.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtCardNo.MaxLength = 50;
            this.txtCardNo.Name = "txtCardNo";
            this.txtCardNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtCardNo.Size = new System.Drawing.Size(275, 23);
            this.txtCardNo.TabIndex = 129;
            this.txtCardNo.TabStop = false;
            this.toolTip1.SetToolTip(this.txtCardNo, "شماره کارت باشگاه مشتریان");
            // 
            // tabPageTafzil6
            // 
            this.tabPageTafzil6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(236)))), ((int)(((byte)(250)))));
            this.tabPageTafzil6.Controls.Add(this.txtRegistNo);
            this.tabPageTafzil6.Controls.Add(this.txtPostCode);
            this.tabPageTafzil6.Controls.Add(this.txtEconomNo);
            this.tabPageTafzil6.Controls.Add(this.txtNationalID);
            this.tabPageTafzil6.Controls.Add(this.label13);
            this.tabPageTafzil6.Controls.Add(this.CmbTaxType);
            this.tabPageTafzil6.Controls.Add(this.label30);
            this.tabPageTafzil6.Controls.Add(this.label14);
            this.tabPageTafzil6.Controls.Add(this.label12);
            this.tabPageTafzil6.Controls.Add(this.label21);
            this.tabPageTafzil6.Location = new System.Drawing.Point(4, 25);
            this.tabPageTafzil6.Name = "tabPageTafzil6";
            this.tabPageTafzil6.Size = new System.Drawing.Size(1009, 269);
            this.tabPageTafzil6.TabIndex = 5;
            this.tabPageTafzil6.Text = "مشخصات مالیاتی";
            // 
            // txtRegistNo
            // 
            this.txtRegistNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRegistNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtRegistNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRegistNo.Location = new System.Drawing.Point(719, 100);
            this.txtRegistNo.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtRegistNo.MaxLength = 20;
            this.txtRegistNo.Name = "txtRegistNo";
            this.txtRegistNo.ReadOnly = true;
            this.txtRegistNo.Size = new System.Drawing.Size(110, 23);
            this.txtRegistNo.TabIndex = 4;
            // 
            // txtPostCode
            // 
            this.txtPostCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPostCode.BackColor = System.Drawing.SystemColors.Window;
            this.txtPostCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPostCode.Location = new System.Drawing.Point(472, 47);
            this.txtPostCode.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtPostCode.MaxLength = 20;
            this.txtPostCode.Name = "txtPostCode";
            this.txtPostCode.ReadOnly = true;
            this.txtPostCode.Size = new System.Drawing.Size(110, 23);
            this.txtPostCode.TabIndex = 2;
            // 
            // txtEconomNo
            // 
            this.txtEconomNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEconomNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtEconomNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEconomNo.Location = new System.Drawing.Point(663, 47);
            this.txtEconomNo.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtEconomNo.MaxLength = 20;
            this.txtEconomNo.Name = "txtEconomNo";
            this.txtEconomNo.ReadOnly = true;
            this.txtEconomNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.txtEconomNo.Size = new System.Drawing.Size(166, 23);
            this.txtEconomNo.TabIndex = 1;
            // 
            // txtNationalID
            // 
            this.txtNationalID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNationalID.BackColor = System.Drawing.SystemColors.Window;
            this.txtNationalID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNationalID.Location = new System.Drawing.Point(663, 20);
            this.txtNationalID.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtNationalID.MaxLength = 50;
            this.txtNationalID.Name = "txtNationalID";
            this.txtNationalID.ReadOnly = true;
            this.txtNationalID.Size = new System.Drawing.Size(166, 23);
            this.txtNationalID.TabIndex = 0;
            this.txtNationalID.Tag = "0";
            // 
            // label13
            // 
            this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label13.AutoSize = true;
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Location = new System.Drawing.Point(917, 103);
            this.label13.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(69, 16);
            this.label13.TabIndex = 86;
            this.label13.Text = "شماره ثبت";
            // 
            // CmbTaxType
            // 
            this.CmbTaxType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CmbTaxType.DisplayMember = "ProvinceName";
            this.CmbTaxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbTaxType.Enabled = false;
            this.CmbTaxType.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.CmbTaxType.FormattingEnabled = true;
            this.CmbTaxType.Items.AddRange(new object[] {
            "",
            "مودی مشمول ثبت نام در نظام مالیاتی",
            "مشمولین حقیقی ماده 81 ق.م.م",
            "اشخاصی که مشمول ثبت نام در نظام مالیاتی نیستند",
            "مصرف کننده نهایی"});
            this.CmbTaxType.Location = new System.Drawing.Point(472, 74);
            this.CmbTaxType.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.CmbTaxType.Name = "CmbTaxType";
            this.CmbTaxType.Size = new System.Drawing.Size(357, 22);
            this.CmbTaxType.TabIndex = 3;
            this.CmbTaxType.ValueMember = "GProvinceID";
            // 
            // label30
            // 
            this.label30.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label30.AutoSize = true;
            this.label30.ForeColor = System.Drawing.Color.Black;
            this.label30.Location = new System.Drawing.Point(864, 77);
            this.label30.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(122, 16);
            this.label30.TabIndex = 84;
            this.label30.Text = "نوع خریدار / فروشنده";
            // 
            // label14
            // 
            this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label14.AutoSize = true;
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Location = new System.Drawing.Point(596, 50);
            this.label14.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(61, 16);
            this.label14.TabIndex = 82;
            this.label14.Text = "کد پستی";
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(917, 50);
            this.label12.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(69, 16);
            this.label12.TabIndex = 81;
            this.label12.Text = "کد اقتصادی";
            // 
            // label21
            // 
            this.label21.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label21.AutoSize = true;
            this.label21.ForeColor = System.Drawing.Color.Black;
            this.label21.Location = new System.Drawing.Point(907, 23);
            this.label21.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(79, 16);
            this.label21.TabIndex = 53;
            this.label21.Text = "شناسه ملی";
            // 
            // tabPageTafzil5
            // 
            this.tabPageTafzil5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(236)))), ((int)(((byte)(250)))));
            this.tabPageTafzil5.Controls.Add(this.pnlAddHesabNo);
            this.tabPageTafzil5.Controls.Add(this.toolStrip4);
            this.tabPageTafzil5.Controls.Add(this.txtCardNo);
            this.tabPageTafzil5.Controls.Add(this.label29);
            this.tabPageTafzil5.Location = new System.Drawing.Point(4, 25);
            this.tabPageTafzil5.Name = "tabPageTafzil5";
            this.tabPageTafzil5.Size = new System.Drawing.Size(1009, 269);
            this.tabPageTafzil5.TabIndex = 4;
            this.tabPageTafzil5.Text = "حساب های بانکی";
            // 
            // pnlAddHesabNo
            // 
            this.pnlAddHesabNo.Controls.Add(this.GrdAccounts);
            this.pnlAddHesabNo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAddHesabNo.Location = new System.Drawing.Point(0, 0);
            this.pnlAddHesabNo.Name = "pnlAddHesabNo";
            this.pnlAddHesabNo.Size = new System.Drawing.Size(1009, 269);
            this.pnlAddHesabNo.TabIndex = 132;
            // 
            // GrdAccounts
            // 
            this.GrdAccounts.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdAccounts.DataSource = this.AccountsBS;
            this.GrdAccounts.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdAccounts_DesignTimeLayout.LayoutString = resources.GetString("GrdAccounts_DesignTimeLayout.LayoutString");
            this.GrdAccounts.DesignTimeLayout = GrdAccounts_DesignTimeLayout;
            this.GrdAccounts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdAccounts.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextRow;
            this.GrdAccounts.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GrdAccounts.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdAccounts.GroupByBoxVisible = false;
            this.GrdAccounts.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdAccounts.Location = new System.Drawing.Point(0, 0);
            this.GrdAccounts.Name = "GrdAccounts";
            this.GrdAccounts.RecordNavigator = true;
            this.GrdAccounts.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdAccounts.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdAccounts.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdAccounts.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdAccounts.Size = new System.Drawing.Size(1009, 269);
            this.GrdAccounts.TabIndex = 1;
            this.GrdAccounts.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdAccounts.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdAccounts.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdAccounts.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.GrdAccounts.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.GrdAccounts.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            // 
            // AccountsBS
            // 
            this.AccountsBS.DataSource = typeof(JalnovoAccModel.AccountsModel);
            // 
            // toolStrip4
            // 
            this.toolStrip4.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddHesabNo,
            this.toolStripSeparator22,
            this.btnEditHesabNo,
            this.toolStripSeparator23,
            this.btnDeleteHesabNo,
            this.toolStripSeparator5,
            this.toolStripButton2});
            this.toolStrip4.Location = new System.Drawing.Point(0, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(1009, 39);
            this.toolStrip4.TabIndex = 131;
            this.toolStrip4.Text = "toolStrip4";
            this.toolStrip4.Visible = false;
            // 
            // btnAddHesabNo
            // 
            this.btnAddHesabNo.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnAddHesabNo.Image = global::DORSANEX.CRM.Win.Properties.Resources.add;
            this.btnAddHesabNo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnAddHesabNo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddHesabNo.Name = "btnAddHesabNo";
            this.btnAddHesabNo.Size = new System.Drawing.Size(71, 36);
            this.btnAddHesabNo.Text = "جديد";
            this.btnAddHesabNo.Click += new System.EventHandler(this.btnAddHesabNo_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            this.toolStripSeparator22.Size = new System.Drawing.Size(6, 39);
            // 
            // btnEditHesabNo
            // 
            this.btnEditHesabNo.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnEditHesabNo.Image = global::DORSANEX.CRM.Win.Properties.Resources.edit;
            this.btnEditHesabNo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnEditHesabNo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditHesabNo.Name = "btnEditHesabNo";
            this.btnEditHesabNo.Size = new System.Drawing.Size(74, 36);
            this.btnEditHesabNo.Text = "اصلاح";
            this.btnEditHesabNo.Click += new System.EventHandler(this.btnEditHesabNo_Click);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            this.toolStripSeparator23.Size = new System.Drawing.Size(6, 39);
            // 
            // btnDeleteHesabNo
            // 
            this.btnDeleteHesabNo.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnDeleteHesabNo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnDeleteHesabNo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteHesabNo.Name = "btnDeleteHesabNo";
            this.btnDeleteHesabNo.Size = new System.Drawing.Size(39, 36);
            this.btnDeleteHesabNo.Text = "حذف";
            this.btnDeleteHesabNo.Click += new System.EventHandler(this.btnDeleteHesabNo_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(44, 36);
            this.toolStripButton2.Text = "اکسل";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // label29
            // 
            this.label29.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label29.AutoSize = true;
            this.label29.ForeColor = System.Drawing.Color.Black;
            this.label29.Location = new System.Drawing.Point(874, 51);
            this.label29.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(111, 16);
            this.label29.TabIndex = 130;
            this.label29.Text = "شماره کارت (ب م)";
            // 
            // tabPageTafzil
            // 
            this.tabPageTafzil.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(236)))), ((int)(((byte)(250)))));
            this.tabPageTafzil.Controls.Add(this.GrdCustomerCredit);
            this.tabPageTafzil.Controls.Add(this.panel1);
            this.tabPageTafzil.Location = new System.Drawing.Point(4, 25);
            this.tabPageTafzil.Name = "tabPageTafzil";
            this.tabPageTafzil.Size = new System.Drawing.Size(1009, 269);
            this.tabPageTafzil.TabIndex = 3;
            this.tabPageTafzil.Text = "اعتبار";
            // 
            // GrdCustomerCredit
            // 
            this.GrdCustomerCredit.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdCustomerCredit.DataSource = this.CustomerCreditBS;
            this.GrdCustomerCredit.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdCustomerCredit_DesignTimeLayout.LayoutString = resources.GetString("GrdCustomerCredit_DesignTimeLayout.LayoutString");
            this.GrdCustomerCredit.DesignTimeLayout = GrdCustomerCredit_DesignTimeLayout;
            this.GrdCustomerCredit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdCustomerCredit.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.GrdCustomerCredit.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GrdCustomerCredit.FilterRowButtonStyle = Janus.Windows.GridEX.FilterRowButtonStyle.ConditionOperatorDropDown;
            this.GrdCustomerCredit.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
            this.GrdCustomerCredit.Font = new System.Drawing.Font("Tahoma", 9F);
            this.GrdCustomerCredit.GroupByBoxVisible = false;
            this.GrdCustomerCredit.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdCustomerCredit.Location = new System.Drawing.Point(0, 59);
            this.GrdCustomerCredit.Name = "GrdCustomerCredit";
            this.GrdCustomerCredit.RecordNavigator = true;
            this.GrdCustomerCredit.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdCustomerCredit.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdCustomerCredit.Size = new System.Drawing.Size(1009, 210);
            this.GrdCustomerCredit.TabIndex = 1;
            this.GrdCustomerCredit.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdCustomerCredit.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            // 
            // CustomerCreditBS
            // 
            this.CustomerCreditBS.DataSource = typeof(JalnovoAccModel.CustomertCreditModel);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtCustDebit);
            this.panel1.Controls.Add(this.label32);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtCreditChkd);
            this.panel1.Controls.Add(this.txtCustCredit);
            this.panel1.Controls.Add(this.label22);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1009, 59);
            this.panel1.TabIndex = 0;
            // 
            // txtCustDebit
            // 
            this.txtCustDebit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustDebit.FormatString = "N0";
            this.txtCustDebit.Location = new System.Drawing.Point(97, 19);
            this.txtCustDebit.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtCustDebit.Name = "txtCustDebit";
            this.txtCustDebit.ReadOnly = true;
            this.txtCustDebit.Size = new System.Drawing.Size(121, 23);
            this.txtCustDebit.TabIndex = 2;
            this.txtCustDebit.Text = "0";
            this.txtCustDebit.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtCustDebit.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label32
            // 
            this.label32.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label32.AutoSize = true;
            this.label32.ForeColor = System.Drawing.Color.Black;
            this.label32.Location = new System.Drawing.Point(220, 22);
            this.label32.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(137, 16);
            this.label32.TabIndex = 5;
            this.label32.Text = "کمترین میزان مجاز خرید";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(880, 22);
            this.label3.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(105, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "ميزان اعتبار نسیه";
            // 
            // txtCreditChkd
            // 
            this.txtCreditChkd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCreditChkd.FormatString = "N0";
            this.txtCreditChkd.Location = new System.Drawing.Point(384, 19);
            this.txtCreditChkd.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtCreditChkd.Name = "txtCreditChkd";
            this.txtCreditChkd.ReadOnly = true;
            this.txtCreditChkd.Size = new System.Drawing.Size(166, 23);
            this.txtCreditChkd.TabIndex = 1;
            this.txtCreditChkd.Text = "0";
            this.txtCreditChkd.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtCreditChkd.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // txtCustCredit
            // 
            this.txtCustCredit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustCredit.FormatString = "N0";
            this.txtCustCredit.Location = new System.Drawing.Point(757, 19);
            this.txtCustCredit.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtCustCredit.Name = "txtCustCredit";
            this.txtCustCredit.ReadOnly = true;
            this.txtCustCredit.Size = new System.Drawing.Size(121, 23);
            this.txtCustCredit.TabIndex = 0;
            this.txtCustCredit.Text = "0";
            this.txtCustCredit.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtCustCredit.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label22
            // 
            this.label22.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label22.AutoSize = true;
            this.label22.ForeColor = System.Drawing.Color.Black;
            this.label22.Location = new System.Drawing.Point(552, 22);
            this.label22.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(190, 16);
            this.label22.TabIndex = 4;
            this.label22.Text = "اعتبارچکهای دریافتی وصول نشده";
            // 
            // tabPageMoein
            // 
            this.tabPageMoein.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(236)))), ((int)(((byte)(250)))));
            this.tabPageMoein.Controls.Add(this.txtUserCount);
            this.tabPageMoein.Controls.Add(this.label5);
            this.tabPageMoein.Controls.Add(this.txtBirthDate);
            this.tabPageMoein.Controls.Add(this.label27);
            this.tabPageMoein.Controls.Add(this.txtRoute);
            this.tabPageMoein.Controls.Add(this.txtEshterakType);
            this.tabPageMoein.Controls.Add(this.txtCampain);
            this.tabPageMoein.Controls.Add(this.txtMantaghe);
            this.tabPageMoein.Controls.Add(this.txtUserName);
            this.tabPageMoein.Controls.Add(this.txtVisitPriod);
            this.tabPageMoein.Controls.Add(this.label28);
            this.tabPageMoein.Controls.Add(this.btnRoute);
            this.tabPageMoein.Controls.Add(this.btnEshterakType);
            this.tabPageMoein.Controls.Add(this.txtKnowMode);
            this.tabPageMoein.Controls.Add(this.btnSelectCampain);
            this.tabPageMoein.Controls.Add(this.label6);
            this.tabPageMoein.Controls.Add(this.label25);
            this.tabPageMoein.Controls.Add(this.label24);
            this.tabPageMoein.Controls.Add(this.btnRouteDel);
            this.tabPageMoein.Controls.Add(this.btnEshterakTypeDel);
            this.tabPageMoein.Controls.Add(this.btnRemoveCampain);
            this.tabPageMoein.Controls.Add(this.btnMantagheDel);
            this.tabPageMoein.Controls.Add(this.btnRemoveUserName);
            this.tabPageMoein.Controls.Add(this.btnMantaghe);
            this.tabPageMoein.Controls.Add(this.btnSelectUserName);
            this.tabPageMoein.Controls.Add(this.label26);
            this.tabPageMoein.Controls.Add(this.label9);
            this.tabPageMoein.Controls.Add(this.btnRemoveKnowMode);
            this.tabPageMoein.Controls.Add(this.btnSelectKnowMode);
            this.tabPageMoein.Controls.Add(this.label7);
            this.tabPageMoein.Location = new System.Drawing.Point(4, 25);
            this.tabPageMoein.Name = "tabPageMoein";
            this.tabPageMoein.Size = new System.Drawing.Size(1009, 269);
            this.tabPageMoein.TabIndex = 1;
            this.tabPageMoein.Text = "پخش و CRM";
            // 
            // txtUserCount
            // 
            this.txtUserCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUserCount.Enabled = false;
            this.txtUserCount.Location = new System.Drawing.Point(587, 91);
            this.txtUserCount.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtUserCount.Maximum = new decimal(new int[] {
            1215752191,
            23,
            0,
            0});
            this.txtUserCount.Name = "txtUserCount";
            this.txtUserCount.Size = new System.Drawing.Size(54, 23);
            this.txtUserCount.TabIndex = 19;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(647, 94);
            this.label5.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 16);
            this.label5.TabIndex = 101;
            this.label5.Text = "تعداد کاربر";
            // 
            // txtBirthDate
            // 
            this.txtBirthDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBirthDate.BackColor = System.Drawing.SystemColors.Window;
            this.txtBirthDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBirthDate.Location = new System.Drawing.Point(782, 118);
            this.txtBirthDate.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtBirthDate.MaxLength = 20;
            this.txtBirthDate.Name = "txtBirthDate";
            this.txtBirthDate.ReadOnly = true;
            this.txtBirthDate.Size = new System.Drawing.Size(110, 23);
            this.txtBirthDate.TabIndex = 20;
            // 
            // label27
            // 
            this.label27.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label27.AutoSize = true;
            this.label27.ForeColor = System.Drawing.Color.Black;
            this.label27.Location = new System.Drawing.Point(908, 121);
            this.label27.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(59, 16);
            this.label27.TabIndex = 99;
            this.label27.Text = "تاریخ تولد";
            // 
            // txtRoute
            // 
            this.txtRoute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRoute.BackColor = System.Drawing.SystemColors.Window;
            this.txtRoute.Location = new System.Drawing.Point(71, 67);
            this.txtRoute.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtRoute.Name = "txtRoute";
            this.txtRoute.ReadOnly = true;
            this.txtRoute.Size = new System.Drawing.Size(297, 23);
            this.txtRoute.TabIndex = 15;
            // 
            // txtEshterakType
            // 
            this.txtEshterakType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEshterakType.BackColor = System.Drawing.SystemColors.Window;
            this.txtEshterakType.Location = new System.Drawing.Point(71, 40);
            this.txtEshterakType.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtEshterakType.Name = "txtEshterakType";
            this.txtEshterakType.ReadOnly = true;
            this.txtEshterakType.Size = new System.Drawing.Size(297, 23);
            this.txtEshterakType.TabIndex = 9;
            // 
            // txtCampain
            // 
            this.txtCampain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCampain.BackColor = System.Drawing.SystemColors.Window;
            this.txtCampain.Location = new System.Drawing.Point(71, 13);
            this.txtCampain.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtCampain.Name = "txtCampain";
            this.txtCampain.ReadOnly = true;
            this.txtCampain.Size = new System.Drawing.Size(297, 23);
            this.txtCampain.TabIndex = 3;
            // 
            // txtMantaghe
            // 
            this.txtMantaghe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMantaghe.BackColor = System.Drawing.SystemColors.Window;
            this.txtMantaghe.Location = new System.Drawing.Point(617, 64);
            this.txtMantaghe.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtMantaghe.Name = "txtMantaghe";
            this.txtMantaghe.ReadOnly = true;
            this.txtMantaghe.Size = new System.Drawing.Size(275, 23);
            this.txtMantaghe.TabIndex = 12;
            // 
            // txtUserName
            // 
            this.txtUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtUserName.BackColor = System.Drawing.SystemColors.Window;
            this.txtUserName.Location = new System.Drawing.Point(617, 37);
            this.txtUserName.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.ReadOnly = true;
            this.txtUserName.Size = new System.Drawing.Size(275, 23);
            this.txtUserName.TabIndex = 6;
            // 
            // txtVisitPriod
            // 
            this.txtVisitPriod.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVisitPriod.Enabled = false;
            this.txtVisitPriod.Location = new System.Drawing.Point(806, 91);
            this.txtVisitPriod.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtVisitPriod.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
            this.txtVisitPriod.Name = "txtVisitPriod";
            this.txtVisitPriod.Size = new System.Drawing.Size(86, 23);
            this.txtVisitPriod.TabIndex = 18;
            // 
            // label28
            // 
            this.label28.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label28.AutoSize = true;
            this.label28.ForeColor = System.Drawing.Color.Black;
            this.label28.Location = new System.Drawing.Point(898, 94);
            this.label28.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(93, 16);
            this.label28.TabIndex = 97;
            this.label28.Text = "دوره ویزیت (روز)";
            // 
            // btnRoute
            // 
            this.btnRoute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRoute.Location = new System.Drawing.Point(41, 67);
            this.btnRoute.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnRoute.Name = "btnRoute";
            this.btnRoute.Size = new System.Drawing.Size(28, 23);
            this.btnRoute.TabIndex = 16;
            this.btnRoute.TabStop = false;
            this.btnRoute.Text = "...";
            this.btnRoute.UseVisualStyleBackColor = true;
            this.btnRoute.Visible = false;
            this.btnRoute.Click += new System.EventHandler(this.btnRoute_Click);
            // 
            // btnEshterakType
            // 
            this.btnEshterakType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEshterakType.Location = new System.Drawing.Point(41, 40);
            this.btnEshterakType.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnEshterakType.Name = "btnEshterakType";
            this.btnEshterakType.Size = new System.Drawing.Size(28, 23);
            this.btnEshterakType.TabIndex = 10;
            this.btnEshterakType.TabStop = false;
            this.btnEshterakType.Text = "...";
            this.btnEshterakType.UseVisualStyleBackColor = true;
            this.btnEshterakType.Visible = false;
            this.btnEshterakType.Click += new System.EventHandler(this.btnEshterakType_Click);
            // 
            // txtKnowMode
            // 
            this.txtKnowMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKnowMode.BackColor = System.Drawing.SystemColors.Window;
            this.txtKnowMode.Location = new System.Drawing.Point(617, 10);
            this.txtKnowMode.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtKnowMode.Name = "txtKnowMode";
            this.txtKnowMode.ReadOnly = true;
            this.txtKnowMode.Size = new System.Drawing.Size(275, 23);
            this.txtKnowMode.TabIndex = 0;
            // 
            // btnSelectCampain
            // 
            this.btnSelectCampain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCampain.Location = new System.Drawing.Point(41, 13);
            this.btnSelectCampain.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnSelectCampain.Name = "btnSelectCampain";
            this.btnSelectCampain.Size = new System.Drawing.Size(28, 23);
            this.btnSelectCampain.TabIndex = 4;
            this.btnSelectCampain.TabStop = false;
            this.btnSelectCampain.Text = "...";
            this.btnSelectCampain.UseVisualStyleBackColor = true;
            this.btnSelectCampain.Visible = false;
            this.btnSelectCampain.Click += new System.EventHandler(this.btnSelectCampain_Click);
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(424, 16);
            this.label6.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(42, 16);
            this.label6.TabIndex = 93;
            this.label6.Text = "کمپین";
            // 
            // label25
            // 
            this.label25.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label25.AutoSize = true;
            this.label25.ForeColor = System.Drawing.Color.Black;
            this.label25.Location = new System.Drawing.Point(427, 70);
            this.label25.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(39, 16);
            this.label25.TabIndex = 95;
            this.label25.Text = "مسیر";
            // 
            // label24
            // 
            this.label24.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label24.AutoSize = true;
            this.label24.ForeColor = System.Drawing.Color.Black;
            this.label24.Location = new System.Drawing.Point(395, 43);
            this.label24.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(71, 16);
            this.label24.TabIndex = 94;
            this.label24.Text = "نوع اشتراک";
            // 
            // btnRouteDel
            // 
            this.btnRouteDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRouteDel.Image = ((System.Drawing.Image)(resources.GetObject("btnRouteDel.Image")));
            this.btnRouteDel.Location = new System.Drawing.Point(11, 67);
            this.btnRouteDel.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnRouteDel.Name = "btnRouteDel";
            this.btnRouteDel.Size = new System.Drawing.Size(28, 23);
            this.btnRouteDel.TabIndex = 17;
            this.btnRouteDel.TabStop = false;
            this.btnRouteDel.UseVisualStyleBackColor = true;
            this.btnRouteDel.Visible = false;
            this.btnRouteDel.Click += new System.EventHandler(this.btnRouteDel_Click);
            // 
            // btnEshterakTypeDel
            // 
            this.btnEshterakTypeDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEshterakTypeDel.Image = ((System.Drawing.Image)(resources.GetObject("btnEshterakTypeDel.Image")));
            this.btnEshterakTypeDel.Location = new System.Drawing.Point(11, 40);
            this.btnEshterakTypeDel.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnEshterakTypeDel.Name = "btnEshterakTypeDel";
            this.btnEshterakTypeDel.Size = new System.Drawing.Size(28, 23);
            this.btnEshterakTypeDel.TabIndex = 11;
            this.btnEshterakTypeDel.TabStop = false;
            this.btnEshterakTypeDel.UseVisualStyleBackColor = true;
            this.btnEshterakTypeDel.Visible = false;
            this.btnEshterakTypeDel.Click += new System.EventHandler(this.btnEshterakTypeDel_Click);
            // 
            // btnRemoveCampain
            // 
            this.btnRemoveCampain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveCampain.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveCampain.Image")));
            this.btnRemoveCampain.Location = new System.Drawing.Point(11, 13);
            this.btnRemoveCampain.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnRemoveCampain.Name = "btnRemoveCampain";
            this.btnRemoveCampain.Size = new System.Drawing.Size(28, 23);
            this.btnRemoveCampain.TabIndex = 5;
            this.btnRemoveCampain.TabStop = false;
            this.btnRemoveCampain.UseVisualStyleBackColor = true;
            this.btnRemoveCampain.Visible = false;
            this.btnRemoveCampain.Click += new System.EventHandler(this.btnRemoveCampain_Click);
            // 
            // btnMantagheDel
            // 
            this.btnMantagheDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMantagheDel.Image = ((System.Drawing.Image)(resources.GetObject("btnMantagheDel.Image")));
            this.btnMantagheDel.Location = new System.Drawing.Point(557, 64);
            this.btnMantagheDel.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnMantagheDel.Name = "btnMantagheDel";
            this.btnMantagheDel.Size = new System.Drawing.Size(28, 23);
            this.btnMantagheDel.TabIndex = 14;
            this.btnMantagheDel.TabStop = false;
            this.btnMantagheDel.UseVisualStyleBackColor = true;
            this.btnMantagheDel.Visible = false;
            this.btnMantagheDel.Click += new System.EventHandler(this.btnMantagheDel_Click);
            // 
            // btnRemoveUserName
            // 
            this.btnRemoveUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveUserName.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveUserName.Image")));
            this.btnRemoveUserName.Location = new System.Drawing.Point(557, 37);
            this.btnRemoveUserName.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnRemoveUserName.Name = "btnRemoveUserName";
            this.btnRemoveUserName.Size = new System.Drawing.Size(28, 23);
            this.btnRemoveUserName.TabIndex = 8;
            this.btnRemoveUserName.TabStop = false;
            this.btnRemoveUserName.UseVisualStyleBackColor = true;
            this.btnRemoveUserName.Visible = false;
            this.btnRemoveUserName.Click += new System.EventHandler(this.btnRemoveUserName_Click);
            // 
            // btnMantaghe
            // 
            this.btnMantaghe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMantaghe.Location = new System.Drawing.Point(587, 64);
            this.btnMantaghe.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnMantaghe.Name = "btnMantaghe";
            this.btnMantaghe.Size = new System.Drawing.Size(28, 23);
            this.btnMantaghe.TabIndex = 13;
            this.btnMantaghe.TabStop = false;
            this.btnMantaghe.Text = "...";
            this.btnMantaghe.UseVisualStyleBackColor = true;
            this.btnMantaghe.Visible = false;
            this.btnMantaghe.Click += new System.EventHandler(this.btnMantaghe_Click);
            // 
            // btnSelectUserName
            // 
            this.btnSelectUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectUserName.Location = new System.Drawing.Point(587, 37);
            this.btnSelectUserName.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnSelectUserName.Name = "btnSelectUserName";
            this.btnSelectUserName.Size = new System.Drawing.Size(28, 23);
            this.btnSelectUserName.TabIndex = 7;
            this.btnSelectUserName.TabStop = false;
            this.btnSelectUserName.Text = "...";
            this.btnSelectUserName.UseVisualStyleBackColor = true;
            this.btnSelectUserName.Visible = false;
            this.btnSelectUserName.Click += new System.EventHandler(this.btnSelectUserName_Click);
            // 
            // label26
            // 
            this.label26.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(948, 74);
            this.label26.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(43, 16);
            this.label26.TabIndex = 73;
            this.label26.Text = "منطقه";
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(930, 47);
            this.label9.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(61, 16);
            this.label9.TabIndex = 72;
            this.label9.Text = "کارشناس";
            // 
            // btnRemoveKnowMode
            // 
            this.btnRemoveKnowMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemoveKnowMode.Image = ((System.Drawing.Image)(resources.GetObject("btnRemoveKnowMode.Image")));
            this.btnRemoveKnowMode.Location = new System.Drawing.Point(557, 10);
            this.btnRemoveKnowMode.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnRemoveKnowMode.Name = "btnRemoveKnowMode";
            this.btnRemoveKnowMode.Size = new System.Drawing.Size(28, 23);
            this.btnRemoveKnowMode.TabIndex = 2;
            this.btnRemoveKnowMode.TabStop = false;
            this.btnRemoveKnowMode.UseVisualStyleBackColor = true;
            this.btnRemoveKnowMode.Visible = false;
            this.btnRemoveKnowMode.Click += new System.EventHandler(this.btnRemoveKnowMode_Click);
            // 
            // btnSelectKnowMode
            // 
            this.btnSelectKnowMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectKnowMode.Location = new System.Drawing.Point(587, 10);
            this.btnSelectKnowMode.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnSelectKnowMode.Name = "btnSelectKnowMode";
            this.btnSelectKnowMode.Size = new System.Drawing.Size(28, 23);
            this.btnSelectKnowMode.TabIndex = 1;
            this.btnSelectKnowMode.TabStop = false;
            this.btnSelectKnowMode.Text = "...";
            this.btnSelectKnowMode.UseVisualStyleBackColor = true;
            this.btnSelectKnowMode.Visible = false;
            this.btnSelectKnowMode.Click += new System.EventHandler(this.btnSelectKnowMode_Click);
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(912, 20);
            this.label7.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(79, 16);
            this.label7.TabIndex = 71;
            this.label7.Text = "نحوه آشنایی";
            // 
            // tabPageKol
            // 
            this.tabPageKol.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(236)))), ((int)(((byte)(250)))));
            this.tabPageKol.Controls.Add(this.txtAddress4);
            this.tabPageKol.Controls.Add(this.label40);
            this.tabPageKol.Controls.Add(this.txtAddress3);
            this.tabPageKol.Controls.Add(this.label39);
            this.tabPageKol.Controls.Add(this.txtAddress2);
            this.tabPageKol.Controls.Add(this.label38);
            this.tabPageKol.Controls.Add(this.txtAddress1);
            this.tabPageKol.Controls.Add(this.label34);
            this.tabPageKol.Controls.Add(this.txtMobile4);
            this.tabPageKol.Controls.Add(this.label37);
            this.tabPageKol.Controls.Add(this.txtMobile3);
            this.tabPageKol.Controls.Add(this.label36);
            this.tabPageKol.Controls.Add(this.txtMobile2);
            this.tabPageKol.Controls.Add(this.label35);
            this.tabPageKol.Controls.Add(this.txtphone3);
            this.tabPageKol.Controls.Add(this.label33);
            this.tabPageKol.Controls.Add(this.txtphone2);
            this.tabPageKol.Controls.Add(this.label20);
            this.tabPageKol.Controls.Add(this.txtAddress);
            this.tabPageKol.Controls.Add(this.txtWebSite);
            this.tabPageKol.Controls.Add(this.txtEmail);
            this.tabPageKol.Controls.Add(this.txtfaxno);
            this.tabPageKol.Controls.Add(this.txtMobile);
            this.tabPageKol.Controls.Add(this.labelAdress);
            this.tabPageKol.Controls.Add(this.txtphone);
            this.tabPageKol.Controls.Add(this.btnRefreshProvince);
            this.tabPageKol.Controls.Add(this.btnRefreshCity);
            this.tabPageKol.Controls.Add(this.cmbCity);
            this.tabPageKol.Controls.Add(this.label16);
            this.tabPageKol.Controls.Add(this.cmbProvince);
            this.tabPageKol.Controls.Add(this.label15);
            this.tabPageKol.Controls.Add(this.label18);
            this.tabPageKol.Controls.Add(this.label17);
            this.tabPageKol.Controls.Add(this.label8);
            this.tabPageKol.Controls.Add(this.label1);
            this.tabPageKol.Controls.Add(this.label2);
            this.tabPageKol.Controls.Add(this.gMapControl1);
            this.tabPageKol.Location = new System.Drawing.Point(4, 25);
            this.tabPageKol.Name = "tabPageKol";
            this.tabPageKol.Size = new System.Drawing.Size(1009, 269);
            this.tabPageKol.TabIndex = 0;
            this.tabPageKol.Text = "اطلاعات تماس";
            // 
            // txtAddress4
            // 
            this.txtAddress4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress4.BackColor = System.Drawing.SystemColors.Window;
            this.txtAddress4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAddress4.Location = new System.Drawing.Point(11, 237);
            this.txtAddress4.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtAddress4.MaxLength = 250;
            this.txtAddress4.Name = "txtAddress4";
            this.txtAddress4.ReadOnly = true;
            this.txtAddress4.Size = new System.Drawing.Size(915, 23);
            this.txtAddress4.TabIndex = 18;
            // 
            // label40
            // 
            this.label40.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label40.AutoSize = true;
            this.label40.ForeColor = System.Drawing.Color.Black;
            this.label40.Location = new System.Drawing.Point(928, 240);
            this.label40.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(69, 16);
            this.label40.TabIndex = 106;
            this.label40.Text = "آدرس پنجم";
            // 
            // txtAddress3
            // 
            this.txtAddress3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress3.BackColor = System.Drawing.SystemColors.Window;
            this.txtAddress3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAddress3.Location = new System.Drawing.Point(11, 210);
            this.txtAddress3.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtAddress3.MaxLength = 250;
            this.txtAddress3.Name = "txtAddress3";
            this.txtAddress3.ReadOnly = true;
            this.txtAddress3.Size = new System.Drawing.Size(915, 23);
            this.txtAddress3.TabIndex = 17;
            // 
            // label39
            // 
            this.label39.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label39.AutoSize = true;
            this.label39.ForeColor = System.Drawing.Color.Black;
            this.label39.Location = new System.Drawing.Point(928, 213);
            this.label39.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(75, 16);
            this.label39.TabIndex = 104;
            this.label39.Text = "آدرس چهارم";
            // 
            // txtAddress2
            // 
            this.txtAddress2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress2.BackColor = System.Drawing.SystemColors.Window;
            this.txtAddress2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAddress2.Location = new System.Drawing.Point(11, 183);
            this.txtAddress2.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtAddress2.MaxLength = 250;
            this.txtAddress2.Name = "txtAddress2";
            this.txtAddress2.ReadOnly = true;
            this.txtAddress2.Size = new System.Drawing.Size(915, 23);
            this.txtAddress2.TabIndex = 16;
            // 
            // label38
            // 
            this.label38.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label38.AutoSize = true;
            this.label38.ForeColor = System.Drawing.Color.Black;
            this.label38.Location = new System.Drawing.Point(928, 186);
            this.label38.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(69, 16);
            this.label38.TabIndex = 102;
            this.label38.Text = "آدرس سوم";
            // 
            // txtAddress1
            // 
            this.txtAddress1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress1.BackColor = System.Drawing.SystemColors.Window;
            this.txtAddress1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAddress1.Location = new System.Drawing.Point(11, 156);
            this.txtAddress1.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtAddress1.MaxLength = 250;
            this.txtAddress1.Name = "txtAddress1";
            this.txtAddress1.ReadOnly = true;
            this.txtAddress1.Size = new System.Drawing.Size(915, 23);
            this.txtAddress1.TabIndex = 15;
            // 
            // label34
            // 
            this.label34.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label34.AutoSize = true;
            this.label34.ForeColor = System.Drawing.Color.Black;
            this.label34.Location = new System.Drawing.Point(928, 159);
            this.label34.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(61, 16);
            this.label34.TabIndex = 100;
            this.label34.Text = "آدرس دوم";
            // 
            // txtMobile4
            // 
            this.txtMobile4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMobile4.BackColor = System.Drawing.SystemColors.Window;
            this.txtMobile4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMobile4.Location = new System.Drawing.Point(11, 41);
            this.txtMobile4.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtMobile4.MaxLength = 100;
            this.txtMobile4.Name = "txtMobile4";
            this.txtMobile4.ReadOnly = true;
            this.txtMobile4.Size = new System.Drawing.Size(121, 23);
            this.txtMobile4.TabIndex = 7;
            // 
            // label37
            // 
            this.label37.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label37.AutoSize = true;
            this.label37.ForeColor = System.Drawing.Color.Black;
            this.label37.Location = new System.Drawing.Point(134, 44);
            this.label37.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(49, 16);
            this.label37.TabIndex = 98;
            this.label37.Text = "موبايل4";
            // 
            // txtMobile3
            // 
            this.txtMobile3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMobile3.BackColor = System.Drawing.SystemColors.Window;
            this.txtMobile3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMobile3.Location = new System.Drawing.Point(299, 41);
            this.txtMobile3.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtMobile3.MaxLength = 100;
            this.txtMobile3.Name = "txtMobile3";
            this.txtMobile3.ReadOnly = true;
            this.txtMobile3.Size = new System.Drawing.Size(121, 23);
            this.txtMobile3.TabIndex = 6;
            // 
            // label36
            // 
            this.label36.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label36.AutoSize = true;
            this.label36.ForeColor = System.Drawing.Color.Black;
            this.label36.Location = new System.Drawing.Point(422, 44);
            this.label36.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(49, 16);
            this.label36.TabIndex = 96;
            this.label36.Text = "موبايل3";
            // 
            // txtMobile2
            // 
            this.txtMobile2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMobile2.BackColor = System.Drawing.SystemColors.Window;
            this.txtMobile2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMobile2.Location = new System.Drawing.Point(554, 41);
            this.txtMobile2.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtMobile2.MaxLength = 100;
            this.txtMobile2.Name = "txtMobile2";
            this.txtMobile2.ReadOnly = true;
            this.txtMobile2.Size = new System.Drawing.Size(121, 23);
            this.txtMobile2.TabIndex = 5;
            // 
            // label35
            // 
            this.label35.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label35.AutoSize = true;
            this.label35.ForeColor = System.Drawing.Color.Black;
            this.label35.Location = new System.Drawing.Point(677, 44);
            this.label35.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(49, 16);
            this.label35.TabIndex = 94;
            this.label35.Text = "موبايل2";
            // 
            // txtphone3
            // 
            this.txtphone3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtphone3.BackColor = System.Drawing.SystemColors.Window;
            this.txtphone3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtphone3.Location = new System.Drawing.Point(299, 13);
            this.txtphone3.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtphone3.MaxLength = 100;
            this.txtphone3.Name = "txtphone3";
            this.txtphone3.ReadOnly = true;
            this.txtphone3.Size = new System.Drawing.Size(121, 23);
            this.txtphone3.TabIndex = 2;
            // 
            // label33
            // 
            this.label33.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label33.AutoSize = true;
            this.label33.ForeColor = System.Drawing.Color.Black;
            this.label33.Location = new System.Drawing.Point(425, 16);
            this.label33.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(45, 16);
            this.label33.TabIndex = 90;
            this.label33.Text = "تلفن 3";
            // 
            // txtphone2
            // 
            this.txtphone2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtphone2.BackColor = System.Drawing.SystemColors.Window;
            this.txtphone2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtphone2.Location = new System.Drawing.Point(554, 13);
            this.txtphone2.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtphone2.MaxLength = 100;
            this.txtphone2.Name = "txtphone2";
            this.txtphone2.ReadOnly = true;
            this.txtphone2.Size = new System.Drawing.Size(121, 23);
            this.txtphone2.TabIndex = 1;
            // 
            // label20
            // 
            this.label20.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label20.AutoSize = true;
            this.label20.ForeColor = System.Drawing.Color.Black;
            this.label20.Location = new System.Drawing.Point(680, 16);
            this.label20.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(45, 16);
            this.label20.TabIndex = 88;
            this.label20.Text = "تلفن 2";
            // 
            // txtAddress
            // 
            this.txtAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAddress.BackColor = System.Drawing.SystemColors.Window;
            this.txtAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAddress.Location = new System.Drawing.Point(11, 129);
            this.txtAddress.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtAddress.MaxLength = 250;
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.ReadOnly = true;
            this.txtAddress.Size = new System.Drawing.Size(915, 23);
            this.txtAddress.TabIndex = 14;
            // 
            // txtWebSite
            // 
            this.txtWebSite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWebSite.BackColor = System.Drawing.SystemColors.Window;
            this.txtWebSite.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtWebSite.Location = new System.Drawing.Point(11, 68);
            this.txtWebSite.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtWebSite.MaxLength = 50;
            this.txtWebSite.Name = "txtWebSite";
            this.txtWebSite.ReadOnly = true;
            this.txtWebSite.Size = new System.Drawing.Size(409, 23);
            this.txtWebSite.TabIndex = 9;
            // 
            // txtEmail
            // 
            this.txtEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEmail.BackColor = System.Drawing.SystemColors.Window;
            this.txtEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEmail.Location = new System.Drawing.Point(554, 69);
            this.txtEmail.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtEmail.MaxLength = 50;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.ReadOnly = true;
            this.txtEmail.Size = new System.Drawing.Size(372, 23);
            this.txtEmail.TabIndex = 8;
            // 
            // txtfaxno
            // 
            this.txtfaxno.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtfaxno.BackColor = System.Drawing.SystemColors.Window;
            this.txtfaxno.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtfaxno.Location = new System.Drawing.Point(11, 13);
            this.txtfaxno.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtfaxno.MaxLength = 50;
            this.txtfaxno.Name = "txtfaxno";
            this.txtfaxno.ReadOnly = true;
            this.txtfaxno.Size = new System.Drawing.Size(121, 23);
            this.txtfaxno.TabIndex = 3;
            // 
            // txtMobile
            // 
            this.txtMobile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMobile.BackColor = System.Drawing.SystemColors.Window;
            this.txtMobile.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMobile.Location = new System.Drawing.Point(805, 41);
            this.txtMobile.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtMobile.MaxLength = 100;
            this.txtMobile.Name = "txtMobile";
            this.txtMobile.ReadOnly = true;
            this.txtMobile.Size = new System.Drawing.Size(121, 23);
            this.txtMobile.TabIndex = 4;
            // 
            // labelAdress
            // 
            this.labelAdress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelAdress.AutoSize = true;
            this.labelAdress.ForeColor = System.Drawing.Color.Black;
            this.labelAdress.Location = new System.Drawing.Point(928, 132);
            this.labelAdress.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.labelAdress.Name = "labelAdress";
            this.labelAdress.Size = new System.Drawing.Size(73, 16);
            this.labelAdress.TabIndex = 86;
            this.labelAdress.Text = "آدرس اصلي";
            // 
            // txtphone
            // 
            this.txtphone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtphone.BackColor = System.Drawing.SystemColors.Window;
            this.txtphone.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtphone.Location = new System.Drawing.Point(805, 13);
            this.txtphone.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.txtphone.MaxLength = 100;
            this.txtphone.Name = "txtphone";
            this.txtphone.ReadOnly = true;
            this.txtphone.Size = new System.Drawing.Size(121, 23);
            this.txtphone.TabIndex = 0;
            // 
            // btnRefreshProvince
            // 
            this.btnRefreshProvince.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefreshProvince.Location = new System.Drawing.Point(554, 97);
            this.btnRefreshProvince.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnRefreshProvince.Name = "btnRefreshProvince";
            this.btnRefreshProvince.Size = new System.Drawing.Size(87, 25);
            this.btnRefreshProvince.TabIndex = 11;
            this.btnRefreshProvince.TabStop = false;
            this.btnRefreshProvince.Text = "بازیابی مجدد";
            this.btnRefreshProvince.UseVisualStyleBackColor = true;
            this.btnRefreshProvince.Visible = false;
            // 
            // btnRefreshCity
            // 
            this.btnRefreshCity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefreshCity.Location = new System.Drawing.Point(11, 97);
            this.btnRefreshCity.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.btnRefreshCity.Name = "btnRefreshCity";
            this.btnRefreshCity.Size = new System.Drawing.Size(87, 25);
            this.btnRefreshCity.TabIndex = 13;
            this.btnRefreshCity.TabStop = false;
            this.btnRefreshCity.Text = "بازیابی مجدد";
            this.btnRefreshCity.UseVisualStyleBackColor = true;
            this.btnRefreshCity.Visible = false;
            // 
            // cmbCity
            // 
            this.cmbCity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbCity.DataSource = this.CityBS;
            this.cmbCity.DisplayMember = "CityNameFarsi";
            this.cmbCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCity.Enabled = false;
            this.cmbCity.FormattingEnabled = true;
            this.cmbCity.Location = new System.Drawing.Point(100, 97);
            this.cmbCity.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.cmbCity.Name = "cmbCity";
            this.cmbCity.Size = new System.Drawing.Size(320, 24);
            this.cmbCity.TabIndex = 12;
            this.cmbCity.ValueMember = "GCitiesID";
            // 
            // label16
            // 
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Location = new System.Drawing.Point(425, 101);
            this.label16.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(33, 16);
            this.label16.TabIndex = 84;
            this.label16.Text = "شهر";
            // 
            // cmbProvince
            // 
            this.cmbProvince.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbProvince.DataSource = this.ProvinceBS;
            this.cmbProvince.DisplayMember = "ProvinceName";
            this.cmbProvince.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProvince.Enabled = false;
            this.cmbProvince.FormattingEnabled = true;
            this.cmbProvince.Location = new System.Drawing.Point(643, 97);
            this.cmbProvince.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.cmbProvince.Name = "cmbProvince";
            this.cmbProvince.Size = new System.Drawing.Size(283, 24);
            this.cmbProvince.TabIndex = 10;
            this.cmbProvince.ValueMember = "GProvinceID";
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Location = new System.Drawing.Point(928, 101);
            this.label15.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(42, 16);
            this.label15.TabIndex = 81;
            this.label15.Text = "استان";
            // 
            // label18
            // 
            this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label18.AutoSize = true;
            this.label18.ForeColor = System.Drawing.Color.Black;
            this.label18.Location = new System.Drawing.Point(425, 71);
            this.label18.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(61, 16);
            this.label18.TabIndex = 78;
            this.label18.Text = "وب سایت";
            // 
            // label17
            // 
            this.label17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label17.AutoSize = true;
            this.label17.ForeColor = System.Drawing.Color.Black;
            this.label17.Location = new System.Drawing.Point(928, 72);
            this.label17.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(37, 16);
            this.label17.TabIndex = 76;
            this.label17.Text = "ایمیل";
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(134, 16);
            this.label8.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(37, 16);
            this.label8.TabIndex = 74;
            this.label8.Text = "فكس";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(928, 44);
            this.label1.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 16);
            this.label1.TabIndex = 73;
            this.label1.Text = "موبايل1 *";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(928, 16);
            this.label2.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 16);
            this.label2.TabIndex = 69;
            this.label2.Text = "تلفن 1";
            // 
            // gMapControl1
            // 
            this.gMapControl1.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuBar;
            this.gMapControl1.Bearing = 0F;
            this.gMapControl1.CanDragMap = true;
            this.gMapControl1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.gMapControl1.EmptyTileColor = System.Drawing.Color.LightSkyBlue;
            this.gMapControl1.GrayScaleMode = false;
            this.gMapControl1.HelperLineOption = GMap.NET.WindowsForms.HelperLineOptions.DontShow;
            this.gMapControl1.ImeMode = System.Windows.Forms.ImeMode.AlphaFull;
            this.gMapControl1.LevelsKeepInMemmory = 5;
            this.gMapControl1.Location = new System.Drawing.Point(8, 129);
            this.gMapControl1.MarkersEnabled = true;
            this.gMapControl1.MaxZoom = 18;
            this.gMapControl1.MinZoom = 2;
            this.gMapControl1.MouseWheelZoomType = GMap.NET.MouseWheelZoomType.MousePositionAndCenter;
            this.gMapControl1.Name = "gMapControl1";
            this.gMapControl1.NegativeMode = false;
            this.gMapControl1.PolygonsEnabled = true;
            this.gMapControl1.RetryLoadTile = 0;
            this.gMapControl1.RoutesEnabled = true;
            this.gMapControl1.ScaleMode = GMap.NET.WindowsForms.ScaleModes.Integer;
            this.gMapControl1.SelectedAreaFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(65)))), ((int)(((byte)(105)))), ((int)(((byte)(225)))));
            this.gMapControl1.ShowTileGridLines = false;
            this.gMapControl1.Size = new System.Drawing.Size(147, 131);
            this.gMapControl1.TabIndex = 19;
            this.gMapControl1.Visible = false;
            this.gMapControl1.Zoom = 5D;
            this.gMapControl1.Click += new System.EventHandler(this.btnMap_Click);
            // 
            // tabControlRiz
            // 
            this.tabControlRiz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlRiz.Controls.Add(this.tabPageKol);
            this.tabControlRiz.Controls.Add(this.tabPageMoein);
            this.tabControlRiz.Controls.Add(this.tabPageTafzil);
            this.tabControlRiz.Controls.Add(this.tabPageTafzil5);
            this.tabControlRiz.Controls.Add(this.tabPageTafzil6);
            this.tabControlRiz.Controls.Add(this.tabPage1);
            this.tabControlRiz.Controls.Add(this.tabPage2);
            this.tabControlRiz.Controls.Add(this.TbCrmActivity);
            this.tabControlRiz.Location = new System.Drawing.Point(12, 197);
            this.tabControlRiz.Margin = new System.Windows.Forms.Padding(1);
            this.tabControlRiz.Name = "tabControlRiz";
            this.tabControlRiz.Padding = new System.Drawing.Point(25, 3);
            this.tabControlRiz.RightToLeftLayout = true;
            this.tabControlRiz.SelectedIndex = 0;
            this.tabControlRiz.Size = new System.Drawing.Size(1017, 298);
            this.tabControlRiz.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(236)))), ((int)(((byte)(250)))));
            this.tabPage1.Controls.Add(this.GrdContacts);
            this.tabPage1.Controls.Add(this.toolStrip1);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1009, 269);
            this.tabPage1.TabIndex = 6;
            this.tabPage1.Text = "افراد مرتبط";
            // 
            // GrdContacts
            // 
            this.GrdContacts.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdContacts.DataSource = this.ContactsBS;
            this.GrdContacts.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdContacts_DesignTimeLayout.LayoutString = resources.GetString("GrdContacts_DesignTimeLayout.LayoutString");
            this.GrdContacts.DesignTimeLayout = GrdContacts_DesignTimeLayout;
            this.GrdContacts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdContacts.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GrdContacts.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdContacts.GroupByBoxVisible = false;
            this.GrdContacts.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdContacts.Location = new System.Drawing.Point(3, 3);
            this.GrdContacts.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.GrdContacts.Name = "GrdContacts";
            this.GrdContacts.RecordNavigator = true;
            this.GrdContacts.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdContacts.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdContacts.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdContacts.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdContacts.Size = new System.Drawing.Size(1003, 263);
            this.GrdContacts.TabIndex = 23;
            this.GrdContacts.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdContacts.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdContacts.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdContacts.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.GrdContacts.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.GrdContacts.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            // 
            // ContactsBS
            // 
            this.ContactsBS.DataSource = typeof(BuyAndSale.Entity.ContactsModel);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddContact,
            this.toolStripSeparator2,
            this.btnEditContact,
            this.toolStripSeparator3,
            this.btnDeleteContact,
            this.toolStripSeparator4,
            this.btnExcelContact});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1003, 25);
            this.toolStrip1.TabIndex = 22;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.Visible = false;
            // 
            // btnAddContact
            // 
            this.btnAddContact.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnAddContact.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnAddContact.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddContact.Name = "btnAddContact";
            this.btnAddContact.Size = new System.Drawing.Size(39, 22);
            this.btnAddContact.Text = "جديد";
            this.btnAddContact.Click += new System.EventHandler(this.btnAddContact_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // btnEditContact
            // 
            this.btnEditContact.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnEditContact.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnEditContact.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditContact.Name = "btnEditContact";
            this.btnEditContact.Size = new System.Drawing.Size(42, 22);
            this.btnEditContact.Text = "اصلاح";
            this.btnEditContact.Click += new System.EventHandler(this.btnEditContact_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // btnDeleteContact
            // 
            this.btnDeleteContact.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnDeleteContact.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnDeleteContact.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeleteContact.Name = "btnDeleteContact";
            this.btnDeleteContact.Size = new System.Drawing.Size(39, 22);
            this.btnDeleteContact.Text = "حذف";
            this.btnDeleteContact.Click += new System.EventHandler(this.btnDeleteContact_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // btnExcelContact
            // 
            this.btnExcelContact.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnExcelContact.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnExcelContact.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExcelContact.Name = "btnExcelContact";
            this.btnExcelContact.Size = new System.Drawing.Size(44, 22);
            this.btnExcelContact.Text = "اکسل";
            this.btnExcelContact.Click += new System.EventHandler(this.btnExcelContact_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.GrdCustomerCompet);
            this.tabPage2.Controls.Add(this.toolStrip3);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1009, 269);
            this.tabPage2.TabIndex = 7;
            this.tabPage2.Text = "کار با رقبا و همکار";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // GrdCustomerCompet
            // 
            this.GrdCustomerCompet.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdCustomerCompet.DataSource = this.CustomerCompetBS;
            this.GrdCustomerCompet.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdCustomerCompet_DesignTimeLayout.LayoutString = resources.GetString("GrdCustomerCompet_DesignTimeLayout.LayoutString");
            this.GrdCustomerCompet.DesignTimeLayout = GrdCustomerCompet_DesignTimeLayout;
            this.GrdCustomerCompet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdCustomerCompet.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.GrdCustomerCompet.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GrdCustomerCompet.FilterRowButtonStyle = Janus.Windows.GridEX.FilterRowButtonStyle.ConditionOperatorDropDown;
            this.GrdCustomerCompet.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
            this.GrdCustomerCompet.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.GrdCustomerCompet.GroupByBoxVisible = false;
            this.GrdCustomerCompet.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdCustomerCompet.Location = new System.Drawing.Point(3, 3);
            this.GrdCustomerCompet.Name = "GrdCustomerCompet";
            this.GrdCustomerCompet.RecordNavigator = true;
            this.GrdCustomerCompet.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdCustomerCompet.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdCustomerCompet.Size = new System.Drawing.Size(1003, 263);
            this.GrdCustomerCompet.TabIndex = 129;
            this.GrdCustomerCompet.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdCustomerCompet.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdCustomerCompet.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            // 
            // CustomerCompetBS
            // 
            this.CustomerCompetBS.DataSource = typeof(BuyAndSale.Entity.CustomertCompetitorModel);
            // 
            // toolStrip3
            // 
            this.toolStrip3.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddSharik,
            this.toolStripSeparator15,
            this.btnEditSharik,
            this.toolStripSeparator16,
            this.btnDelSharik,
            this.toolStripSeparator17,
            this.btnExcelSharik});
            this.toolStrip3.Location = new System.Drawing.Point(3, 3);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(1003, 25);
            this.toolStrip3.TabIndex = 130;
            this.toolStrip3.Text = "toolStrip3";
            this.toolStrip3.Visible = false;
            // 
            // btnAddSharik
            // 
            this.btnAddSharik.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnAddSharik.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnAddSharik.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAddSharik.Name = "btnAddSharik";
            this.btnAddSharik.Size = new System.Drawing.Size(39, 22);
            this.btnAddSharik.Text = "جديد";
            this.btnAddSharik.Click += new System.EventHandler(this.btnAddSharik_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(6, 25);
            // 
            // btnEditSharik
            // 
            this.btnEditSharik.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnEditSharik.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnEditSharik.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditSharik.Name = "btnEditSharik";
            this.btnEditSharik.Size = new System.Drawing.Size(42, 22);
            this.btnEditSharik.Text = "اصلاح";
            this.btnEditSharik.Click += new System.EventHandler(this.btnEditSharik_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(6, 25);
            // 
            // btnDelSharik
            // 
            this.btnDelSharik.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnDelSharik.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnDelSharik.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelSharik.Name = "btnDelSharik";
            this.btnDelSharik.Size = new System.Drawing.Size(39, 22);
            this.btnDelSharik.Text = "حذف";
            this.btnDelSharik.Click += new System.EventHandler(this.btnDelSharik_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(6, 25);
            // 
            // btnExcelSharik
            // 
            this.btnExcelSharik.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnExcelSharik.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnExcelSharik.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExcelSharik.Name = "btnExcelSharik";
            this.btnExcelSharik.Size = new System.Drawing.Size(44, 22);
            this.btnExcelSharik.Text = "اکسل";
            this.btnExcelSharik.Click += new System.EventHandler(this.btnExcelSharik_Click);
            // 
            // TbCrmActivity
            // 
            this.TbCrmActivity.Location = new System.Drawing.Point(4, 25);
            this.TbCrmActivity.Name = "TbCrmActivity";
            this.TbCrmActivity.Padding = new System.Windows.Forms.Padding(3);
            this.TbCrmActivity.Size = new System.Drawing.Size(1009, 269);
            this.TbCrmActivity.TabIndex = 8;
            this.TbCrmActivity.Text = "فعالیت ها";
            this.TbCrmActivity.UseVisualStyleBackColor = true;
            // 
            // FormCustomerCrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.ClientSize = new System.Drawing.Size(1041, 559);
            this.Controls.Add(this.tabControlRiz);
            this.Controls.Add(this.grpMaster);
            this.Controls.Add(this.groupBox2);
            this.Name = "FormCustomerCrm";
            this.Text = "تعریف مشتری";
            this.Load += new System.EventHandler(this.FormCustomer_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCustomer_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.CityBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProvinceBS)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.grpMaster.ResumeLayout(false);
            this.grpMaster.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DetailGroupBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CustomerGroupBS)).EndInit();
            this.tabPageTafzil6.ResumeLayout(false);
            this.tabPageTafzil6.PerformLayout();
            this.tabPageTafzil5.ResumeLayout(false);
            this.tabPageTafzil5.PerformLayout();
            this.pnlAddHesabNo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GrdAccounts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AccountsBS)).EndInit();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.tabPageTafzil.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GrdCustomerCredit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CustomerCreditBS)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPageMoein.ResumeLayout(false);
            this.tabPageMoein.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtUserCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtVisitPriod)).EndInit();
            this.tabPageKol.ResumeLayout(false);
            this.tabPageKol.PerformLayout();
            this.tabControlRiz.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdContacts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactsBS)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdCustomerCompet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CustomerCompetBS)).EndInit();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.BindingSource CityBS;
        private System.Windows.Forms.BindingSource ProvinceBS;
        private System.Windows.Forms.GroupBox grpMaster;
        private System.Windows.Forms.TextBox txtSemat;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txtCustDesc;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtCompanyName;
        private System.Windows.Forms.TextBox txtEshterakNo;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtCustName;
        private System.Windows.Forms.Label labelCustomerName;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtCustNo;
        private System.Windows.Forms.TextBox txtPreName;
        private System.Windows.Forms.ComboBox CmbCustomerGroup;
        private System.Windows.Forms.BindingSource CustomerGroupBS;
        private System.Windows.Forms.Label lblCustGroup;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.RadioButton rdHoghooghi;
        private System.Windows.Forms.RadioButton rdHaghighi;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.CheckBox ChkStatus;
        private System.Windows.Forms.TabPage tabPageTafzil6;
        private System.Windows.Forms.TextBox txtRegistNo;
        private System.Windows.Forms.TextBox txtPostCode;
        private System.Windows.Forms.TextBox txtEconomNo;
        private System.Windows.Forms.TextBox txtNationalID;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox CmbTaxType;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TabPage tabPageTafzil5;
        private System.Windows.Forms.TabPage tabPageTafzil;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtCustDebit;
        private System.Windows.Forms.Label label32;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtCreditChkd;
        private System.Windows.Forms.Label label22;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtCustCredit;
        private System.Windows.Forms.Label label3;
        private Janus.Windows.GridEX.GridEX GrdCustomerCredit;
        private System.Windows.Forms.TabPage tabPageMoein;
        private System.Windows.Forms.TextBox txtRoute;
        private System.Windows.Forms.TextBox txtEshterakType;
        private System.Windows.Forms.TextBox txtCampain;
        private System.Windows.Forms.TextBox txtMantaghe;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.NumericUpDown txtVisitPriod;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Button btnRoute;
        private System.Windows.Forms.Button btnEshterakType;
        private System.Windows.Forms.TextBox txtKnowMode;
        private System.Windows.Forms.Button btnSelectCampain;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Button btnRouteDel;
        private System.Windows.Forms.Button btnEshterakTypeDel;
        private System.Windows.Forms.Button btnRemoveCampain;
        private System.Windows.Forms.Button btnMantagheDel;
        private System.Windows.Forms.Button btnRemoveUserName;
        private System.Windows.Forms.Button btnMantaghe;
        private System.Windows.Forms.Button btnSelectUserName;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnRemoveKnowMode;
        private System.Windows.Forms.Button btnSelectKnowMode;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TabPage tabPageKol;
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.TextBox txtWebSite;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.TextBox txtfaxno;
        private System.Windows.Forms.TextBox txtMobile;
        private System.Windows.Forms.Label labelAdress;
        private System.Windows.Forms.TextBox txtphone;
        private System.Windows.Forms.Button btnRefreshProvince;
        private System.Windows.Forms.Button btnRefreshCity;
        private System.Windows.Forms.ComboBox cmbCity;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox cmbProvince;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabControl tabControlRiz;
        private System.Windows.Forms.TextBox txtCardNo;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox txtBirthDate;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.NumericUpDown txtUserCount;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TextBox txtphone2;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox txtphone3;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox txtMobile4;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox txtMobile3;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.TextBox txtMobile2;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox txtAddress1;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox txtAddress2;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox txtAddress4;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox txtAddress3;
        private System.Windows.Forms.Label label39;
        private Janus.Windows.GridEX.GridEX GrdContacts;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnAddContact;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnEditContact;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnDeleteContact;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton btnExcelContact;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.ToolStripButton btnAddSharik;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripButton btnEditSharik;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripButton btnDelSharik;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripButton btnExcelSharik;
        private Janus.Windows.GridEX.GridEX GrdCustomerCompet;
        private System.Windows.Forms.ToolStrip toolStrip4;
        private System.Windows.Forms.ToolStripButton btnAddHesabNo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
        private System.Windows.Forms.ToolStripButton btnEditHesabNo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
        private System.Windows.Forms.ToolStripButton btnDeleteHesabNo;
        private System.Windows.Forms.BindingSource CustomerCompetBS;
        private System.Windows.Forms.BindingSource CustomerCreditBS;
        private System.Windows.Forms.Panel pnlAddHesabNo;
        private System.Windows.Forms.ComboBox CmbDetailGroup;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.BindingSource DetailGroupBS;
        private System.Windows.Forms.BindingSource ContactsBS;
        private Janus.Windows.GridEX.GridEX GrdAccounts;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.BindingSource AccountsBS;
        private GMap.NET.WindowsForms.GMapControl gMapControl1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtCustomerName;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnNewCode;
        private System.Windows.Forms.TabPage TbCrmActivity;
    }
}
