namespace DORSANEX.IndustrialAcc
{
    using Janus.Windows.GridEX;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class FormFormula : frmBase
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFormula));
            Janus.Windows.GridEX.GridEXLayout grdIngredients_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout grdLossProduct_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GrdWorkStation_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GrdFormulaToCenterBase_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GrdCapsule_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GrdQualityControl_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtFormulaDate = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtLastProductVahed = new System.Windows.Forms.TextBox();
            this.btnDelProductionOrder = new System.Windows.Forms.Button();
            this.txtSaleReqNo = new System.Windows.Forms.TextBox();
            this.btnSaleReq = new System.Windows.Forms.Button();
            this.btnDelMasrafUnit = new System.Windows.Forms.Button();
            this.btnDelVcp2 = new System.Windows.Forms.Button();
            this.btnDelSaleReq = new System.Windows.Forms.Button();
            this.btnDelVcp1 = new System.Windows.Forms.Button();
            this.txtMasrafUnitName = new System.Windows.Forms.Label();
            this.txtVcpName2 = new System.Windows.Forms.Label();
            this.txtSaleReqName = new System.Windows.Forms.Label();
            this.txtVcpCode2 = new System.Windows.Forms.TextBox();
            this.btnVcp2 = new System.Windows.Forms.Button();
            this.txtVcpCode1 = new System.Windows.Forms.TextBox();
            this.txtVcpName1 = new System.Windows.Forms.Label();
            this.txtMasrafUnitCode = new System.Windows.Forms.TextBox();
            this.btnMasrafUnit = new System.Windows.Forms.Button();
            this.btnVcp1 = new System.Windows.Forms.Button();
            this.txtAmount = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.txtSecUnitQuantity = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.btnSecUnit = new Janus.Windows.EditControls.UIButton();
            this.txtLastProductFaniNo = new System.Windows.Forms.TextBox();
            this.txtScale = new System.Windows.Forms.TextBox();
            this.txtFaniNo = new System.Windows.Forms.TextBox();
            this.txtSecUnitName = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.btnInv = new Janus.Windows.EditControls.UIButton();
            this.txtInvName = new System.Windows.Forms.TextBox();
            this.txtInvCode = new System.Windows.Forms.TextBox();
            this.btnProductionOrder = new Janus.Windows.EditControls.UIButton();
            this.btnUpdateQuantity = new Janus.Windows.EditControls.UIButton();
            this.btnLastProduct = new Janus.Windows.EditControls.UIButton();
            this.btnKala = new Janus.Windows.EditControls.UIButton();
            this.label4 = new System.Windows.Forms.Label();
            this.txtCustName = new System.Windows.Forms.TextBox();
            this.txtLastProductName = new System.Windows.Forms.TextBox();
            this.txtKalaName = new System.Windows.Forms.TextBox();
            this.txtFormulaDesc = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.txtFormulaName = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtKalaUnitName = new System.Windows.Forms.TextBox();
            this.txtProductionOrder = new System.Windows.Forms.TextBox();
            this.txtLastProductCode = new System.Windows.Forms.TextBox();
            this.txtKalaNo = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFormulaCode = new System.Windows.Forms.TextBox();
            this.lblCode = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.grdIngredients = new Janus.Windows.GridEX.GridEX();
            this.IngredientsBS = new System.Windows.Forms.BindingSource(this.components);
            this.txtKalaIng = new System.Windows.Forms.TextBox();
            this.btnIndexSAD = new System.Windows.Forms.Button();
            this.grdLossProduct = new Janus.Windows.GridEX.GridEX();
            this.LossProductBS = new System.Windows.Forms.BindingSource(this.components);
            this.txtKalaLoss = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnDelLoss = new System.Windows.Forms.Button();
            this.btnEditLoss = new System.Windows.Forms.Button();
            this.btnAddLoss = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.GrdWorkStation = new Janus.Windows.GridEX.GridEX();
            this.FormulaToWorkStationBS = new System.Windows.Forms.BindingSource(this.components);
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.GrdFormulaToCenterBase = new Janus.Windows.GridEX.GridEX();
            this.FormulaToCenterBaseBS = new System.Windows.Forms.BindingSource(this.components);
            this.txtCbCode = new System.Windows.Forms.TextBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.GrdCapsule = new Janus.Windows.GridEX.GridEX();
            this.CapsuleBS = new System.Windows.Forms.BindingSource(this.components);
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.GrdQualityControl = new Janus.Windows.GridEX.GridEX();
            this.QualityControlBS = new System.Windows.Forms.BindingSource(this.components);
            this.InvBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdIngredients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IngredientsBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdLossProduct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LossProductBS)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdWorkStation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormulaToWorkStationBS)).BeginInit();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdFormulaToCenterBase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormulaToCenterBaseBS)).BeginInit();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdCapsule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CapsuleBS)).BeginInit();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdQualityControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QualityControlBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvBS)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.btnOk);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox2.Location = new System.Drawing.Point(0, 491);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1066, 61);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.publish_x;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(880, 17);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 32);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.tick;
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.Location = new System.Drawing.Point(969, 17);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(83, 32);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "ذخيره";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.txtFormulaDate);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtLastProductVahed);
            this.groupBox1.Controls.Add(this.btnDelProductionOrder);
            this.groupBox1.Controls.Add(this.txtSaleReqNo);
            this.groupBox1.Controls.Add(this.btnSaleReq);
            this.groupBox1.Controls.Add(this.btnDelMasrafUnit);
            this.groupBox1.Controls.Add(this.btnDelVcp2);
            this.groupBox1.Controls.Add(this.btnDelSaleReq);
            this.groupBox1.Controls.Add(this.btnDelVcp1);
            this.groupBox1.Controls.Add(this.txtMasrafUnitName);
            this.groupBox1.Controls.Add(this.txtVcpName2);
            this.groupBox1.Controls.Add(this.txtSaleReqName);
            this.groupBox1.Controls.Add(this.txtVcpCode2);
            this.groupBox1.Controls.Add(this.btnVcp2);
            this.groupBox1.Controls.Add(this.txtVcpCode1);
            this.groupBox1.Controls.Add(this.txtVcpName1);
            this.groupBox1.Controls.Add(this.txtMasrafUnitCode);
            this.groupBox1.Controls.Add(this.btnMasrafUnit);
            this.groupBox1.Controls.Add(this.btnVcp1);
            this.groupBox1.Controls.Add(this.txtAmount);
            this.groupBox1.Controls.Add(this.txtSecUnitQuantity);
            this.groupBox1.Controls.Add(this.btnSecUnit);
            this.groupBox1.Controls.Add(this.txtLastProductFaniNo);
            this.groupBox1.Controls.Add(this.txtScale);
            this.groupBox1.Controls.Add(this.txtFaniNo);
            this.groupBox1.Controls.Add(this.txtSecUnitName);
            this.groupBox1.Controls.Add(this.label33);
            this.groupBox1.Controls.Add(this.btnInv);
            this.groupBox1.Controls.Add(this.txtInvName);
            this.groupBox1.Controls.Add(this.txtInvCode);
            this.groupBox1.Controls.Add(this.btnProductionOrder);
            this.groupBox1.Controls.Add(this.btnUpdateQuantity);
            this.groupBox1.Controls.Add(this.btnLastProduct);
            this.groupBox1.Controls.Add(this.btnKala);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtCustName);
            this.groupBox1.Controls.Add(this.txtLastProductName);
            this.groupBox1.Controls.Add(this.txtKalaName);
            this.groupBox1.Controls.Add(this.txtFormulaDesc);
            this.groupBox1.Controls.Add(this.label25);
            this.groupBox1.Controls.Add(this.txtFormulaName);
            this.groupBox1.Controls.Add(this.lblName);
            this.groupBox1.Controls.Add(this.txtKalaUnitName);
            this.groupBox1.Controls.Add(this.txtProductionOrder);
            this.groupBox1.Controls.Add(this.txtLastProductCode);
            this.groupBox1.Controls.Add(this.txtKalaNo);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtFormulaCode);
            this.groupBox1.Controls.Add(this.lblCode);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label34);
            this.groupBox1.Controls.Add(this.label32);
            this.groupBox1.Controls.Add(this.label31);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1066, 165);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "مشخصات فرمول ساخت";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(52, 24);
            this.label7.Margin = new System.Windows.Forms.Padding(1);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(230, 14);
            this.label7.TabIndex = 139;
            this.label7.Text = "(صرفا جهت مشاهده سابقه فرمول ساخت )";
            // 
            // txtFormulaDate
            // 
            this.txtFormulaDate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtFormulaDate.Location = new System.Drawing.Point(286, 21);
            this.txtFormulaDate.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.txtFormulaDate.MaxLength = 10;
            this.txtFormulaDate.Name = "txtFormulaDate";
            this.txtFormulaDate.Size = new System.Drawing.Size(100, 22);
            this.txtFormulaDate.TabIndex = 138;
            this.txtFormulaDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFormulaDate_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label5.Location = new System.Drawing.Point(392, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 14);
            this.label5.TabIndex = 137;
            this.label5.Text = "تاریخ شروع:";
            // 
            // txtLastProductVahed
            // 
            this.txtLastProductVahed.BackColor = System.Drawing.SystemColors.Window;
            this.txtLastProductVahed.Location = new System.Drawing.Point(625, 117);
            this.txtLastProductVahed.Margin = new System.Windows.Forms.Padding(1);
            this.txtLastProductVahed.Name = "txtLastProductVahed";
            this.txtLastProductVahed.ReadOnly = true;
            this.txtLastProductVahed.Size = new System.Drawing.Size(37, 22);
            this.txtLastProductVahed.TabIndex = 28;
            this.txtLastProductVahed.TabStop = false;
            // 
            // btnDelProductionOrder
            // 
            this.btnDelProductionOrder.Image = ((System.Drawing.Image)(resources.GetObject("btnDelProductionOrder.Image")));
            this.btnDelProductionOrder.Location = new System.Drawing.Point(213, 45);
            this.btnDelProductionOrder.Margin = new System.Windows.Forms.Padding(1);
            this.btnDelProductionOrder.Name = "btnDelProductionOrder";
            this.btnDelProductionOrder.Size = new System.Drawing.Size(30, 22);
            this.btnDelProductionOrder.TabIndex = 5;
            this.btnDelProductionOrder.TabStop = false;
            this.btnDelProductionOrder.UseVisualStyleBackColor = true;
            this.btnDelProductionOrder.Click += new System.EventHandler(this.btnDelProductionOrder_Click);
            // 
            // txtSaleReqNo
            // 
            this.txtSaleReqNo.BackColor = System.Drawing.Color.White;
            this.txtSaleReqNo.Location = new System.Drawing.Point(277, 69);
            this.txtSaleReqNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtSaleReqNo.Name = "txtSaleReqNo";
            this.txtSaleReqNo.ReadOnly = true;
            this.txtSaleReqNo.Size = new System.Drawing.Size(110, 22);
            this.txtSaleReqNo.TabIndex = 31;
            this.txtSaleReqNo.TabStop = false;
            // 
            // btnSaleReq
            // 
            this.btnSaleReq.Font = new System.Drawing.Font("Tahoma", 7F);
            this.btnSaleReq.Location = new System.Drawing.Point(245, 69);
            this.btnSaleReq.Margin = new System.Windows.Forms.Padding(1);
            this.btnSaleReq.Name = "btnSaleReq";
            this.btnSaleReq.Size = new System.Drawing.Size(30, 22);
            this.btnSaleReq.TabIndex = 32;
            this.btnSaleReq.TabStop = false;
            this.btnSaleReq.Text = "...";
            this.btnSaleReq.UseVisualStyleBackColor = true;
            this.btnSaleReq.Click += new System.EventHandler(this.btnSaleReq_Click);
            // 
            // btnDelMasrafUnit
            // 
            this.btnDelMasrafUnit.Image = ((System.Drawing.Image)(resources.GetObject("btnDelMasrafUnit.Image")));
            this.btnDelMasrafUnit.Location = new System.Drawing.Point(213, 141);
            this.btnDelMasrafUnit.Margin = new System.Windows.Forms.Padding(1);
            this.btnDelMasrafUnit.Name = "btnDelMasrafUnit";
            this.btnDelMasrafUnit.Size = new System.Drawing.Size(30, 22);
            this.btnDelMasrafUnit.TabIndex = 43;
            this.btnDelMasrafUnit.TabStop = false;
            this.btnDelMasrafUnit.UseVisualStyleBackColor = true;
            this.btnDelMasrafUnit.Click += new System.EventHandler(this.btnDelMasrafUnit_Click);
            // 
            // btnDelVcp2
            // 
            this.btnDelVcp2.Image = ((System.Drawing.Image)(resources.GetObject("btnDelVcp2.Image")));
            this.btnDelVcp2.Location = new System.Drawing.Point(213, 117);
            this.btnDelVcp2.Margin = new System.Windows.Forms.Padding(1);
            this.btnDelVcp2.Name = "btnDelVcp2";
            this.btnDelVcp2.Size = new System.Drawing.Size(30, 22);
            this.btnDelVcp2.TabIndex = 40;
            this.btnDelVcp2.TabStop = false;
            this.btnDelVcp2.UseVisualStyleBackColor = true;
            this.btnDelVcp2.Click += new System.EventHandler(this.btnDelVcp2_Click);
            // 
            // btnDelSaleReq
            // 
            this.btnDelSaleReq.Image = ((System.Drawing.Image)(resources.GetObject("btnDelSaleReq.Image")));
            this.btnDelSaleReq.Location = new System.Drawing.Point(213, 69);
            this.btnDelSaleReq.Margin = new System.Windows.Forms.Padding(1);
            this.btnDelSaleReq.Name = "btnDelSaleReq";
            this.btnDelSaleReq.Size = new System.Drawing.Size(30, 22);
            this.btnDelSaleReq.TabIndex = 33;
            this.btnDelSaleReq.TabStop = false;
            this.btnDelSaleReq.UseVisualStyleBackColor = true;
            this.btnDelSaleReq.Click += new System.EventHandler(this.btnDelSaleReq_Click);
            // 
            // btnDelVcp1
            // 
            this.btnDelVcp1.Image = ((System.Drawing.Image)(resources.GetObject("btnDelVcp1.Image")));
            this.btnDelVcp1.Location = new System.Drawing.Point(213, 93);
            this.btnDelVcp1.Margin = new System.Windows.Forms.Padding(1);
            this.btnDelVcp1.Name = "btnDelVcp1";
            this.btnDelVcp1.Size = new System.Drawing.Size(30, 22);
            this.btnDelVcp1.TabIndex = 36;
            this.btnDelVcp1.TabStop = false;
            this.btnDelVcp1.UseVisualStyleBackColor = true;
            this.btnDelVcp1.Click += new System.EventHandler(this.btnDelVcp1_Click);
            // 
            // txtMasrafUnitName
            // 
            this.txtMasrafUnitName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtMasrafUnitName.Location = new System.Drawing.Point(11, 141);
            this.txtMasrafUnitName.Margin = new System.Windows.Forms.Padding(1);
            this.txtMasrafUnitName.Name = "txtMasrafUnitName";
            this.txtMasrafUnitName.Size = new System.Drawing.Size(200, 22);
            this.txtMasrafUnitName.TabIndex = 135;
            // 
            // txtVcpName2
            // 
            this.txtVcpName2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtVcpName2.Location = new System.Drawing.Point(11, 117);
            this.txtVcpName2.Margin = new System.Windows.Forms.Padding(1);
            this.txtVcpName2.Name = "txtVcpName2";
            this.txtVcpName2.Size = new System.Drawing.Size(200, 22);
            this.txtVcpName2.TabIndex = 134;
            // 
            // txtSaleReqName
            // 
            this.txtSaleReqName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtSaleReqName.Location = new System.Drawing.Point(11, 69);
            this.txtSaleReqName.Margin = new System.Windows.Forms.Padding(1);
            this.txtSaleReqName.Name = "txtSaleReqName";
            this.txtSaleReqName.Size = new System.Drawing.Size(200, 22);
            this.txtSaleReqName.TabIndex = 132;
            // 
            // txtVcpCode2
            // 
            this.txtVcpCode2.BackColor = System.Drawing.Color.White;
            this.txtVcpCode2.Location = new System.Drawing.Point(277, 117);
            this.txtVcpCode2.Margin = new System.Windows.Forms.Padding(1);
            this.txtVcpCode2.Name = "txtVcpCode2";
            this.txtVcpCode2.ReadOnly = true;
            this.txtVcpCode2.Size = new System.Drawing.Size(110, 22);
            this.txtVcpCode2.TabIndex = 38;
            this.txtVcpCode2.TabStop = false;
            // 
            // btnVcp2
            // 
            this.btnVcp2.Location = new System.Drawing.Point(245, 117);
            this.btnVcp2.Margin = new System.Windows.Forms.Padding(1);
            this.btnVcp2.Name = "btnVcp2";
            this.btnVcp2.Size = new System.Drawing.Size(30, 22);
            this.btnVcp2.TabIndex = 39;
            this.btnVcp2.TabStop = false;
            this.btnVcp2.Text = "...";
            this.btnVcp2.UseVisualStyleBackColor = true;
            this.btnVcp2.Click += new System.EventHandler(this.btnVcp2_Click);
            // 
            // txtVcpCode1
            // 
            this.txtVcpCode1.BackColor = System.Drawing.Color.White;
            this.txtVcpCode1.Location = new System.Drawing.Point(277, 93);
            this.txtVcpCode1.Margin = new System.Windows.Forms.Padding(1);
            this.txtVcpCode1.Name = "txtVcpCode1";
            this.txtVcpCode1.ReadOnly = true;
            this.txtVcpCode1.Size = new System.Drawing.Size(110, 22);
            this.txtVcpCode1.TabIndex = 34;
            this.txtVcpCode1.TabStop = false;
            // 
            // txtVcpName1
            // 
            this.txtVcpName1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtVcpName1.Location = new System.Drawing.Point(11, 93);
            this.txtVcpName1.Margin = new System.Windows.Forms.Padding(1);
            this.txtVcpName1.Name = "txtVcpName1";
            this.txtVcpName1.Size = new System.Drawing.Size(200, 22);
            this.txtVcpName1.TabIndex = 133;
            // 
            // txtMasrafUnitCode
            // 
            this.txtMasrafUnitCode.BackColor = System.Drawing.Color.White;
            this.txtMasrafUnitCode.Location = new System.Drawing.Point(277, 141);
            this.txtMasrafUnitCode.Margin = new System.Windows.Forms.Padding(1);
            this.txtMasrafUnitCode.Name = "txtMasrafUnitCode";
            this.txtMasrafUnitCode.ReadOnly = true;
            this.txtMasrafUnitCode.Size = new System.Drawing.Size(110, 22);
            this.txtMasrafUnitCode.TabIndex = 41;
            this.txtMasrafUnitCode.TabStop = false;
            // 
            // btnMasrafUnit
            // 
            this.btnMasrafUnit.Location = new System.Drawing.Point(245, 141);
            this.btnMasrafUnit.Margin = new System.Windows.Forms.Padding(1);
            this.btnMasrafUnit.Name = "btnMasrafUnit";
            this.btnMasrafUnit.Size = new System.Drawing.Size(30, 22);
            this.btnMasrafUnit.TabIndex = 42;
            this.btnMasrafUnit.TabStop = false;
            this.btnMasrafUnit.Text = "...";
            this.btnMasrafUnit.UseVisualStyleBackColor = true;
            this.btnMasrafUnit.Click += new System.EventHandler(this.btnMasrafUnit_Click);
            // 
            // btnVcp1
            // 
            this.btnVcp1.Location = new System.Drawing.Point(245, 93);
            this.btnVcp1.Margin = new System.Windows.Forms.Padding(1);
            this.btnVcp1.Name = "btnVcp1";
            this.btnVcp1.Size = new System.Drawing.Size(30, 22);
            this.btnVcp1.TabIndex = 35;
            this.btnVcp1.TabStop = false;
            this.btnVcp1.Text = "...";
            this.btnVcp1.UseVisualStyleBackColor = true;
            this.btnVcp1.Click += new System.EventHandler(this.btnVcp1_Click);
            // 
            // txtAmount
            // 
            this.txtAmount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAmount.Location = new System.Drawing.Point(820, 93);
            this.txtAmount.Margin = new System.Windows.Forms.Padding(1);
            this.txtAmount.Name = "txtAmount";
            this.txtAmount.Size = new System.Drawing.Size(160, 22);
            this.txtAmount.TabIndex = 18;
            this.txtAmount.Text = "0.00";
            this.txtAmount.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtAmount.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // txtSecUnitQuantity
            // 
            this.txtSecUnitQuantity.Location = new System.Drawing.Point(473, 93);
            this.txtSecUnitQuantity.Margin = new System.Windows.Forms.Padding(1);
            this.txtSecUnitQuantity.Name = "txtSecUnitQuantity";
            this.txtSecUnitQuantity.Size = new System.Drawing.Size(88, 22);
            this.txtSecUnitQuantity.TabIndex = 24;
            this.txtSecUnitQuantity.Text = "0.00";
            this.txtSecUnitQuantity.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtSecUnitQuantity.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // btnSecUnit
            // 
            this.btnSecUnit.Location = new System.Drawing.Point(633, 93);
            this.btnSecUnit.Margin = new System.Windows.Forms.Padding(1);
            this.btnSecUnit.Name = "btnSecUnit";
            this.btnSecUnit.Size = new System.Drawing.Size(29, 22);
            this.btnSecUnit.TabIndex = 22;
            this.btnSecUnit.TabStop = false;
            this.btnSecUnit.Text = "...";
            this.btnSecUnit.Click += new System.EventHandler(this.btnSecUnit_Click);
            // 
            // txtLastProductFaniNo
            // 
            this.txtLastProductFaniNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtLastProductFaniNo.Location = new System.Drawing.Point(473, 117);
            this.txtLastProductFaniNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtLastProductFaniNo.Name = "txtLastProductFaniNo";
            this.txtLastProductFaniNo.ReadOnly = true;
            this.txtLastProductFaniNo.Size = new System.Drawing.Size(88, 22);
            this.txtLastProductFaniNo.TabIndex = 30;
            this.txtLastProductFaniNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSecUnitName_KeyDown);
            // 
            // txtScale
            // 
            this.txtScale.BackColor = System.Drawing.SystemColors.Window;
            this.txtScale.Location = new System.Drawing.Point(473, 69);
            this.txtScale.Margin = new System.Windows.Forms.Padding(1);
            this.txtScale.Name = "txtScale";
            this.txtScale.ReadOnly = true;
            this.txtScale.Size = new System.Drawing.Size(88, 22);
            this.txtScale.TabIndex = 15;
            this.txtScale.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSecUnitName_KeyDown);
            // 
            // txtFaniNo
            // 
            this.txtFaniNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtFaniNo.Location = new System.Drawing.Point(473, 45);
            this.txtFaniNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtFaniNo.Name = "txtFaniNo";
            this.txtFaniNo.ReadOnly = true;
            this.txtFaniNo.Size = new System.Drawing.Size(88, 22);
            this.txtFaniNo.TabIndex = 17;
            this.txtFaniNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSecUnitName_KeyDown);
            // 
            // txtSecUnitName
            // 
            this.txtSecUnitName.BackColor = System.Drawing.SystemColors.Window;
            this.txtSecUnitName.Location = new System.Drawing.Point(664, 93);
            this.txtSecUnitName.Margin = new System.Windows.Forms.Padding(1);
            this.txtSecUnitName.Name = "txtSecUnitName";
            this.txtSecUnitName.ReadOnly = true;
            this.txtSecUnitName.Size = new System.Drawing.Size(68, 22);
            this.txtSecUnitName.TabIndex = 21;
            this.txtSecUnitName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSecUnitName_KeyDown);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(734, 97);
            this.label33.Margin = new System.Windows.Forms.Padding(1);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(41, 14);
            this.label33.TabIndex = 20;
            this.label33.Text = "واحد 2";
            // 
            // btnInv
            // 
            this.btnInv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInv.Location = new System.Drawing.Point(790, 45);
            this.btnInv.Margin = new System.Windows.Forms.Padding(1);
            this.btnInv.Name = "btnInv";
            this.btnInv.Size = new System.Drawing.Size(28, 22);
            this.btnInv.TabIndex = 8;
            this.btnInv.TabStop = false;
            this.btnInv.Text = "...";
            this.btnInv.Click += new System.EventHandler(this.btnInv_Click);
            // 
            // txtInvName
            // 
            this.txtInvName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInvName.BackColor = System.Drawing.SystemColors.Window;
            this.txtInvName.Location = new System.Drawing.Point(664, 45);
            this.txtInvName.Margin = new System.Windows.Forms.Padding(1);
            this.txtInvName.Name = "txtInvName";
            this.txtInvName.ReadOnly = true;
            this.txtInvName.Size = new System.Drawing.Size(124, 22);
            this.txtInvName.TabIndex = 9;
            this.txtInvName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInv_KeyDown);
            // 
            // txtInvCode
            // 
            this.txtInvCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInvCode.BackColor = System.Drawing.SystemColors.Window;
            this.txtInvCode.Location = new System.Drawing.Point(820, 45);
            this.txtInvCode.Margin = new System.Windows.Forms.Padding(1);
            this.txtInvCode.Name = "txtInvCode";
            this.txtInvCode.ReadOnly = true;
            this.txtInvCode.Size = new System.Drawing.Size(160, 22);
            this.txtInvCode.TabIndex = 7;
            this.txtInvCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInv_KeyDown);
            // 
            // btnProductionOrder
            // 
            this.btnProductionOrder.Location = new System.Drawing.Point(245, 45);
            this.btnProductionOrder.Margin = new System.Windows.Forms.Padding(1);
            this.btnProductionOrder.Name = "btnProductionOrder";
            this.btnProductionOrder.Size = new System.Drawing.Size(30, 22);
            this.btnProductionOrder.TabIndex = 4;
            this.btnProductionOrder.TabStop = false;
            this.btnProductionOrder.Text = "...";
            this.btnProductionOrder.Click += new System.EventHandler(this.btnProductionOrder_Click);
            // 
            // btnUpdateQuantity
            // 
            this.btnUpdateQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdateQuantity.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Refresh;
            this.btnUpdateQuantity.Location = new System.Drawing.Point(790, 93);
            this.btnUpdateQuantity.Margin = new System.Windows.Forms.Padding(1);
            this.btnUpdateQuantity.Name = "btnUpdateQuantity";
            this.btnUpdateQuantity.Size = new System.Drawing.Size(28, 22);
            this.btnUpdateQuantity.TabIndex = 19;
            this.btnUpdateQuantity.TabStop = false;
            this.btnUpdateQuantity.Click += new System.EventHandler(this.btnUpdateQuantity_Click);
            // 
            // btnLastProduct
            // 
            this.btnLastProduct.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLastProduct.Location = new System.Drawing.Point(790, 117);
            this.btnLastProduct.Margin = new System.Windows.Forms.Padding(1);
            this.btnLastProduct.Name = "btnLastProduct";
            this.btnLastProduct.Size = new System.Drawing.Size(28, 22);
            this.btnLastProduct.TabIndex = 26;
            this.btnLastProduct.TabStop = false;
            this.btnLastProduct.Text = "...";
            this.btnLastProduct.Click += new System.EventHandler(this.btnLastProduct_Click);
            // 
            // btnKala
            // 
            this.btnKala.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnKala.Location = new System.Drawing.Point(790, 69);
            this.btnKala.Margin = new System.Windows.Forms.Padding(1);
            this.btnKala.Name = "btnKala";
            this.btnKala.Size = new System.Drawing.Size(28, 22);
            this.btnKala.TabIndex = 11;
            this.btnKala.TabStop = false;
            this.btnKala.Text = "...";
            this.btnKala.Click += new System.EventHandler(this.btnKala_Click);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(985, 97);
            this.label4.Margin = new System.Windows.Forms.Padding(1);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 14);
            this.label4.TabIndex = 16;
            this.label4.Text = "مقدار*";
            // 
            // txtCustName
            // 
            this.txtCustName.BackColor = System.Drawing.SystemColors.Window;
            this.txtCustName.Location = new System.Drawing.Point(11, 45);
            this.txtCustName.Margin = new System.Windows.Forms.Padding(1);
            this.txtCustName.Name = "txtCustName";
            this.txtCustName.ReadOnly = true;
            this.txtCustName.Size = new System.Drawing.Size(200, 22);
            this.txtCustName.TabIndex = 6;
            this.txtCustName.TabStop = false;
            // 
            // txtLastProductName
            // 
            this.txtLastProductName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLastProductName.BackColor = System.Drawing.SystemColors.Window;
            this.txtLastProductName.Location = new System.Drawing.Point(664, 117);
            this.txtLastProductName.Margin = new System.Windows.Forms.Padding(1);
            this.txtLastProductName.Name = "txtLastProductName";
            this.txtLastProductName.ReadOnly = true;
            this.txtLastProductName.Size = new System.Drawing.Size(124, 22);
            this.txtLastProductName.TabIndex = 27;
            this.txtLastProductName.TabStop = false;
            // 
            // txtKalaName
            // 
            this.txtKalaName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKalaName.BackColor = System.Drawing.SystemColors.Window;
            this.txtKalaName.Location = new System.Drawing.Point(664, 69);
            this.txtKalaName.Margin = new System.Windows.Forms.Padding(1);
            this.txtKalaName.Name = "txtKalaName";
            this.txtKalaName.ReadOnly = true;
            this.txtKalaName.Size = new System.Drawing.Size(124, 22);
            this.txtKalaName.TabIndex = 12;
            this.txtKalaName.TabStop = false;
            // 
            // txtFormulaDesc
            // 
            this.txtFormulaDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFormulaDesc.Location = new System.Drawing.Point(473, 141);
            this.txtFormulaDesc.Margin = new System.Windows.Forms.Padding(1);
            this.txtFormulaDesc.MaxLength = 500;
            this.txtFormulaDesc.Name = "txtFormulaDesc";
            this.txtFormulaDesc.Size = new System.Drawing.Size(507, 22);
            this.txtFormulaDesc.TabIndex = 2;
            // 
            // label25
            // 
            this.label25.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(981, 145);
            this.label25.Margin = new System.Windows.Forms.Padding(1);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(31, 14);
            this.label25.TabIndex = 1;
            this.label25.Text = "شرح";
            // 
            // txtFormulaName
            // 
            this.txtFormulaName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFormulaName.Location = new System.Drawing.Point(473, 21);
            this.txtFormulaName.Margin = new System.Windows.Forms.Padding(1);
            this.txtFormulaName.MaxLength = 50;
            this.txtFormulaName.Name = "txtFormulaName";
            this.txtFormulaName.Size = new System.Drawing.Size(270, 22);
            this.txtFormulaName.TabIndex = 2;
            // 
            // lblName
            // 
            this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(744, 25);
            this.lblName.Margin = new System.Windows.Forms.Padding(1);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(74, 14);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "عنوان فرمول*";
            // 
            // txtKalaUnitName
            // 
            this.txtKalaUnitName.BackColor = System.Drawing.SystemColors.Window;
            this.txtKalaUnitName.Location = new System.Drawing.Point(625, 69);
            this.txtKalaUnitName.Margin = new System.Windows.Forms.Padding(1);
            this.txtKalaUnitName.Name = "txtKalaUnitName";
            this.txtKalaUnitName.ReadOnly = true;
            this.txtKalaUnitName.Size = new System.Drawing.Size(37, 22);
            this.txtKalaUnitName.TabIndex = 13;
            this.txtKalaUnitName.TabStop = false;
            // 
            // txtProductionOrder
            // 
            this.txtProductionOrder.BackColor = System.Drawing.SystemColors.Window;
            this.txtProductionOrder.Location = new System.Drawing.Point(277, 45);
            this.txtProductionOrder.Margin = new System.Windows.Forms.Padding(1);
            this.txtProductionOrder.Name = "txtProductionOrder";
            this.txtProductionOrder.ReadOnly = true;
            this.txtProductionOrder.Size = new System.Drawing.Size(110, 22);
            this.txtProductionOrder.TabIndex = 3;
            this.txtProductionOrder.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtProductionOrder_KeyDown);
            // 
            // txtLastProductCode
            // 
            this.txtLastProductCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLastProductCode.BackColor = System.Drawing.SystemColors.Window;
            this.txtLastProductCode.Location = new System.Drawing.Point(820, 117);
            this.txtLastProductCode.Margin = new System.Windows.Forms.Padding(1);
            this.txtLastProductCode.Name = "txtLastProductCode";
            this.txtLastProductCode.ReadOnly = true;
            this.txtLastProductCode.Size = new System.Drawing.Size(160, 22);
            this.txtLastProductCode.TabIndex = 25;
            this.txtLastProductCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKalaNo_KeyDown);
            // 
            // txtKalaNo
            // 
            this.txtKalaNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKalaNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtKalaNo.Location = new System.Drawing.Point(820, 69);
            this.txtKalaNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtKalaNo.Name = "txtKalaNo";
            this.txtKalaNo.ReadOnly = true;
            this.txtKalaNo.Size = new System.Drawing.Size(160, 22);
            this.txtKalaNo.TabIndex = 10;
            this.txtKalaNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKalaNo_KeyDown);
            // 
            // label18
            // 
            this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(982, 121);
            this.label18.Margin = new System.Windows.Forms.Padding(1);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(76, 14);
            this.label18.TabIndex = 0;
            this.label18.Text = "محصول نهایی";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(983, 49);
            this.label2.Margin = new System.Windows.Forms.Padding(1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 14);
            this.label2.TabIndex = 0;
            this.label2.Text = "انبار*";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(983, 73);
            this.label1.Margin = new System.Windows.Forms.Padding(1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "کد محصول*";
            // 
            // txtFormulaCode
            // 
            this.txtFormulaCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFormulaCode.Location = new System.Drawing.Point(820, 21);
            this.txtFormulaCode.Margin = new System.Windows.Forms.Padding(1);
            this.txtFormulaCode.MaxLength = 20;
            this.txtFormulaCode.Name = "txtFormulaCode";
            this.txtFormulaCode.Size = new System.Drawing.Size(160, 22);
            this.txtFormulaCode.TabIndex = 0;
            // 
            // lblCode
            // 
            this.lblCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new System.Drawing.Point(982, 25);
            this.lblCode.Margin = new System.Windows.Forms.Padding(1);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(60, 14);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "کد فرمول*";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(559, 73);
            this.label6.Margin = new System.Windows.Forms.Padding(1);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 14);
            this.label6.TabIndex = 14;
            this.label6.Text = "وزن محصول";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(576, 97);
            this.label34.Margin = new System.Windows.Forms.Padding(1);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(40, 14);
            this.label34.TabIndex = 23;
            this.label34.Text = "مقدار2";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(576, 121);
            this.label32.Margin = new System.Windows.Forms.Padding(1);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(47, 14);
            this.label32.TabIndex = 29;
            this.label32.Text = "ش فنی";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(563, 49);
            this.label31.Margin = new System.Windows.Forms.Padding(1);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(87, 14);
            this.label31.TabIndex = 16;
            this.label31.Text = "ش فنی محصول";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(392, 145);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(62, 14);
            this.label19.TabIndex = 136;
            this.label19.Text = "مورد مصرف";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(392, 74);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(83, 13);
            this.label20.TabIndex = 129;
            this.label20.Text = "درخواست فروش";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(392, 121);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(76, 14);
            this.label21.TabIndex = 131;
            this.label21.Text = "مرکز / پروژه 2";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(392, 97);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(76, 14);
            this.label22.TabIndex = 130;
            this.label22.Text = "مرکز / پروژه 1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(388, 49);
            this.label3.Margin = new System.Windows.Forms.Padding(1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 14);
            this.label3.TabIndex = 0;
            this.label3.Text = "سفارش تولید";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.grdIngredients);
            this.groupBox3.Controls.Add(this.txtKalaIng);
            this.groupBox3.Location = new System.Drawing.Point(5, 165);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox3.Size = new System.Drawing.Size(1053, 152);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "مواد و اجزاء تشکیل دهنده";
            // 
            // grdIngredients
            // 
            this.grdIngredients.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdIngredients.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdIngredients.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdIngredients.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdIngredients.DataSource = this.IngredientsBS;
            this.grdIngredients.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdIngredients_DesignTimeLayout.LayoutString = resources.GetString("grdIngredients_DesignTimeLayout.LayoutString");
            this.grdIngredients.DesignTimeLayout = grdIngredients_DesignTimeLayout;
            this.grdIngredients.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.MoveToNextColumnOrCell;
            this.grdIngredients.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.grdIngredients.GroupByBoxVisible = false;
            this.grdIngredients.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdIngredients.Location = new System.Drawing.Point(3, 22);
            this.grdIngredients.Name = "grdIngredients";
            this.grdIngredients.RecordNavigator = true;
            this.grdIngredients.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdIngredients.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdIngredients.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdIngredients.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdIngredients.Size = new System.Drawing.Size(1047, 130);
            this.grdIngredients.TabIndex = 0;
            this.grdIngredients.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdIngredients.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdIngredients.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdIngredients.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdIngredients.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.grdIngredients.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdIngredients.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdIngredients.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdIngredients.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.grdIngredients_DeletingRecord);
            this.grdIngredients.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grdIngredients_CellEdited);
            this.grdIngredients.RecordsDeleted += new System.EventHandler(this.grdIngredients_RecordsDeleted);
            this.grdIngredients.RecordUpdated += new System.EventHandler(this.grdIngredients_RecordUpdated);
            this.grdIngredients.RecordAdded += new System.EventHandler(this.grdIngredients_RecordAdded);
            this.grdIngredients.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.grdIngredients_UpdatingRecord);
            this.grdIngredients.AddingRecord += new System.ComponentModel.CancelEventHandler(this.grdIngredients_AddingRecord);
            this.grdIngredients.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grdIngredients_ColumnButtonClick);
            this.grdIngredients.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.grdIngredients_InitCustomEdit);
            this.grdIngredients.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.grdIngredients_EndCustomEdit);
            this.grdIngredients.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdIngredients_KeyDown);
            // 
            // IngredientsBS
            // 
            this.IngredientsBS.DataSource = typeof(DORSANEX.IndustrialAccModel.IngredientsModel);
            // 
            // txtKalaIng
            // 
            this.txtKalaIng.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtKalaIng.Location = new System.Drawing.Point(369, 138);
            this.txtKalaIng.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtKalaIng.Name = "txtKalaIng";
            this.txtKalaIng.Size = new System.Drawing.Size(133, 22);
            this.txtKalaIng.TabIndex = 4;
            // 
            // btnIndexSAD
            // 
            this.btnIndexSAD.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIndexSAD.Font = new System.Drawing.Font("Tahoma", 7.25F);
            this.btnIndexSAD.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnIndexSAD.Location = new System.Drawing.Point(147, 158);
            this.btnIndexSAD.Name = "btnIndexSAD";
            this.btnIndexSAD.Size = new System.Drawing.Size(74, 26);
            this.btnIndexSAD.TabIndex = 0;
            this.btnIndexSAD.TabStop = false;
            this.btnIndexSAD.Text = "انتقال به درصد";
            this.btnIndexSAD.UseVisualStyleBackColor = true;
            this.btnIndexSAD.Click += new System.EventHandler(this.btnIndexSAD_Click);
            // 
            // grdLossProduct
            // 
            this.grdLossProduct.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdLossProduct.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdLossProduct.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdLossProduct.DataSource = this.LossProductBS;
            grdLossProduct_DesignTimeLayout.LayoutString = resources.GetString("grdLossProduct_DesignTimeLayout.LayoutString");
            this.grdLossProduct.DesignTimeLayout = grdLossProduct_DesignTimeLayout;
            this.grdLossProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdLossProduct.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.MoveToNextColumnOrCell;
            this.grdLossProduct.GroupByBoxVisible = false;
            this.grdLossProduct.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdLossProduct.Location = new System.Drawing.Point(3, 3);
            this.grdLossProduct.Name = "grdLossProduct";
            this.grdLossProduct.RecordNavigator = true;
            this.grdLossProduct.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdLossProduct.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdLossProduct.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdLossProduct.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdLossProduct.Size = new System.Drawing.Size(1042, 134);
            this.grdLossProduct.TabIndex = 3;
            this.grdLossProduct.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdLossProduct.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdLossProduct.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdLossProduct.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdLossProduct.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.grdLossProduct.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdLossProduct.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdLossProduct.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdLossProduct.DeletingRecords += new System.ComponentModel.CancelEventHandler(this.grdLossProduct_DeletingRecords);
            this.grdLossProduct.RecordsDeleted += new System.EventHandler(this.grdLossProduct_RecordsDeleted);
            this.grdLossProduct.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.grdLossProduct_UpdatingRecord);
            this.grdLossProduct.AddingRecord += new System.ComponentModel.CancelEventHandler(this.grdLossProduct_AddingRecord);
            this.grdLossProduct.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grdLossProduct_ColumnButtonClick);
            this.grdLossProduct.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.grdLossProduct_InitCustomEdit);
            this.grdLossProduct.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.grdLossProduct_EndCustomEdit);
            this.grdLossProduct.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdLossProduct_KeyDown);
            // 
            // LossProductBS
            // 
            this.LossProductBS.DataSource = typeof(DORSANEX.IndustrialAccModel.LossProductModel);
            // 
            // txtKalaLoss
            // 
            this.txtKalaLoss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtKalaLoss.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtKalaLoss.Location = new System.Drawing.Point(354, 110);
            this.txtKalaLoss.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtKalaLoss.Name = "txtKalaLoss";
            this.txtKalaLoss.Size = new System.Drawing.Size(133, 22);
            this.txtKalaLoss.TabIndex = 5;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Location = new System.Drawing.Point(3, 318);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tabControl1.RightToLeftLayout = true;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1056, 167);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(241)))), ((int)(((byte)(254)))));
            this.tabPage1.Controls.Add(this.grdLossProduct);
            this.tabPage1.Controls.Add(this.txtKalaLoss);
            this.tabPage1.Controls.Add(this.btnDelLoss);
            this.tabPage1.Controls.Add(this.btnEditLoss);
            this.tabPage1.Controls.Add(this.btnAddLoss);
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1048, 140);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "تخمین مقدار و مبلغ ضایعات";
            // 
            // btnDelLoss
            // 
            this.btnDelLoss.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Delete_Ctrl_Del;
            this.btnDelLoss.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDelLoss.Location = new System.Drawing.Point(615, 5);
            this.btnDelLoss.Name = "btnDelLoss";
            this.btnDelLoss.Size = new System.Drawing.Size(83, 26);
            this.btnDelLoss.TabIndex = 2;
            this.btnDelLoss.Text = "حذف";
            this.btnDelLoss.UseVisualStyleBackColor = true;
            this.btnDelLoss.Visible = false;
            // 
            // btnEditLoss
            // 
            this.btnEditLoss.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Edit_Crl_Enter;
            this.btnEditLoss.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEditLoss.Location = new System.Drawing.Point(704, 5);
            this.btnEditLoss.Name = "btnEditLoss";
            this.btnEditLoss.Size = new System.Drawing.Size(83, 26);
            this.btnEditLoss.TabIndex = 1;
            this.btnEditLoss.Text = "ویرایش";
            this.btnEditLoss.UseVisualStyleBackColor = true;
            this.btnEditLoss.Visible = false;
            // 
            // btnAddLoss
            // 
            this.btnAddLoss.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.New_Ctrl_Insert;
            this.btnAddLoss.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddLoss.Location = new System.Drawing.Point(793, 5);
            this.btnAddLoss.Name = "btnAddLoss";
            this.btnAddLoss.Size = new System.Drawing.Size(83, 26);
            this.btnAddLoss.TabIndex = 0;
            this.btnAddLoss.Text = "جدید";
            this.btnAddLoss.UseVisualStyleBackColor = true;
            this.btnAddLoss.Visible = false;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(241)))), ((int)(((byte)(254)))));
            this.tabPage2.Controls.Add(this.GrdWorkStation);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1048, 138);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "ایستگاه کاری فرمول ساخت";
            // 
            // GrdWorkStation
            // 
            this.GrdWorkStation.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdWorkStation.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdWorkStation.DataSource = this.FormulaToWorkStationBS;
            GrdWorkStation_DesignTimeLayout.LayoutString = resources.GetString("GrdWorkStation_DesignTimeLayout.LayoutString");
            this.GrdWorkStation.DesignTimeLayout = GrdWorkStation_DesignTimeLayout;
            this.GrdWorkStation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdWorkStation.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.MoveToNextColumnOrCell;
            this.GrdWorkStation.GroupByBoxVisible = false;
            this.GrdWorkStation.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdWorkStation.Location = new System.Drawing.Point(3, 3);
            this.GrdWorkStation.Name = "GrdWorkStation";
            this.GrdWorkStation.RecordNavigator = true;
            this.GrdWorkStation.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdWorkStation.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdWorkStation.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdWorkStation.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdWorkStation.Size = new System.Drawing.Size(1042, 132);
            this.GrdWorkStation.TabIndex = 4;
            this.GrdWorkStation.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdWorkStation.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdWorkStation.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdWorkStation.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdWorkStation.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdWorkStation.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdWorkStation.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdWorkStation.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.GrdWorkStation_DeletingRecord);
            this.GrdWorkStation.RecordsDeleted += new System.EventHandler(this.GrdWorkStation_RecordsDeleted);
            this.GrdWorkStation.RecordUpdated += new System.EventHandler(this.GrdWorkStation_RecordUpdated);
            this.GrdWorkStation.RecordAdded += new System.EventHandler(this.GrdWorkStation_RecordAdded);
            this.GrdWorkStation.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.GrdWorkStation_UpdatingRecord);
            this.GrdWorkStation.AddingRecord += new System.ComponentModel.CancelEventHandler(this.GrdWorkStation_AddingRecord);
            this.GrdWorkStation.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GrdWorkStation_ColumnButtonClick);
            this.GrdWorkStation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GrdWorkStation_KeyDown);
            // 
            // FormulaToWorkStationBS
            // 
            this.FormulaToWorkStationBS.DataSource = typeof(DORSANEX.IndustrialAccModel.FormulaToWorkStationModel);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(241)))), ((int)(((byte)(254)))));
            this.tabPage3.Controls.Add(this.GrdFormulaToCenterBase);
            this.tabPage3.Controls.Add(this.txtCbCode);
            this.tabPage3.Location = new System.Drawing.Point(4, 25);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(1048, 138);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "مرکز هزینه";
            // 
            // GrdFormulaToCenterBase
            // 
            this.GrdFormulaToCenterBase.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdFormulaToCenterBase.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdFormulaToCenterBase.DataSource = this.FormulaToCenterBaseBS;
            GrdFormulaToCenterBase_DesignTimeLayout.LayoutString = resources.GetString("GrdFormulaToCenterBase_DesignTimeLayout.LayoutString");
            this.GrdFormulaToCenterBase.DesignTimeLayout = GrdFormulaToCenterBase_DesignTimeLayout;
            this.GrdFormulaToCenterBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdFormulaToCenterBase.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.MoveToNextColumnOrCell;
            this.GrdFormulaToCenterBase.GroupByBoxVisible = false;
            this.GrdFormulaToCenterBase.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdFormulaToCenterBase.Location = new System.Drawing.Point(3, 3);
            this.GrdFormulaToCenterBase.Name = "GrdFormulaToCenterBase";
            this.GrdFormulaToCenterBase.RecordNavigator = true;
            this.GrdFormulaToCenterBase.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdFormulaToCenterBase.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdFormulaToCenterBase.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdFormulaToCenterBase.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdFormulaToCenterBase.Size = new System.Drawing.Size(1042, 132);
            this.GrdFormulaToCenterBase.TabIndex = 3;
            this.GrdFormulaToCenterBase.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdFormulaToCenterBase.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdFormulaToCenterBase.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdFormulaToCenterBase.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdFormulaToCenterBase.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdFormulaToCenterBase.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdFormulaToCenterBase.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdFormulaToCenterBase.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.GrdFormulaToCenterBase_DeletingRecord);
            this.GrdFormulaToCenterBase.RecordsDeleted += new System.EventHandler(this.GrdFormulaToCenterBase_RecordsDeleted);
            this.GrdFormulaToCenterBase.RecordUpdated += new System.EventHandler(this.GrdFormulaToCenterBase_RecordUpdated);
            this.GrdFormulaToCenterBase.RecordAdded += new System.EventHandler(this.GrdFormulaToCenterBase_RecordAdded);
            this.GrdFormulaToCenterBase.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.GrdFormulaToCenterBase_UpdatingRecord);
            this.GrdFormulaToCenterBase.AddingRecord += new System.ComponentModel.CancelEventHandler(this.GrdFormulaToCenterBase_AddingRecord);
            this.GrdFormulaToCenterBase.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GrdFormulaToCenterBase_ColumnButtonClick);
            this.GrdFormulaToCenterBase.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.GrdFormulaToCenterBase_InitCustomEdit);
            this.GrdFormulaToCenterBase.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.GrdFormulaToCenterBase_EndCustomEdit);
            this.GrdFormulaToCenterBase.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GrdFormulaToCenterBase_KeyDown);
            // 
            // FormulaToCenterBaseBS
            // 
            this.FormulaToCenterBaseBS.DataSource = typeof(DORSANEX.IndustrialAccModel.FormulaToCenterBaseModel);
            // 
            // txtCbCode
            // 
            this.txtCbCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCbCode.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(230)))));
            this.txtCbCode.Location = new System.Drawing.Point(496, 70);
            this.txtCbCode.Name = "txtCbCode";
            this.txtCbCode.Size = new System.Drawing.Size(81, 22);
            this.txtCbCode.TabIndex = 14;
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(241)))), ((int)(((byte)(254)))));
            this.tabPage4.Controls.Add(this.GrdCapsule);
            this.tabPage4.Location = new System.Drawing.Point(4, 25);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(1048, 138);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "بسته بندی";
            // 
            // GrdCapsule
            // 
            this.GrdCapsule.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdCapsule.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdCapsule.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdCapsule.DataSource = this.CapsuleBS;
            GrdCapsule_DesignTimeLayout.LayoutString = resources.GetString("GrdCapsule_DesignTimeLayout.LayoutString");
            this.GrdCapsule.DesignTimeLayout = GrdCapsule_DesignTimeLayout;
            this.GrdCapsule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdCapsule.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.MoveToNextColumnOrCell;
            this.GrdCapsule.GroupByBoxVisible = false;
            this.GrdCapsule.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdCapsule.Location = new System.Drawing.Point(3, 3);
            this.GrdCapsule.Name = "GrdCapsule";
            this.GrdCapsule.RecordNavigator = true;
            this.GrdCapsule.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdCapsule.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdCapsule.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdCapsule.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdCapsule.Size = new System.Drawing.Size(1042, 132);
            this.GrdCapsule.TabIndex = 1;
            this.GrdCapsule.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdCapsule.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdCapsule.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdCapsule.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdCapsule.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdCapsule.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdCapsule.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdCapsule.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdCapsule.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.GrdCapsule_DeletingRecord);
            this.GrdCapsule.RecordsDeleted += new System.EventHandler(this.GrdCapsule_RecordsDeleted);
            this.GrdCapsule.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.GrdCapsule_UpdatingRecord);
            this.GrdCapsule.AddingRecord += new System.ComponentModel.CancelEventHandler(this.GrdCapsule_AddingRecord);
            this.GrdCapsule.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GrdCapsule_ColumnButtonClick);
            this.GrdCapsule.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.GrdCapsule_InitCustomEdit);
            this.GrdCapsule.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.GrdCapsule_EndCustomEdit);
            this.GrdCapsule.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GrdCapsule_KeyDown);
            // 
            // CapsuleBS
            // 
            this.CapsuleBS.DataSource = typeof(DORSANEX.IndustrialAccModel.CapsuleModel);
            // 
            // tabPage5
            // 
            this.tabPage5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(241)))), ((int)(((byte)(254)))));
            this.tabPage5.Controls.Add(this.GrdQualityControl);
            this.tabPage5.Location = new System.Drawing.Point(4, 25);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(1048, 138);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "کنترل کیفی";
            // 
            // GrdQualityControl
            // 
            this.GrdQualityControl.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdQualityControl.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdQualityControl.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdQualityControl.DataSource = this.QualityControlBS;
            GrdQualityControl_DesignTimeLayout.LayoutString = resources.GetString("GrdQualityControl_DesignTimeLayout.LayoutString");
            this.GrdQualityControl.DesignTimeLayout = GrdQualityControl_DesignTimeLayout;
            this.GrdQualityControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdQualityControl.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.MoveToNextColumnOrCell;
            this.GrdQualityControl.GroupByBoxVisible = false;
            this.GrdQualityControl.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdQualityControl.Location = new System.Drawing.Point(3, 3);
            this.GrdQualityControl.Name = "GrdQualityControl";
            this.GrdQualityControl.RecordNavigator = true;
            this.GrdQualityControl.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdQualityControl.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdQualityControl.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdQualityControl.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdQualityControl.Size = new System.Drawing.Size(1042, 132);
            this.GrdQualityControl.TabIndex = 2;
            this.GrdQualityControl.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdQualityControl.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdQualityControl.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdQualityControl.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdQualityControl.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdQualityControl.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdQualityControl.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdQualityControl.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.GrdQualityControl_DeletingRecord);
            this.GrdQualityControl.RecordsDeleted += new System.EventHandler(this.GrdQualityControl_RecordsDeleted);
            this.GrdQualityControl.RecordUpdated += new System.EventHandler(this.GrdQualityControl_RecordUpdated);
            this.GrdQualityControl.RecordAdded += new System.EventHandler(this.GrdQualityControl_RecordAdded);
            this.GrdQualityControl.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.GrdQualityControl_UpdatingRecord);
            this.GrdQualityControl.AddingRecord += new System.ComponentModel.CancelEventHandler(this.GrdQualityControl_AddingRecord);
            // 
            // QualityControlBS
            // 
            this.QualityControlBS.DataSource = typeof(DORSANEX.IndustrialAccModel.QualityControlModel);
            // 
            // InvBS
            // 
            this.InvBS.DataSource = typeof(Inventory.Entity.InvModel);
            // 
            // FormFormula
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1066, 552);
            this.Controls.Add(this.btnIndexSAD);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Name = "FormFormula";
            this.Text = "تعریف فرمول ساخت";
            this.Load += new System.EventHandler(this.FormFormula_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormFormula_KeyDown);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdIngredients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IngredientsBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdLossProduct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LossProductBS)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GrdWorkStation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormulaToWorkStationBS)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdFormulaToCenterBase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormulaToCenterBaseBS)).EndInit();
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GrdCapsule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CapsuleBS)).EndInit();
            this.tabPage5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GrdQualityControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QualityControlBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.InvBS)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
