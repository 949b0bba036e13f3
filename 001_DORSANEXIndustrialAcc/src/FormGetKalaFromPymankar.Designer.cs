namespace DORSANEX.IndustrialAcc
{
    partial class FormGetKalaFromPymankar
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormGetKalaFromPymankar));
            Janus.Windows.GridEX.GridEXLayout GrdKalaName_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GrdInvName_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GrdService_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.GetKalaFromPymankarlossBS = new System.Windows.Forms.BindingSource(this.components);
            this.GetKalaFromPymankarIngBS = new System.Windows.Forms.BindingSource(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.GrdKalaName = new Janus.Windows.GridEX.GridEX();
            this.GrdInvName = new Janus.Windows.GridEX.GridEX();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnFormula = new System.Windows.Forms.Button();
            this.txtInvName = new System.Windows.Forms.TextBox();
            this.txtQuantity = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.txtKalaNo = new System.Windows.Forms.TextBox();
            this.txtInvCode = new System.Windows.Forms.TextBox();
            this.btnProduct = new System.Windows.Forms.Button();
            this.btnInv = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtRemainQuantity = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label21 = new System.Windows.Forms.Label();
            this.txtSendRemainQuantity = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txtSumBeforeQuantity = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtSendAtfNo = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.TxtSendDate = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtSendNo = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtFaniNo = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.txtFormulaCode = new System.Windows.Forms.TextBox();
            this.txtSendQuantity = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.txtSend = new System.Windows.Forms.Label();
            this.txtKalaUnitName = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtCustName = new System.Windows.Forms.TextBox();
            this.txtKalaName = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtInvPeymankar = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFormulaName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnSendNo = new System.Windows.Forms.Button();
            this.txtOrder = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtPeymankarName = new System.Windows.Forms.TextBox();
            this.txtRegDate = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txtPeymankarCode = new System.Windows.Forms.TextBox();
            this.btnSrchTafzil = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtAtfNo = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtGetKalaFromPymankarDate = new System.Windows.Forms.TextBox();
            this.txtNo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.txtKalaIngNo = new System.Windows.Forms.TextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.txtKalaLossNo = new System.Windows.Forms.TextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.GrdService = new Janus.Windows.GridEX.GridEX();
            this.GetKalaFromPymankarServiceBS = new System.Windows.Forms.BindingSource(this.components);
            this.txtCodeSrv = new System.Windows.Forms.TextBox();
            this.btnDelSendNo = new System.Windows.Forms.Button();
            this.btnDelFormula = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.GetKalaFromPymankarlossBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GetKalaFromPymankarIngBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GrdKalaName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GrdInvName)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdService)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GetKalaFromPymankarServiceBS)).BeginInit();
            this.SuspendLayout();
            // 
            // GetKalaFromPymankarlossBS
            // 
            this.GetKalaFromPymankarlossBS.DataSource = typeof(DORSANEX.IndustrialAccModel.GetKalaFromPymankarLossModel);
            // 
            // GetKalaFromPymankarIngBS
            // 
            this.GetKalaFromPymankarIngBS.DataSource = typeof(DORSANEX.IndustrialAccModel.GetKalaFromPymankarIngModel);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(830, 19);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 29);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "انصراف";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Image = ((System.Drawing.Image)(resources.GetObject("btnOk.Image")));
            this.btnOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOk.Location = new System.Drawing.Point(919, 19);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(83, 29);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "ذخيره";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // GrdKalaName
            // 
            this.GrdKalaName.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdKalaName.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdKalaName.AutoEdit = true;
            this.GrdKalaName.DataSource = this.GetKalaFromPymankarIngBS;
            GrdKalaName_DesignTimeLayout.LayoutString = resources.GetString("GrdKalaName_DesignTimeLayout.LayoutString");
            this.GrdKalaName.DesignTimeLayout = GrdKalaName_DesignTimeLayout;
            this.GrdKalaName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdKalaName.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.GrdKalaName.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdKalaName.GroupByBoxVisible = false;
            this.GrdKalaName.HeaderFormatStyle.Font = new System.Drawing.Font("Tahoma", 9F);
            this.GrdKalaName.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdKalaName.Location = new System.Drawing.Point(3, 3);
            this.GrdKalaName.Name = "GrdKalaName";
            this.GrdKalaName.RecordNavigator = true;
            this.GrdKalaName.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdKalaName.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdKalaName.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdKalaName.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdKalaName.Size = new System.Drawing.Size(1004, 164);
            this.GrdKalaName.TabIndex = 0;
            this.GrdKalaName.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdKalaName.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdKalaName.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdKalaName.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdKalaName.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdKalaName.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.GrdKalaName.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.GrdKalaName.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.GrdKalaName.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.GrdKalaName_DeletingRecord);
            this.GrdKalaName.RecordsDeleted += new System.EventHandler(this.GrdKalaName_RecordsDeleted);
            this.GrdKalaName.AddingRecord += new System.ComponentModel.CancelEventHandler(this.GrdKalaName_AddingRecord);
            this.GrdKalaName.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GrdKalaName_ColumnButtonClick);
            this.GrdKalaName.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.GrdKalaName_InitCustomEdit);
            this.GrdKalaName.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.GrdKalaName_EndCustomEdit);
            this.GrdKalaName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GrdKalaName_KeyDown);
            // 
            // GrdInvName
            // 
            this.GrdInvName.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdInvName.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdInvName.AutoEdit = true;
            this.GrdInvName.DataSource = this.GetKalaFromPymankarlossBS;
            GrdInvName_DesignTimeLayout.LayoutString = resources.GetString("GrdInvName_DesignTimeLayout.LayoutString");
            this.GrdInvName.DesignTimeLayout = GrdInvName_DesignTimeLayout;
            this.GrdInvName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdInvName.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.GrdInvName.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdInvName.GroupByBoxVisible = false;
            this.GrdInvName.HeaderFormatStyle.Font = new System.Drawing.Font("Tahoma", 9F);
            this.GrdInvName.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdInvName.Location = new System.Drawing.Point(3, 3);
            this.GrdInvName.Name = "GrdInvName";
            this.GrdInvName.RecordNavigator = true;
            this.GrdInvName.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdInvName.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdInvName.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdInvName.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdInvName.Size = new System.Drawing.Size(1004, 164);
            this.GrdInvName.TabIndex = 5;
            this.GrdInvName.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdInvName.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdInvName.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdInvName.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdInvName.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdInvName.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.GrdInvName.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.GrdInvName.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.GrdInvName.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.GrdInvName_DeletingRecord);
            this.GrdInvName.RecordsDeleted += new System.EventHandler(this.GrdInvName_RecordsDeleted);
            this.GrdInvName.AddingRecord += new System.ComponentModel.CancelEventHandler(this.GrdInvName_AddingRecord);
            this.GrdInvName.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GrdInvName_ColumnButtonClick);
            this.GrdInvName.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.GrdInvName_InitCustomEdit);
            this.GrdInvName.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.GrdInvName_EndCustomEdit);
            this.GrdInvName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GrdInvName_KeyDown);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnFormula);
            this.groupBox2.Controls.Add(this.txtInvName);
            this.groupBox2.Controls.Add(this.txtQuantity);
            this.groupBox2.Controls.Add(this.txtKalaNo);
            this.groupBox2.Controls.Add(this.txtInvCode);
            this.groupBox2.Controls.Add(this.btnProduct);
            this.groupBox2.Controls.Add(this.btnInv);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.txtRemainQuantity);
            this.groupBox2.Controls.Add(this.label21);
            this.groupBox2.Controls.Add(this.txtSendRemainQuantity);
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.txtSumBeforeQuantity);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.txtSendAtfNo);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.TxtSendDate);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.txtSendNo);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.txtFaniNo);
            this.groupBox2.Controls.Add(this.label29);
            this.groupBox2.Controls.Add(this.txtFormulaCode);
            this.groupBox2.Controls.Add(this.txtSendQuantity);
            this.groupBox2.Controls.Add(this.txtSend);
            this.groupBox2.Controls.Add(this.txtKalaUnitName);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.txtCustName);
            this.groupBox2.Controls.Add(this.txtKalaName);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.txtInvPeymankar);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.txtFormulaName);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.btnDelFormula);
            this.groupBox2.Controls.Add(this.btnDelSendNo);
            this.groupBox2.Controls.Add(this.btnSendNo);
            this.groupBox2.Controls.Add(this.txtOrder);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 82);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1018, 176);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // btnFormula
            // 
            this.btnFormula.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFormula.Location = new System.Drawing.Point(718, 46);
            this.btnFormula.Margin = new System.Windows.Forms.Padding(1);
            this.btnFormula.Name = "btnFormula";
            this.btnFormula.Size = new System.Drawing.Size(28, 25);
            this.btnFormula.TabIndex = 36;
            this.btnFormula.TabStop = false;
            this.btnFormula.Text = "...";
            this.btnFormula.UseVisualStyleBackColor = true;
            this.btnFormula.Click += new System.EventHandler(this.btnFormula_Click);
            // 
            // txtInvName
            // 
            this.txtInvName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInvName.BackColor = System.Drawing.SystemColors.Window;
            this.txtInvName.Location = new System.Drawing.Point(333, 97);
            this.txtInvName.Margin = new System.Windows.Forms.Padding(1);
            this.txtInvName.Name = "txtInvName";
            this.txtInvName.ReadOnly = true;
            this.txtInvName.Size = new System.Drawing.Size(355, 23);
            this.txtInvName.TabIndex = 13;
            this.txtInvName.TabStop = false;
            // 
            // txtQuantity
            // 
            this.txtQuantity.FormatString = "N0";
            this.txtQuantity.Location = new System.Drawing.Point(79, 122);
            this.txtQuantity.Margin = new System.Windows.Forms.Padding(1);
            this.txtQuantity.Name = "txtQuantity";
            this.txtQuantity.Size = new System.Drawing.Size(111, 23);
            this.txtQuantity.TabIndex = 16;
            this.txtQuantity.Text = "0";
            this.txtQuantity.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtQuantity.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.txtQuantity.TextChanged += new System.EventHandler(this.txtQuantity_TextChanged);
            this.txtQuantity.Enter += new System.EventHandler(this.txtQuantity_Enter);
            this.txtQuantity.Leave += new System.EventHandler(this.txtQuantity_Leave);
            // 
            // txtKalaNo
            // 
            this.txtKalaNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKalaNo.BackColor = System.Drawing.Color.White;
            this.txtKalaNo.Location = new System.Drawing.Point(720, 122);
            this.txtKalaNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtKalaNo.Name = "txtKalaNo";
            this.txtKalaNo.ReadOnly = true;
            this.txtKalaNo.Size = new System.Drawing.Size(205, 23);
            this.txtKalaNo.TabIndex = 14;
            this.txtKalaNo.TabStop = false;
            this.txtKalaNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInvCode_KeyDown);
            // 
            // txtInvCode
            // 
            this.txtInvCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInvCode.BackColor = System.Drawing.Color.White;
            this.txtInvCode.Location = new System.Drawing.Point(720, 97);
            this.txtInvCode.Margin = new System.Windows.Forms.Padding(1);
            this.txtInvCode.Name = "txtInvCode";
            this.txtInvCode.ReadOnly = true;
            this.txtInvCode.Size = new System.Drawing.Size(205, 23);
            this.txtInvCode.TabIndex = 11;
            this.txtInvCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtInvCode_KeyDown);
            // 
            // btnProduct
            // 
            this.btnProduct.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnProduct.Location = new System.Drawing.Point(690, 121);
            this.btnProduct.Margin = new System.Windows.Forms.Padding(1);
            this.btnProduct.Name = "btnProduct";
            this.btnProduct.Size = new System.Drawing.Size(28, 25);
            this.btnProduct.TabIndex = 12;
            this.btnProduct.TabStop = false;
            this.btnProduct.Text = "...";
            this.btnProduct.UseVisualStyleBackColor = true;
            this.btnProduct.Click += new System.EventHandler(this.btnProduct_Click);
            // 
            // btnInv
            // 
            this.btnInv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnInv.Location = new System.Drawing.Point(690, 96);
            this.btnInv.Margin = new System.Windows.Forms.Padding(1);
            this.btnInv.Name = "btnInv";
            this.btnInv.Size = new System.Drawing.Size(28, 25);
            this.btnInv.TabIndex = 12;
            this.btnInv.TabStop = false;
            this.btnInv.Text = "...";
            this.btnInv.UseVisualStyleBackColor = true;
            this.btnInv.Click += new System.EventHandler(this.btnInv_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(194, 150);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(71, 16);
            this.label9.TabIndex = 35;
            this.label9.Text = "مانده نهایی";
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(929, 100);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(28, 16);
            this.label12.TabIndex = 23;
            this.label12.Text = "انبار";
            // 
            // txtRemainQuantity
            // 
            this.txtRemainQuantity.FormatString = "N0";
            this.txtRemainQuantity.Location = new System.Drawing.Point(79, 147);
            this.txtRemainQuantity.Margin = new System.Windows.Forms.Padding(1);
            this.txtRemainQuantity.Name = "txtRemainQuantity";
            this.txtRemainQuantity.ReadOnly = true;
            this.txtRemainQuantity.Size = new System.Drawing.Size(111, 23);
            this.txtRemainQuantity.TabIndex = 19;
            this.txtRemainQuantity.TabStop = false;
            this.txtRemainQuantity.Text = "0";
            this.txtRemainQuantity.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtRemainQuantity.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(194, 125);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(130, 16);
            this.label21.TabIndex = 34;
            this.label21.Text = "تعداد دریافتی این نوبت";
            // 
            // txtSendRemainQuantity
            // 
            this.txtSendRemainQuantity.FormatString = "N0";
            this.txtSendRemainQuantity.Location = new System.Drawing.Point(79, 97);
            this.txtSendRemainQuantity.Margin = new System.Windows.Forms.Padding(1);
            this.txtSendRemainQuantity.Name = "txtSendRemainQuantity";
            this.txtSendRemainQuantity.ReadOnly = true;
            this.txtSendRemainQuantity.Size = new System.Drawing.Size(111, 23);
            this.txtSendRemainQuantity.TabIndex = 10;
            this.txtSendRemainQuantity.TabStop = false;
            this.txtSendRemainQuantity.Text = "0";
            this.txtSendRemainQuantity.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtSendRemainQuantity.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(194, 100);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(65, 16);
            this.label20.TabIndex = 33;
            this.label20.Text = "تعداد مانده";
            // 
            // txtSumBeforeQuantity
            // 
            this.txtSumBeforeQuantity.FormatString = "N0";
            this.txtSumBeforeQuantity.Location = new System.Drawing.Point(79, 72);
            this.txtSumBeforeQuantity.Margin = new System.Windows.Forms.Padding(1);
            this.txtSumBeforeQuantity.Name = "txtSumBeforeQuantity";
            this.txtSumBeforeQuantity.ReadOnly = true;
            this.txtSumBeforeQuantity.Size = new System.Drawing.Size(111, 23);
            this.txtSumBeforeQuantity.TabIndex = 7;
            this.txtSumBeforeQuantity.TabStop = false;
            this.txtSumBeforeQuantity.Text = "0";
            this.txtSumBeforeQuantity.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtSumBeforeQuantity.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(193, 75);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(111, 16);
            this.label19.TabIndex = 32;
            this.label19.Text = "تعداد دریافتی قبلی";
            // 
            // txtSendAtfNo
            // 
            this.txtSendAtfNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtSendAtfNo.Location = new System.Drawing.Point(333, 22);
            this.txtSendAtfNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtSendAtfNo.Name = "txtSendAtfNo";
            this.txtSendAtfNo.ReadOnly = true;
            this.txtSendAtfNo.Size = new System.Drawing.Size(89, 23);
            this.txtSendAtfNo.TabIndex = 3;
            this.txtSendAtfNo.TabStop = false;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(426, 25);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(73, 16);
            this.label18.TabIndex = 30;
            this.label18.Text = "عطف ارسال";
            // 
            // TxtSendDate
            // 
            this.TxtSendDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtSendDate.BackColor = System.Drawing.SystemColors.Window;
            this.TxtSendDate.Location = new System.Drawing.Point(507, 22);
            this.TxtSendDate.Margin = new System.Windows.Forms.Padding(1);
            this.TxtSendDate.Name = "TxtSendDate";
            this.TxtSendDate.ReadOnly = true;
            this.TxtSendDate.Size = new System.Drawing.Size(89, 23);
            this.TxtSendDate.TabIndex = 2;
            this.TxtSendDate.TabStop = false;
            // 
            // label17
            // 
            this.label17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(600, 25);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(70, 16);
            this.label17.TabIndex = 26;
            this.label17.Text = "تاریخ ارسال";
            // 
            // txtSendNo
            // 
            this.txtSendNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSendNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtSendNo.Location = new System.Drawing.Point(748, 22);
            this.txtSendNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtSendNo.Name = "txtSendNo";
            this.txtSendNo.ReadOnly = true;
            this.txtSendNo.Size = new System.Drawing.Size(177, 23);
            this.txtSendNo.TabIndex = 0;
            this.txtSendNo.TabStop = false;
            this.txtSendNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtSendNo_KeyDown);
            // 
            // label16
            // 
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(928, 25);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(80, 16);
            this.label16.TabIndex = 20;
            this.label16.Text = "شماره ارسال";
            // 
            // txtFaniNo
            // 
            this.txtFaniNo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFaniNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtFaniNo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.txtFaniNo.Location = new System.Drawing.Point(333, 147);
            this.txtFaniNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtFaniNo.Name = "txtFaniNo";
            this.txtFaniNo.ReadOnly = true;
            this.txtFaniNo.Size = new System.Drawing.Size(263, 22);
            this.txtFaniNo.TabIndex = 18;
            this.txtFaniNo.TabStop = false;
            // 
            // label29
            // 
            this.label29.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label29.Location = new System.Drawing.Point(600, 151);
            this.label29.Margin = new System.Windows.Forms.Padding(2);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(65, 14);
            this.label29.TabIndex = 29;
            this.label29.Text = "شماره فنی";
            // 
            // txtFormulaCode
            // 
            this.txtFormulaCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFormulaCode.BackColor = System.Drawing.SystemColors.Window;
            this.txtFormulaCode.Location = new System.Drawing.Point(748, 47);
            this.txtFormulaCode.Margin = new System.Windows.Forms.Padding(1);
            this.txtFormulaCode.Name = "txtFormulaCode";
            this.txtFormulaCode.ReadOnly = true;
            this.txtFormulaCode.Size = new System.Drawing.Size(177, 23);
            this.txtFormulaCode.TabIndex = 5;
            this.txtFormulaCode.TabStop = false;
            // 
            // txtSendQuantity
            // 
            this.txtSendQuantity.FormatString = "N0";
            this.txtSendQuantity.Location = new System.Drawing.Point(79, 47);
            this.txtSendQuantity.Margin = new System.Windows.Forms.Padding(1);
            this.txtSendQuantity.Name = "txtSendQuantity";
            this.txtSendQuantity.ReadOnly = true;
            this.txtSendQuantity.Size = new System.Drawing.Size(111, 23);
            this.txtSendQuantity.TabIndex = 4;
            this.txtSendQuantity.TabStop = false;
            this.txtSendQuantity.Text = "0";
            this.txtSendQuantity.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtSendQuantity.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // txtSend
            // 
            this.txtSend.AutoSize = true;
            this.txtSend.Location = new System.Drawing.Point(194, 50);
            this.txtSend.Name = "txtSend";
            this.txtSend.Size = new System.Drawing.Size(70, 16);
            this.txtSend.TabIndex = 31;
            this.txtSend.Text = "تعداد ارسال";
            // 
            // txtKalaUnitName
            // 
            this.txtKalaUnitName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKalaUnitName.BackColor = System.Drawing.SystemColors.Window;
            this.txtKalaUnitName.Location = new System.Drawing.Point(720, 147);
            this.txtKalaUnitName.Margin = new System.Windows.Forms.Padding(1);
            this.txtKalaUnitName.Name = "txtKalaUnitName";
            this.txtKalaUnitName.ReadOnly = true;
            this.txtKalaUnitName.Size = new System.Drawing.Size(205, 23);
            this.txtKalaUnitName.TabIndex = 17;
            this.txtKalaUnitName.TabStop = false;
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(929, 150);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(31, 16);
            this.label8.TabIndex = 25;
            this.label8.Text = "واحد";
            // 
            // txtCustName
            // 
            this.txtCustName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustName.BackColor = System.Drawing.SystemColors.Window;
            this.txtCustName.Location = new System.Drawing.Point(333, 72);
            this.txtCustName.Margin = new System.Windows.Forms.Padding(1);
            this.txtCustName.Name = "txtCustName";
            this.txtCustName.ReadOnly = true;
            this.txtCustName.Size = new System.Drawing.Size(263, 23);
            this.txtCustName.TabIndex = 9;
            this.txtCustName.TabStop = false;
            // 
            // txtKalaName
            // 
            this.txtKalaName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtKalaName.BackColor = System.Drawing.SystemColors.Window;
            this.txtKalaName.Location = new System.Drawing.Point(333, 122);
            this.txtKalaName.Margin = new System.Windows.Forms.Padding(1);
            this.txtKalaName.Name = "txtKalaName";
            this.txtKalaName.ReadOnly = true;
            this.txtKalaName.Size = new System.Drawing.Size(355, 23);
            this.txtKalaName.TabIndex = 15;
            this.txtKalaName.TabStop = false;
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(929, 125);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 16);
            this.label7.TabIndex = 24;
            this.label7.Text = "محصول";
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(600, 75);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(69, 16);
            this.label6.TabIndex = 28;
            this.label6.Text = "نام مشتری";
            // 
            // txtInvPeymankar
            // 
            this.txtInvPeymankar.BackColor = System.Drawing.SystemColors.Window;
            this.txtInvPeymankar.Location = new System.Drawing.Point(10, 22);
            this.txtInvPeymankar.Margin = new System.Windows.Forms.Padding(1);
            this.txtInvPeymankar.Name = "txtInvPeymankar";
            this.txtInvPeymankar.ReadOnly = true;
            this.txtInvPeymankar.Size = new System.Drawing.Size(180, 23);
            this.txtInvPeymankar.TabIndex = 6;
            this.txtInvPeymankar.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(194, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 16);
            this.label1.TabIndex = 27;
            this.label1.Text = "انبار پیمانکار";
            // 
            // txtFormulaName
            // 
            this.txtFormulaName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFormulaName.BackColor = System.Drawing.SystemColors.Window;
            this.txtFormulaName.Location = new System.Drawing.Point(333, 47);
            this.txtFormulaName.Margin = new System.Windows.Forms.Padding(1);
            this.txtFormulaName.Name = "txtFormulaName";
            this.txtFormulaName.ReadOnly = true;
            this.txtFormulaName.Size = new System.Drawing.Size(263, 23);
            this.txtFormulaName.TabIndex = 6;
            this.txtFormulaName.TabStop = false;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(600, 50);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(58, 16);
            this.label5.TabIndex = 27;
            this.label5.Text = "نام فرمول";
            // 
            // btnSendNo
            // 
            this.btnSendNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendNo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSendNo.Location = new System.Drawing.Point(718, 21);
            this.btnSendNo.Margin = new System.Windows.Forms.Padding(1);
            this.btnSendNo.Name = "btnSendNo";
            this.btnSendNo.Size = new System.Drawing.Size(28, 25);
            this.btnSendNo.TabIndex = 1;
            this.btnSendNo.TabStop = false;
            this.btnSendNo.Text = "...";
            this.btnSendNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSendNo.UseVisualStyleBackColor = true;
            this.btnSendNo.Click += new System.EventHandler(this.btnSendNo_Click);
            // 
            // txtOrder
            // 
            this.txtOrder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOrder.BackColor = System.Drawing.SystemColors.Window;
            this.txtOrder.Location = new System.Drawing.Point(720, 72);
            this.txtOrder.Margin = new System.Windows.Forms.Padding(1);
            this.txtOrder.Name = "txtOrder";
            this.txtOrder.ReadOnly = true;
            this.txtOrder.Size = new System.Drawing.Size(205, 23);
            this.txtOrder.TabIndex = 8;
            this.txtOrder.TabStop = false;
            // 
            // label14
            // 
            this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(929, 75);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(82, 16);
            this.label14.TabIndex = 22;
            this.label14.Text = "سفارش تولید";
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(928, 50);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(80, 16);
            this.label15.TabIndex = 21;
            this.label15.Text = "فرمول ساخت";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtPeymankarName);
            this.groupBox1.Controls.Add(this.txtRegDate);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.txtPeymankarCode);
            this.groupBox1.Controls.Add(this.btnSrchTafzil);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtAtfNo);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.txtGetKalaFromPymankarDate);
            this.groupBox1.Controls.Add(this.txtNo);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1018, 82);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // txtPeymankarName
            // 
            this.txtPeymankarName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPeymankarName.BackColor = System.Drawing.SystemColors.Window;
            this.txtPeymankarName.Location = new System.Drawing.Point(333, 49);
            this.txtPeymankarName.Margin = new System.Windows.Forms.Padding(1);
            this.txtPeymankarName.Name = "txtPeymankarName";
            this.txtPeymankarName.ReadOnly = true;
            this.txtPeymankarName.Size = new System.Drawing.Size(355, 23);
            this.txtPeymankarName.TabIndex = 5;
            this.txtPeymankarName.TabStop = false;
            // 
            // txtRegDate
            // 
            this.txtRegDate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.txtRegDate.Location = new System.Drawing.Point(79, 49);
            this.txtRegDate.Margin = new System.Windows.Forms.Padding(1);
            this.txtRegDate.Name = "txtRegDate";
            this.txtRegDate.Size = new System.Drawing.Size(111, 23);
            this.txtRegDate.TabIndex = 6;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(195, 52);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(58, 16);
            this.label11.TabIndex = 11;
            this.label11.Text = "تاریخ ثبت";
            // 
            // txtPeymankarCode
            // 
            this.txtPeymankarCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPeymankarCode.BackColor = System.Drawing.Color.White;
            this.txtPeymankarCode.Location = new System.Drawing.Point(720, 49);
            this.txtPeymankarCode.Margin = new System.Windows.Forms.Padding(1);
            this.txtPeymankarCode.Name = "txtPeymankarCode";
            this.txtPeymankarCode.ReadOnly = true;
            this.txtPeymankarCode.Size = new System.Drawing.Size(205, 23);
            this.txtPeymankarCode.TabIndex = 3;
            this.txtPeymankarCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPeymankarCode_KeyDown);
            // 
            // btnSrchTafzil
            // 
            this.btnSrchTafzil.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSrchTafzil.Location = new System.Drawing.Point(690, 48);
            this.btnSrchTafzil.Margin = new System.Windows.Forms.Padding(1);
            this.btnSrchTafzil.Name = "btnSrchTafzil";
            this.btnSrchTafzil.Size = new System.Drawing.Size(28, 25);
            this.btnSrchTafzil.TabIndex = 4;
            this.btnSrchTafzil.TabStop = false;
            this.btnSrchTafzil.Text = "...";
            this.btnSrchTafzil.UseVisualStyleBackColor = true;
            this.btnSrchTafzil.Click += new System.EventHandler(this.btnSrchTafzil_Click);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(929, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 16);
            this.label4.TabIndex = 8;
            this.label4.Text = "پیمانکار";
            // 
            // txtAtfNo
            // 
            this.txtAtfNo.Location = new System.Drawing.Point(333, 22);
            this.txtAtfNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtAtfNo.MaxLength = 10;
            this.txtAtfNo.Name = "txtAtfNo";
            this.txtAtfNo.Size = new System.Drawing.Size(102, 23);
            this.txtAtfNo.TabIndex = 1;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(441, 25);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(36, 16);
            this.label13.TabIndex = 9;
            this.label13.Text = "عطف";
            // 
            // txtGetKalaFromPymankarDate
            // 
            this.txtGetKalaFromPymankarDate.Location = new System.Drawing.Point(79, 22);
            this.txtGetKalaFromPymankarDate.Margin = new System.Windows.Forms.Padding(1);
            this.txtGetKalaFromPymankarDate.Name = "txtGetKalaFromPymankarDate";
            this.txtGetKalaFromPymankarDate.Size = new System.Drawing.Size(111, 23);
            this.txtGetKalaFromPymankarDate.TabIndex = 2;
            this.txtGetKalaFromPymankarDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGetKalaFromPymankarDate_KeyPress);
            this.txtGetKalaFromPymankarDate.Leave += new System.EventHandler(this.txtGetKalaFromPymankarDate_Leave);
            // 
            // txtNo
            // 
            this.txtNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtNo.Location = new System.Drawing.Point(831, 22);
            this.txtNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtNo.Name = "txtNo";
            this.txtNo.ReadOnly = true;
            this.txtNo.Size = new System.Drawing.Size(94, 23);
            this.txtNo.TabIndex = 0;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(191, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(37, 16);
            this.label3.TabIndex = 10;
            this.label3.Text = "تاريخ ";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(926, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 16);
            this.label2.TabIndex = 7;
            this.label2.Text = "شماره ";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnCancel);
            this.groupBox3.Controls.Add(this.btnOk);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox3.Location = new System.Drawing.Point(0, 457);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(1018, 54);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 258);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.RightToLeftLayout = true;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1018, 199);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(241)))), ((int)(((byte)(254)))));
            this.tabPage1.Controls.Add(this.GrdKalaName);
            this.tabPage1.Controls.Add(this.txtKalaIngNo);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1010, 170);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "مواد مصرف شده";
            // 
            // txtKalaIngNo
            // 
            this.txtKalaIngNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtKalaIngNo.Location = new System.Drawing.Point(613, 68);
            this.txtKalaIngNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtKalaIngNo.Name = "txtKalaIngNo";
            this.txtKalaIngNo.ReadOnly = true;
            this.txtKalaIngNo.Size = new System.Drawing.Size(111, 23);
            this.txtKalaIngNo.TabIndex = 1;
            this.txtKalaIngNo.TabStop = false;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(241)))), ((int)(((byte)(254)))));
            this.tabPage2.Controls.Add(this.GrdInvName);
            this.tabPage2.Controls.Add(this.txtKalaLossNo);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1010, 170);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "مواد اولیه برگشتی";
            // 
            // txtKalaLossNo
            // 
            this.txtKalaLossNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtKalaLossNo.Location = new System.Drawing.Point(450, 73);
            this.txtKalaLossNo.Margin = new System.Windows.Forms.Padding(1);
            this.txtKalaLossNo.Name = "txtKalaLossNo";
            this.txtKalaLossNo.ReadOnly = true;
            this.txtKalaLossNo.Size = new System.Drawing.Size(111, 23);
            this.txtKalaLossNo.TabIndex = 10;
            this.txtKalaLossNo.TabStop = false;
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(241)))), ((int)(((byte)(254)))));
            this.tabPage3.Controls.Add(this.GrdService);
            this.tabPage3.Controls.Add(this.txtCodeSrv);
            this.tabPage3.Location = new System.Drawing.Point(4, 25);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(1010, 170);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "خدمات انجام شده";
            // 
            // GrdService
            // 
            this.GrdService.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdService.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdService.AutoEdit = true;
            this.GrdService.CellSelectionMode = Janus.Windows.GridEX.CellSelectionMode.SingleCell;
            this.GrdService.DataSource = this.GetKalaFromPymankarServiceBS;
            this.GrdService.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdService_DesignTimeLayout.LayoutString = resources.GetString("GrdService_DesignTimeLayout.LayoutString");
            this.GrdService.DesignTimeLayout = GrdService_DesignTimeLayout;
            this.GrdService.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdService.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.GrdService.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdService.GridLineStyle = Janus.Windows.GridEX.GridLineStyle.Solid;
            this.GrdService.GroupByBoxVisible = false;
            this.GrdService.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdService.Location = new System.Drawing.Point(3, 3);
            this.GrdService.Name = "GrdService";
            this.GrdService.RecordNavigator = true;
            this.GrdService.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdService.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdService.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdService.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdService.Size = new System.Drawing.Size(1004, 164);
            this.GrdService.TabIndex = 2;
            this.GrdService.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdService.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdService.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdService.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdService.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdService.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2010;
            this.GrdService.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.GrdService.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.GrdService.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.GrdService_DeletingRecord);
            this.GrdService.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GrdService_CellEdited);
            this.GrdService.RecordsDeleted += new System.EventHandler(this.GrdService_RecordsDeleted);
            this.GrdService.AddingRecord += new System.ComponentModel.CancelEventHandler(this.GrdService_AddingRecord);
            this.GrdService.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GrdService_ColumnButtonClick);
            this.GrdService.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.GrdService_InitCustomEdit);
            this.GrdService.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.GrdService_EndCustomEdit);
            this.GrdService.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GrdService_KeyDown);
            // 
            // GetKalaFromPymankarServiceBS
            // 
            this.GetKalaFromPymankarServiceBS.DataSource = typeof(DORSANEX.IndustrialAccModel.GetKalaFromPymankarServiceModel);
            // 
            // txtCodeSrv
            // 
            this.txtCodeSrv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCodeSrv.BackColor = System.Drawing.SystemColors.Window;
            this.txtCodeSrv.Location = new System.Drawing.Point(464, 73);
            this.txtCodeSrv.Margin = new System.Windows.Forms.Padding(1);
            this.txtCodeSrv.Name = "txtCodeSrv";
            this.txtCodeSrv.Size = new System.Drawing.Size(128, 23);
            this.txtCodeSrv.TabIndex = 14;
            this.txtCodeSrv.TabStop = false;
            // 
            // btnDelSendNo
            // 
            this.btnDelSendNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelSendNo.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Delete_Ctrl_Del;
            this.btnDelSendNo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDelSendNo.Location = new System.Drawing.Point(690, 21);
            this.btnDelSendNo.Margin = new System.Windows.Forms.Padding(1);
            this.btnDelSendNo.Name = "btnDelSendNo";
            this.btnDelSendNo.Size = new System.Drawing.Size(28, 25);
            this.btnDelSendNo.TabIndex = 1;
            this.btnDelSendNo.TabStop = false;
            this.btnDelSendNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDelSendNo.UseVisualStyleBackColor = true;
            this.btnDelSendNo.Click += new System.EventHandler(this.btnDelSendNo_Click);
            // 
            // btnDelFormula
            // 
            this.btnDelFormula.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelFormula.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Delete_Ctrl_Del;
            this.btnDelFormula.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDelFormula.Location = new System.Drawing.Point(690, 46);
            this.btnDelFormula.Margin = new System.Windows.Forms.Padding(1);
            this.btnDelFormula.Name = "btnDelFormula";
            this.btnDelFormula.Size = new System.Drawing.Size(28, 25);
            this.btnDelFormula.TabIndex = 1;
            this.btnDelFormula.TabStop = false;
            this.btnDelFormula.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDelFormula.UseVisualStyleBackColor = true;
            this.btnDelFormula.Click += new System.EventHandler(this.btnDelFormula_Click);
            // 
            // FormGetKalaFromPymankar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1018, 511);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Name = "FormGetKalaFromPymankar";
            this.Text = "دریافت کالا از پیمانکار";
            this.Load += new System.EventHandler(this.FormGetKalaFromPymankarDetail_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormServiceInfo_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.GetKalaFromPymankarlossBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GetKalaFromPymankarIngBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GrdKalaName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GrdInvName)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdService)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GetKalaFromPymankarServiceBS)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtPeymankarName;
        private System.Windows.Forms.Label txtRegDate;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtPeymankarCode;
        private System.Windows.Forms.Button btnSrchTafzil;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtAtfNo;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtGetKalaFromPymankarDate;
        private System.Windows.Forms.TextBox txtNo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtFaniNo;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox txtFormulaCode;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtSendQuantity;
        private System.Windows.Forms.Label txtSend;
        private System.Windows.Forms.TextBox txtKalaUnitName;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtCustName;
        private System.Windows.Forms.TextBox txtKalaName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtFormulaName;
        private System.Windows.Forms.Button btnSendNo;
        private System.Windows.Forms.TextBox txtOrder;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private Janus.Windows.GridEX.GridEX GrdInvName;
        private Janus.Windows.GridEX.GridEX GrdKalaName;
        private System.Windows.Forms.TextBox TxtSendDate;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox txtSendNo;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label21;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtSendRemainQuantity;
        private System.Windows.Forms.Label label20;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtSumBeforeQuantity;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtSendAtfNo;
        private System.Windows.Forms.Label label18;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtRemainQuantity;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.BindingSource GetKalaFromPymankarIngBS;
        private System.Windows.Forms.BindingSource GetKalaFromPymankarlossBS;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtQuantity;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtInvName;
        private System.Windows.Forms.TextBox txtInvCode;
        private System.Windows.Forms.Button btnInv;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TextBox txtKalaIngNo;
        private System.Windows.Forms.TextBox txtKalaLossNo;
        private Janus.Windows.GridEX.GridEX GrdService;
        private System.Windows.Forms.BindingSource GetKalaFromPymankarServiceBS;
        private System.Windows.Forms.TextBox txtCodeSrv;
        private System.Windows.Forms.TextBox txtKalaNo;
        private System.Windows.Forms.TextBox txtInvPeymankar;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnFormula;
        private System.Windows.Forms.Button btnProduct;
        private System.Windows.Forms.Button btnDelFormula;
        private System.Windows.Forms.Button btnDelSendNo;
    }
}
