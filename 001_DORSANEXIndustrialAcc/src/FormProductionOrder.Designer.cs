namespace DORSANEX.IndustrialAcc
{
    partial class FormProductionOrder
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProductionOrder));
            Janus.Windows.GridEX.GridEXLayout GrdDetail_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.txtOrderNo = new System.Windows.Forms.TextBox();
            this.txtOrderDate = new System.Windows.Forms.TextBox();
            this.txtAtfNo = new System.Windows.Forms.TextBox();
            this.txtSaleOrderNo = new System.Windows.Forms.TextBox();
            this.cmbCreateType = new System.Windows.Forms.ComboBox();
            this.CreateTypeBS = new System.Windows.Forms.BindingSource(this.components);
            this.InvBS = new System.Windows.Forms.BindingSource(this.components);
            this.FPCMasterBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSaleRequest = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnDelSaleReq = new System.Windows.Forms.Button();
            this.txtSaleReqName = new System.Windows.Forms.Label();
            this.btnDelFPC = new System.Windows.Forms.Button();
            this.btnDelMasrafUnit = new System.Windows.Forms.Button();
            this.btnDelVcp2 = new System.Windows.Forms.Button();
            this.btnTakmili = new System.Windows.Forms.Button();
            this.btnDelVcp1 = new System.Windows.Forms.Button();
            this.txtMasrafUnitName = new System.Windows.Forms.Label();
            this.txtVcpName2 = new System.Windows.Forms.Label();
            this.txtVcpName1 = new System.Windows.Forms.Label();
            this.txtMasrafUnitCode = new System.Windows.Forms.TextBox();
            this.btnMasrafUnit = new System.Windows.Forms.Button();
            this.txtVcpCode2 = new System.Windows.Forms.TextBox();
            this.btnVcp2 = new System.Windows.Forms.Button();
            this.txtVcpCode1 = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.btnVcp1 = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.CmbOrderType = new System.Windows.Forms.ComboBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.txtFPCName = new System.Windows.Forms.TextBox();
            this.txtCustName = new System.Windows.Forms.TextBox();
            this.txtTahvilGirandeAddress = new System.Windows.Forms.TextBox();
            this.txtTahvilGirandePhone = new System.Windows.Forms.TextBox();
            this.txtTahvilGirandeName = new System.Windows.Forms.TextBox();
            this.txtFPCNo = new System.Windows.Forms.TextBox();
            this.btnFPC = new System.Windows.Forms.Button();
            this.txtCustNo = new System.Windows.Forms.TextBox();
            this.btnCustomer = new System.Windows.Forms.Button();
            this.cmbInv = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.GrdDetail = new Janus.Windows.GridEX.GridEX();
            this.ProductionOrderDetailBS = new System.Windows.Forms.BindingSource(this.components);
            this.txtTahvilDate = new System.Windows.Forms.TextBox();
            this.txtKalaNo = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.CreateTypeBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FPCMasterBS)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionOrderDetailBS)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(940, 23);
            this.label1.Margin = new System.Windows.Forms.Padding(1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 14);
            this.label1.TabIndex = 18;
            this.label1.Text = "شماره";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(673, 23);
            this.label2.Margin = new System.Windows.Forms.Padding(1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 14);
            this.label2.TabIndex = 25;
            this.label2.Text = "تاریخ";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(433, 23);
            this.label3.Margin = new System.Windows.Forms.Padding(1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 14);
            this.label3.TabIndex = 29;
            this.label3.Text = "عطف";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(940, 47);
            this.label4.Margin = new System.Windows.Forms.Padding(1);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 14);
            this.label4.TabIndex = 19;
            this.label4.Text = "سفارش فروش";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(427, 47);
            this.label5.Margin = new System.Windows.Forms.Padding(1);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(45, 14);
            this.label5.TabIndex = 20;
            this.label5.Text = "مشتری";
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(940, 168);
            this.label6.Margin = new System.Windows.Forms.Padding(1);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(31, 14);
            this.label6.TabIndex = 21;
            this.label6.Text = "شرح";
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(940, 144);
            this.label7.Margin = new System.Windows.Forms.Padding(1);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(97, 14);
            this.label7.TabIndex = 22;
            this.label7.Text = "FPC مورد استفاده";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(429, 96);
            this.label8.Margin = new System.Windows.Forms.Padding(1);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(50, 14);
            this.label8.TabIndex = 27;
            this.label8.Text = "نوع ایجاد";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(429, 72);
            this.label9.Margin = new System.Windows.Forms.Padding(1);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(25, 14);
            this.label9.TabIndex = 26;
            this.label9.Text = "انبار";
            // 
            // txtOrderNo
            // 
            this.txtOrderNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOrderNo.Location = new System.Drawing.Point(817, 19);
            this.txtOrderNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtOrderNo.MaxLength = 10;
            this.txtOrderNo.Name = "txtOrderNo";
            this.txtOrderNo.Size = new System.Drawing.Size(121, 22);
            this.txtOrderNo.TabIndex = 0;
            // 
            // txtOrderDate
            // 
            this.txtOrderDate.Location = new System.Drawing.Point(551, 19);
            this.txtOrderDate.Margin = new System.Windows.Forms.Padding(1);
            this.txtOrderDate.MaxLength = 10;
            this.txtOrderDate.Name = "txtOrderDate";
            this.txtOrderDate.Size = new System.Drawing.Size(120, 22);
            this.txtOrderDate.TabIndex = 1;
            this.txtOrderDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOrderDate_KeyPress);
            // 
            // txtAtfNo
            // 
            this.txtAtfNo.Location = new System.Drawing.Point(304, 19);
            this.txtAtfNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtAtfNo.MaxLength = 10;
            this.txtAtfNo.Name = "txtAtfNo";
            this.txtAtfNo.Size = new System.Drawing.Size(121, 22);
            this.txtAtfNo.TabIndex = 2;
            // 
            // txtSaleOrderNo
            // 
            this.txtSaleOrderNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSaleOrderNo.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.txtSaleOrderNo.Location = new System.Drawing.Point(817, 43);
            this.txtSaleOrderNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtSaleOrderNo.Name = "txtSaleOrderNo";
            this.txtSaleOrderNo.ReadOnly = true;
            this.txtSaleOrderNo.Size = new System.Drawing.Size(121, 22);
            this.txtSaleOrderNo.TabIndex = 3;
            this.txtSaleOrderNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSaleOrderNo_KeyDown);
            // 
            // cmbCreateType
            // 
            this.cmbCreateType.DataSource = this.CreateTypeBS;
            this.cmbCreateType.DisplayMember = "CreateTypeTitle";
            this.cmbCreateType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCreateType.FormattingEnabled = true;
            this.cmbCreateType.Location = new System.Drawing.Point(4, 92);
            this.cmbCreateType.Margin = new System.Windows.Forms.Padding(1);
            this.cmbCreateType.Name = "cmbCreateType";
            this.cmbCreateType.Size = new System.Drawing.Size(421, 22);
            this.cmbCreateType.TabIndex = 23;
            this.cmbCreateType.ValueMember = "CreateTypeCode";
            // 
            // CreateTypeBS
            // 
            this.CreateTypeBS.DataSource = typeof(DORSANEX.IndustrialAccModel.CreateTypeModel);
            // 
            // InvBS
            // 
            this.InvBS.DataSource = typeof(Inventory.Entity.InvModel);
            // 
            // FPCMasterBS
            // 
            this.FPCMasterBS.DataSource = typeof(DORSANEX.IndustrialAccModel.FPCMasterModel);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnSave);
            this.groupBox1.Controls.Add(this.btnCancel);
            this.groupBox1.Location = new System.Drawing.Point(5, 471);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1041, 58);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.tick;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(960, 22);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 28);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "ذخیره";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.publish_x;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(879, 22);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 28);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSaleRequest
            // 
            this.btnSaleRequest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaleRequest.Location = new System.Drawing.Point(785, 43);
            this.btnSaleRequest.Margin = new System.Windows.Forms.Padding(1);
            this.btnSaleRequest.Name = "btnSaleRequest";
            this.btnSaleRequest.Size = new System.Drawing.Size(30, 22);
            this.btnSaleRequest.TabIndex = 4;
            this.btnSaleRequest.TabStop = false;
            this.btnSaleRequest.Text = "...";
            this.btnSaleRequest.UseVisualStyleBackColor = true;
            this.btnSaleRequest.Click += new System.EventHandler(this.btnSaleRequest_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnDelSaleReq);
            this.groupBox2.Controls.Add(this.txtSaleReqName);
            this.groupBox2.Controls.Add(this.btnDelFPC);
            this.groupBox2.Controls.Add(this.btnDelMasrafUnit);
            this.groupBox2.Controls.Add(this.btnDelVcp2);
            this.groupBox2.Controls.Add(this.btnTakmili);
            this.groupBox2.Controls.Add(this.btnDelVcp1);
            this.groupBox2.Controls.Add(this.txtMasrafUnitName);
            this.groupBox2.Controls.Add(this.txtVcpName2);
            this.groupBox2.Controls.Add(this.txtVcpName1);
            this.groupBox2.Controls.Add(this.txtMasrafUnitCode);
            this.groupBox2.Controls.Add(this.btnMasrafUnit);
            this.groupBox2.Controls.Add(this.txtVcpCode2);
            this.groupBox2.Controls.Add(this.btnVcp2);
            this.groupBox2.Controls.Add(this.txtVcpCode1);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.btnVcp1);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.CmbOrderType);
            this.groupBox2.Controls.Add(this.txtDescription);
            this.groupBox2.Controls.Add(this.txtFPCName);
            this.groupBox2.Controls.Add(this.txtCustName);
            this.groupBox2.Controls.Add(this.txtTahvilGirandeAddress);
            this.groupBox2.Controls.Add(this.txtTahvilGirandePhone);
            this.groupBox2.Controls.Add(this.txtTahvilGirandeName);
            this.groupBox2.Controls.Add(this.txtFPCNo);
            this.groupBox2.Controls.Add(this.btnFPC);
            this.groupBox2.Controls.Add(this.txtCustNo);
            this.groupBox2.Controls.Add(this.btnCustomer);
            this.groupBox2.Controls.Add(this.btnSaleRequest);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.cmbInv);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.cmbCreateType);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.txtSaleOrderNo);
            this.groupBox2.Controls.Add(this.txtOrderNo);
            this.groupBox2.Controls.Add(this.txtAtfNo);
            this.groupBox2.Controls.Add(this.txtOrderDate);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.groupBox2.Location = new System.Drawing.Point(5, 7);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1041, 216);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            // 
            // btnDelSaleReq
            // 
            this.btnDelSaleReq.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelSaleReq.Image = ((System.Drawing.Image)(resources.GetObject("btnDelSaleReq.Image")));
            this.btnDelSaleReq.Location = new System.Drawing.Point(753, 43);
            this.btnDelSaleReq.Margin = new System.Windows.Forms.Padding(1);
            this.btnDelSaleReq.Name = "btnDelSaleReq";
            this.btnDelSaleReq.Size = new System.Drawing.Size(30, 22);
            this.btnDelSaleReq.TabIndex = 5;
            this.btnDelSaleReq.TabStop = false;
            this.btnDelSaleReq.UseVisualStyleBackColor = true;
            this.btnDelSaleReq.Click += new System.EventHandler(this.btnDelSaleReq_Click);
            // 
            // txtSaleReqName
            // 
            this.txtSaleReqName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSaleReqName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtSaleReqName.Location = new System.Drawing.Point(551, 43);
            this.txtSaleReqName.Margin = new System.Windows.Forms.Padding(1);
            this.txtSaleReqName.Name = "txtSaleReqName";
            this.txtSaleReqName.Size = new System.Drawing.Size(200, 22);
            this.txtSaleReqName.TabIndex = 458;
            // 
            // btnDelFPC
            // 
            this.btnDelFPC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelFPC.Image = ((System.Drawing.Image)(resources.GetObject("btnDelFPC.Image")));
            this.btnDelFPC.Location = new System.Drawing.Point(753, 140);
            this.btnDelFPC.Margin = new System.Windows.Forms.Padding(1);
            this.btnDelFPC.Name = "btnDelFPC";
            this.btnDelFPC.Size = new System.Drawing.Size(30, 22);
            this.btnDelFPC.TabIndex = 17;
            this.btnDelFPC.TabStop = false;
            this.btnDelFPC.UseVisualStyleBackColor = true;
            this.btnDelFPC.Click += new System.EventHandler(this.btnDelFPC_Click);
            // 
            // btnDelMasrafUnit
            // 
            this.btnDelMasrafUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelMasrafUnit.Image = ((System.Drawing.Image)(resources.GetObject("btnDelMasrafUnit.Image")));
            this.btnDelMasrafUnit.Location = new System.Drawing.Point(753, 116);
            this.btnDelMasrafUnit.Margin = new System.Windows.Forms.Padding(1);
            this.btnDelMasrafUnit.Name = "btnDelMasrafUnit";
            this.btnDelMasrafUnit.Size = new System.Drawing.Size(30, 22);
            this.btnDelMasrafUnit.TabIndex = 14;
            this.btnDelMasrafUnit.TabStop = false;
            this.btnDelMasrafUnit.UseVisualStyleBackColor = true;
            this.btnDelMasrafUnit.Click += new System.EventHandler(this.btnDelMasrafUnit_Click);
            // 
            // btnDelVcp2
            // 
            this.btnDelVcp2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelVcp2.Image = ((System.Drawing.Image)(resources.GetObject("btnDelVcp2.Image")));
            this.btnDelVcp2.Location = new System.Drawing.Point(753, 92);
            this.btnDelVcp2.Margin = new System.Windows.Forms.Padding(1);
            this.btnDelVcp2.Name = "btnDelVcp2";
            this.btnDelVcp2.Size = new System.Drawing.Size(30, 22);
            this.btnDelVcp2.TabIndex = 11;
            this.btnDelVcp2.TabStop = false;
            this.btnDelVcp2.UseVisualStyleBackColor = true;
            this.btnDelVcp2.Click += new System.EventHandler(this.btnDelVcp2_Click);
            // 
            // btnTakmili
            // 
            this.btnTakmili.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnTakmili.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.address_f21;
            this.btnTakmili.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTakmili.Location = new System.Drawing.Point(33, 140);
            this.btnTakmili.Margin = new System.Windows.Forms.Padding(1);
            this.btnTakmili.Name = "btnTakmili";
            this.btnTakmili.Size = new System.Drawing.Size(132, 22);
            this.btnTakmili.TabIndex = 25;
            this.btnTakmili.TabStop = false;
            this.btnTakmili.Text = "اطلاعات تکمیلی...";
            this.btnTakmili.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTakmili.UseVisualStyleBackColor = true;
            this.btnTakmili.Click += new System.EventHandler(this.btnTakmili_Click);
            // 
            // btnDelVcp1
            // 
            this.btnDelVcp1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelVcp1.Image = ((System.Drawing.Image)(resources.GetObject("btnDelVcp1.Image")));
            this.btnDelVcp1.Location = new System.Drawing.Point(753, 68);
            this.btnDelVcp1.Margin = new System.Windows.Forms.Padding(1);
            this.btnDelVcp1.Name = "btnDelVcp1";
            this.btnDelVcp1.Size = new System.Drawing.Size(30, 22);
            this.btnDelVcp1.TabIndex = 8;
            this.btnDelVcp1.TabStop = false;
            this.btnDelVcp1.UseVisualStyleBackColor = true;
            this.btnDelVcp1.Click += new System.EventHandler(this.btnDelVcp1_Click);
            // 
            // txtMasrafUnitName
            // 
            this.txtMasrafUnitName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMasrafUnitName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtMasrafUnitName.Location = new System.Drawing.Point(551, 116);
            this.txtMasrafUnitName.Margin = new System.Windows.Forms.Padding(1);
            this.txtMasrafUnitName.Name = "txtMasrafUnitName";
            this.txtMasrafUnitName.Size = new System.Drawing.Size(200, 22);
            this.txtMasrafUnitName.TabIndex = 456;
            // 
            // txtVcpName2
            // 
            this.txtVcpName2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVcpName2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtVcpName2.Location = new System.Drawing.Point(551, 92);
            this.txtVcpName2.Margin = new System.Windows.Forms.Padding(1);
            this.txtVcpName2.Name = "txtVcpName2";
            this.txtVcpName2.Size = new System.Drawing.Size(200, 22);
            this.txtVcpName2.TabIndex = 455;
            // 
            // txtVcpName1
            // 
            this.txtVcpName1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVcpName1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtVcpName1.Location = new System.Drawing.Point(551, 68);
            this.txtVcpName1.Margin = new System.Windows.Forms.Padding(1);
            this.txtVcpName1.Name = "txtVcpName1";
            this.txtVcpName1.Size = new System.Drawing.Size(200, 22);
            this.txtVcpName1.TabIndex = 454;
            // 
            // txtMasrafUnitCode
            // 
            this.txtMasrafUnitCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMasrafUnitCode.BackColor = System.Drawing.Color.White;
            this.txtMasrafUnitCode.Location = new System.Drawing.Point(817, 116);
            this.txtMasrafUnitCode.Margin = new System.Windows.Forms.Padding(1);
            this.txtMasrafUnitCode.Name = "txtMasrafUnitCode";
            this.txtMasrafUnitCode.ReadOnly = true;
            this.txtMasrafUnitCode.Size = new System.Drawing.Size(121, 22);
            this.txtMasrafUnitCode.TabIndex = 12;
            this.txtMasrafUnitCode.TabStop = false;
            // 
            // btnMasrafUnit
            // 
            this.btnMasrafUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMasrafUnit.Location = new System.Drawing.Point(785, 116);
            this.btnMasrafUnit.Margin = new System.Windows.Forms.Padding(1);
            this.btnMasrafUnit.Name = "btnMasrafUnit";
            this.btnMasrafUnit.Size = new System.Drawing.Size(30, 22);
            this.btnMasrafUnit.TabIndex = 13;
            this.btnMasrafUnit.TabStop = false;
            this.btnMasrafUnit.Text = "...";
            this.btnMasrafUnit.UseVisualStyleBackColor = true;
            this.btnMasrafUnit.Click += new System.EventHandler(this.btnMasrafUnit_Click);
            // 
            // txtVcpCode2
            // 
            this.txtVcpCode2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVcpCode2.BackColor = System.Drawing.Color.White;
            this.txtVcpCode2.Location = new System.Drawing.Point(817, 92);
            this.txtVcpCode2.Margin = new System.Windows.Forms.Padding(1);
            this.txtVcpCode2.Name = "txtVcpCode2";
            this.txtVcpCode2.ReadOnly = true;
            this.txtVcpCode2.Size = new System.Drawing.Size(121, 22);
            this.txtVcpCode2.TabIndex = 9;
            this.txtVcpCode2.TabStop = false;
            // 
            // btnVcp2
            // 
            this.btnVcp2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVcp2.Location = new System.Drawing.Point(785, 92);
            this.btnVcp2.Margin = new System.Windows.Forms.Padding(1);
            this.btnVcp2.Name = "btnVcp2";
            this.btnVcp2.Size = new System.Drawing.Size(30, 22);
            this.btnVcp2.TabIndex = 10;
            this.btnVcp2.TabStop = false;
            this.btnVcp2.Text = "...";
            this.btnVcp2.UseVisualStyleBackColor = true;
            this.btnVcp2.Click += new System.EventHandler(this.btnVcp2_Click);
            // 
            // txtVcpCode1
            // 
            this.txtVcpCode1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtVcpCode1.BackColor = System.Drawing.Color.White;
            this.txtVcpCode1.Location = new System.Drawing.Point(817, 68);
            this.txtVcpCode1.Margin = new System.Windows.Forms.Padding(1);
            this.txtVcpCode1.Name = "txtVcpCode1";
            this.txtVcpCode1.ReadOnly = true;
            this.txtVcpCode1.Size = new System.Drawing.Size(121, 22);
            this.txtVcpCode1.TabIndex = 6;
            this.txtVcpCode1.TabStop = false;
            // 
            // label19
            // 
            this.label19.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(942, 120);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(62, 14);
            this.label19.TabIndex = 453;
            this.label19.Text = "مورد مصرف";
            // 
            // btnVcp1
            // 
            this.btnVcp1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnVcp1.Location = new System.Drawing.Point(785, 68);
            this.btnVcp1.Margin = new System.Windows.Forms.Padding(1);
            this.btnVcp1.Name = "btnVcp1";
            this.btnVcp1.Size = new System.Drawing.Size(30, 22);
            this.btnVcp1.TabIndex = 7;
            this.btnVcp1.TabStop = false;
            this.btnVcp1.Text = "...";
            this.btnVcp1.UseVisualStyleBackColor = true;
            this.btnVcp1.Click += new System.EventHandler(this.btnVcp1_Click);
            // 
            // label14
            // 
            this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(942, 96);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(76, 14);
            this.label14.TabIndex = 452;
            this.label14.Text = "مرکز / پروژه 2";
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(942, 72);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(76, 14);
            this.label15.TabIndex = 451;
            this.label15.Text = "مرکز / پروژه 1";
            // 
            // CmbOrderType
            // 
            this.CmbOrderType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbOrderType.FormattingEnabled = true;
            this.CmbOrderType.Items.AddRange(new object[] {
            "فقط تولید",
            "تولید و ارسال"});
            this.CmbOrderType.Location = new System.Drawing.Point(4, 116);
            this.CmbOrderType.Margin = new System.Windows.Forms.Padding(1);
            this.CmbOrderType.Name = "CmbOrderType";
            this.CmbOrderType.Size = new System.Drawing.Size(421, 22);
            this.CmbOrderType.TabIndex = 24;
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.Location = new System.Drawing.Point(4, 164);
            this.txtDescription.Margin = new System.Windows.Forms.Padding(1);
            this.txtDescription.MaxLength = 500;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(934, 22);
            this.txtDescription.TabIndex = 26;
            // 
            // txtFPCName
            // 
            this.txtFPCName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFPCName.BackColor = System.Drawing.Color.White;
            this.txtFPCName.Location = new System.Drawing.Point(551, 140);
            this.txtFPCName.Margin = new System.Windows.Forms.Padding(1);
            this.txtFPCName.MaxLength = 10;
            this.txtFPCName.Name = "txtFPCName";
            this.txtFPCName.ReadOnly = true;
            this.txtFPCName.Size = new System.Drawing.Size(200, 22);
            this.txtFPCName.TabIndex = 18;
            this.txtFPCName.TabStop = false;
            // 
            // txtCustName
            // 
            this.txtCustName.BackColor = System.Drawing.Color.White;
            this.txtCustName.Location = new System.Drawing.Point(4, 43);
            this.txtCustName.Margin = new System.Windows.Forms.Padding(1);
            this.txtCustName.MaxLength = 10;
            this.txtCustName.Name = "txtCustName";
            this.txtCustName.ReadOnly = true;
            this.txtCustName.Size = new System.Drawing.Size(268, 22);
            this.txtCustName.TabIndex = 21;
            this.txtCustName.TabStop = false;
            // 
            // txtTahvilGirandeAddress
            // 
            this.txtTahvilGirandeAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTahvilGirandeAddress.BackColor = System.Drawing.Color.White;
            this.txtTahvilGirandeAddress.Location = new System.Drawing.Point(4, 188);
            this.txtTahvilGirandeAddress.Margin = new System.Windows.Forms.Padding(1);
            this.txtTahvilGirandeAddress.MaxLength = 500;
            this.txtTahvilGirandeAddress.Name = "txtTahvilGirandeAddress";
            this.txtTahvilGirandeAddress.Size = new System.Drawing.Size(621, 22);
            this.txtTahvilGirandeAddress.TabIndex = 29;
            this.txtTahvilGirandeAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFPCNo_KeyDown);
            // 
            // txtTahvilGirandePhone
            // 
            this.txtTahvilGirandePhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTahvilGirandePhone.BackColor = System.Drawing.Color.White;
            this.txtTahvilGirandePhone.Location = new System.Drawing.Point(696, 188);
            this.txtTahvilGirandePhone.Margin = new System.Windows.Forms.Padding(1);
            this.txtTahvilGirandePhone.MaxLength = 100;
            this.txtTahvilGirandePhone.Name = "txtTahvilGirandePhone";
            this.txtTahvilGirandePhone.Size = new System.Drawing.Size(109, 22);
            this.txtTahvilGirandePhone.TabIndex = 28;
            this.txtTahvilGirandePhone.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFPCNo_KeyDown);
            // 
            // txtTahvilGirandeName
            // 
            this.txtTahvilGirandeName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTahvilGirandeName.BackColor = System.Drawing.Color.White;
            this.txtTahvilGirandeName.Location = new System.Drawing.Point(838, 188);
            this.txtTahvilGirandeName.Margin = new System.Windows.Forms.Padding(1);
            this.txtTahvilGirandeName.MaxLength = 100;
            this.txtTahvilGirandeName.Name = "txtTahvilGirandeName";
            this.txtTahvilGirandeName.Size = new System.Drawing.Size(100, 22);
            this.txtTahvilGirandeName.TabIndex = 27;
            this.txtTahvilGirandeName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFPCNo_KeyDown);
            // 
            // txtFPCNo
            // 
            this.txtFPCNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFPCNo.BackColor = System.Drawing.Color.White;
            this.txtFPCNo.Location = new System.Drawing.Point(817, 140);
            this.txtFPCNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtFPCNo.MaxLength = 10;
            this.txtFPCNo.Name = "txtFPCNo";
            this.txtFPCNo.ReadOnly = true;
            this.txtFPCNo.Size = new System.Drawing.Size(121, 22);
            this.txtFPCNo.TabIndex = 15;
            this.txtFPCNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtFPCNo_KeyDown);
            // 
            // btnFPC
            // 
            this.btnFPC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFPC.Location = new System.Drawing.Point(785, 140);
            this.btnFPC.Margin = new System.Windows.Forms.Padding(1);
            this.btnFPC.Name = "btnFPC";
            this.btnFPC.Size = new System.Drawing.Size(30, 22);
            this.btnFPC.TabIndex = 16;
            this.btnFPC.TabStop = false;
            this.btnFPC.Text = "...";
            this.btnFPC.UseVisualStyleBackColor = true;
            this.btnFPC.Click += new System.EventHandler(this.btnFPC_Click);
            // 
            // txtCustNo
            // 
            this.txtCustNo.BackColor = System.Drawing.Color.White;
            this.txtCustNo.Location = new System.Drawing.Point(304, 43);
            this.txtCustNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtCustNo.MaxLength = 10;
            this.txtCustNo.Name = "txtCustNo";
            this.txtCustNo.ReadOnly = true;
            this.txtCustNo.Size = new System.Drawing.Size(121, 22);
            this.txtCustNo.TabIndex = 19;
            this.txtCustNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCustNo_KeyDown);
            // 
            // btnCustomer
            // 
            this.btnCustomer.Location = new System.Drawing.Point(274, 43);
            this.btnCustomer.Margin = new System.Windows.Forms.Padding(1);
            this.btnCustomer.Name = "btnCustomer";
            this.btnCustomer.Size = new System.Drawing.Size(30, 22);
            this.btnCustomer.TabIndex = 20;
            this.btnCustomer.TabStop = false;
            this.btnCustomer.Text = "...";
            this.btnCustomer.UseVisualStyleBackColor = true;
            this.btnCustomer.Click += new System.EventHandler(this.btnCustomer_Click);
            // 
            // cmbInv
            // 
            this.cmbInv.DataSource = this.InvBS;
            this.cmbInv.DisplayMember = "InvName";
            this.cmbInv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbInv.FormattingEnabled = true;
            this.cmbInv.Location = new System.Drawing.Point(4, 68);
            this.cmbInv.Margin = new System.Windows.Forms.Padding(1);
            this.cmbInv.Name = "cmbInv";
            this.cmbInv.Size = new System.Drawing.Size(421, 22);
            this.cmbInv.TabIndex = 22;
            this.cmbInv.ValueMember = "GInvId";
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(627, 192);
            this.label11.Margin = new System.Windows.Forms.Padding(1);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(67, 14);
            this.label11.TabIndex = 24;
            this.label11.Text = "آدرس تحویل";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(427, 120);
            this.label13.Margin = new System.Windows.Forms.Padding(1);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(67, 14);
            this.label13.TabIndex = 28;
            this.label13.Text = "نوع سفارش";
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(807, 192);
            this.label12.Margin = new System.Windows.Forms.Padding(1);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(29, 14);
            this.label12.TabIndex = 28;
            this.label12.Text = "تلفن";
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(940, 192);
            this.label10.Margin = new System.Windows.Forms.Padding(1);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(88, 14);
            this.label10.TabIndex = 23;
            this.label10.Text = "نام تحویل گیرنده";
            // 
            // GrdDetail
            // 
            this.GrdDetail.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdDetail.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.GrdDetail.DataSource = this.ProductionOrderDetailBS;
            this.GrdDetail.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdDetail_DesignTimeLayout.LayoutString = resources.GetString("GrdDetail_DesignTimeLayout.LayoutString");
            this.GrdDetail.DesignTimeLayout = GrdDetail_DesignTimeLayout;
            this.GrdDetail.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.GrdDetail.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdDetail.GroupByBoxVisible = false;
            this.GrdDetail.HeaderFormatStyle.Font = new System.Drawing.Font("Tahoma", 9F);
            this.GrdDetail.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdDetail.Location = new System.Drawing.Point(5, 229);
            this.GrdDetail.Name = "GrdDetail";
            this.GrdDetail.RecordNavigator = true;
            this.GrdDetail.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdDetail.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdDetail.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdDetail.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdDetail.Size = new System.Drawing.Size(1041, 236);
            this.GrdDetail.TabIndex = 1;
            this.GrdDetail.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdDetail.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdDetail.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdDetail.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdDetail.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdDetail.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdDetail.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdDetail.RecordsDeleted += new System.EventHandler(this.GrdDetail_RecordsDeleted);
            this.GrdDetail.RecordAdded += new System.EventHandler(this.GrdDetail_RecordAdded);
            this.GrdDetail.AddingRecord += new System.ComponentModel.CancelEventHandler(this.GrdDetail_AddingRecord);
            this.GrdDetail.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GrdDetail_ColumnButtonClick);
            this.GrdDetail.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.GrdDetail_InitCustomEdit);
            this.GrdDetail.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.GrdDetail_EndCustomEdit);
            this.GrdDetail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GrdDetail_KeyDown);
            // 
            // ProductionOrderDetailBS
            // 
            this.ProductionOrderDetailBS.DataSource = typeof(DORSANEX.IndustrialAccModel.ProductionOrderDetailModel);
            // 
            // txtTahvilDate
            // 
            this.txtTahvilDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTahvilDate.Location = new System.Drawing.Point(531, 300);
            this.txtTahvilDate.MaxLength = 10;
            this.txtTahvilDate.Name = "txtTahvilDate";
            this.txtTahvilDate.Size = new System.Drawing.Size(100, 23);
            this.txtTahvilDate.TabIndex = 4;
            this.txtTahvilDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTahvilDate_KeyPress);
            // 
            // txtKalaNo
            // 
            this.txtKalaNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKalaNo.Location = new System.Drawing.Point(802, 300);
            this.txtKalaNo.MaxLength = 10;
            this.txtKalaNo.Name = "txtKalaNo";
            this.txtKalaNo.Size = new System.Drawing.Size(100, 23);
            this.txtKalaNo.TabIndex = 3;
            // 
            // FormProductionOrder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1051, 539);
            this.Controls.Add(this.GrdDetail);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.txtKalaNo);
            this.Controls.Add(this.txtTahvilDate);
            this.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.Name = "FormProductionOrder";
            this.Padding = new System.Windows.Forms.Padding(5, 7, 5, 7);
            this.Text = "سفارش تولید";
            this.Load += new System.EventHandler(this.FormProductionOrder_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormProductionOrder_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.CreateTypeBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FPCMasterBS)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionOrderDetailBS)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtOrderNo;
        private System.Windows.Forms.TextBox txtOrderDate;
        private System.Windows.Forms.TextBox txtAtfNo;
        private System.Windows.Forms.TextBox txtSaleOrderNo;
        private System.Windows.Forms.ComboBox cmbCreateType;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnSaleRequest;
        private System.Windows.Forms.BindingSource CreateTypeBS;
        private System.Windows.Forms.BindingSource FPCMasterBS;
        private System.Windows.Forms.BindingSource InvBS;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtCustNo;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.TextBox txtCustName;
        private System.Windows.Forms.Button btnCustomer;
        private Janus.Windows.GridEX.GridEX GrdDetail;
        private System.Windows.Forms.BindingSource ProductionOrderDetailBS;
        private System.Windows.Forms.TextBox txtFPCName;
        private System.Windows.Forms.TextBox txtFPCNo;
        private System.Windows.Forms.Button btnFPC;
        private System.Windows.Forms.TextBox txtTahvilDate;
        private System.Windows.Forms.TextBox txtKalaNo;
        private System.Windows.Forms.Button btnTakmili;
        private System.Windows.Forms.TextBox txtTahvilGirandeAddress;
        private System.Windows.Forms.TextBox txtTahvilGirandePhone;
        private System.Windows.Forms.TextBox txtTahvilGirandeName;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox CmbOrderType;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnDelSaleReq;
        private System.Windows.Forms.Label txtSaleReqName;
        private System.Windows.Forms.Button btnDelFPC;
        private System.Windows.Forms.Button btnDelMasrafUnit;
        private System.Windows.Forms.Button btnDelVcp2;
        private System.Windows.Forms.Button btnDelVcp1;
        private System.Windows.Forms.Label txtMasrafUnitName;
        private System.Windows.Forms.Label txtVcpName2;
        private System.Windows.Forms.Label txtVcpName1;
        private System.Windows.Forms.TextBox txtMasrafUnitCode;
        private System.Windows.Forms.Button btnMasrafUnit;
        private System.Windows.Forms.TextBox txtVcpCode2;
        private System.Windows.Forms.Button btnVcp2;
        private System.Windows.Forms.TextBox txtVcpCode1;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button btnVcp1;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cmbInv;
    }
}
