namespace DORSANEX.CRM.Win
{
    partial class FormCRMDoServiceQuick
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCRMDoServiceQuick));
            Janus.Windows.GridEX.GridEXLayout grdCRMDoServiceDetail_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout grdSaleFoctorElement_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.CRMDoServiceElementBS = new System.Windows.Forms.BindingSource(this.components);
            this.CRMDoServiceDetailBS = new System.Windows.Forms.BindingSource(this.components);
            this.txtDesc = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.txtNo = new System.Windows.Forms.TextBox();
            this.txtOperator = new System.Windows.Forms.TextBox();
            this.txtDate = new Tools.MaskEditTextBox(this.components);
            this.label12 = new System.Windows.Forms.Label();
            this.lblKalaName = new System.Windows.Forms.Label();
            this.txtReceptionNo = new System.Windows.Forms.TextBox();
            this.btnOperator = new System.Windows.Forms.Button();
            this.btnDesc = new System.Windows.Forms.Button();
            this.btnReception = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.lblBranchName = new System.Windows.Forms.Label();
            this.txtBranchCode = new System.Windows.Forms.TextBox();
            this.btnBranch = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.btnDel = new System.Windows.Forms.Button();
            this.grdCRMDoServiceDetail = new Janus.Windows.GridEX.GridEX();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnDefKala = new System.Windows.Forms.Label();
            this.btnMojodiKala = new System.Windows.Forms.Label();
            this.txtSumDetail = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.txtSumEzafe = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.txtSumKosoor = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.txtSumAll = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.grdSaleFoctorElement = new Janus.Windows.GridEX.GridEX();
            this.txtKalaNo = new System.Windows.Forms.TextBox();
            this.txtQuantity = new System.Windows.Forms.TextBox();
            this.txtElement = new System.Windows.Forms.TextBox();
            this.TxtAwardKalaNo = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblCustName = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCustNo = new System.Windows.Forms.TextBox();
            this.lblSerialNo = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.CRMDoServiceElementBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CRMDoServiceDetailBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCRMDoServiceDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSaleFoctorElement)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // CRMDoServiceElementBS
            // 
            this.CRMDoServiceElementBS.DataSource = typeof(DORSANEX.CRMModel.CRMDoServiceElementModel);
            this.CRMDoServiceElementBS.PositionChanged += new System.EventHandler(this.CRMDoServiceElementBS_PositionChanged);
            // 
            // CRMDoServiceDetailBS
            // 
            this.CRMDoServiceDetailBS.DataSource = typeof(DORSANEX.CRMModel.CRMDoServiceDetailModel);
            // 
            // txtDesc
            // 
            this.txtDesc.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDesc.Location = new System.Drawing.Point(49, 105);
            this.txtDesc.Name = "txtDesc";
            this.txtDesc.Size = new System.Drawing.Size(831, 22);
            this.txtDesc.TabIndex = 10;
            // 
            // label16
            // 
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Location = new System.Drawing.Point(892, 109);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(50, 14);
            this.label16.TabIndex = 54;
            this.label16.Text = "توضیحات";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtNo
            // 
            this.txtNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNo.BackColor = System.Drawing.Color.White;
            this.txtNo.Location = new System.Drawing.Point(824, 21);
            this.txtNo.Name = "txtNo";
            this.txtNo.ReadOnly = true;
            this.txtNo.Size = new System.Drawing.Size(56, 22);
            this.txtNo.TabIndex = 0;
            this.txtNo.TabStop = false;
            this.txtNo.Leave += new System.EventHandler(this.txtNo_Leave);
            // 
            // txtOperator
            // 
            this.txtOperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOperator.BackColor = System.Drawing.Color.FromArgb(255, 255, 245);
            this.txtOperator.Location = new System.Drawing.Point(582, 77);
            this.txtOperator.Name = "txtOperator";
            this.txtOperator.ReadOnly = true;
            this.txtOperator.Size = new System.Drawing.Size(298, 22);
            this.txtOperator.TabIndex = 6;
            // 
            // txtDate
            // 
            this.txtDate.Location = new System.Drawing.Point(247, 21);
            this.txtDate.MaskType = Tools.Enumerations.MaskTypeEnum.Date;
            this.txtDate.MaxLength = 10;
            this.txtDate.Name = "txtDate";
            this.txtDate.SelectOnEntry = Tools.Enumerations.BooleanType.False;
            this.txtDate.Size = new System.Drawing.Size(108, 22);
            this.txtDate.TabIndex = 2;
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(886, 81);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(59, 14);
            this.label12.TabIndex = 25;
            this.label12.Text = "سرویسکار";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblKalaName
            // 
            this.lblKalaName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblKalaName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblKalaName.Location = new System.Drawing.Point(600, 50);
            this.lblKalaName.Name = "lblKalaName";
            this.lblKalaName.Size = new System.Drawing.Size(182, 20);
            this.lblKalaName.TabIndex = 5;
            // 
            // txtReceptionNo
            // 
            this.txtReceptionNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtReceptionNo.BackColor = System.Drawing.Color.FromArgb(255, 255, 245);
            this.txtReceptionNo.Location = new System.Drawing.Point(824, 49);
            this.txtReceptionNo.Name = "txtReceptionNo";
            this.txtReceptionNo.ReadOnly = true;
            this.txtReceptionNo.Size = new System.Drawing.Size(56, 22);
            this.txtReceptionNo.TabIndex = 3;
            this.txtReceptionNo.Tag = "0";
            this.txtReceptionNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCustNo_KeyDown);
            // 
            // btnOperator
            // 
            this.btnOperator.Location = new System.Drawing.Point(546, 78);
            this.btnOperator.Name = "btnOperator";
            this.btnOperator.Size = new System.Drawing.Size(30, 21);
            this.btnOperator.TabIndex = 7;
            this.btnOperator.TabStop = false;
            this.btnOperator.Text = "...";
            this.btnOperator.UseVisualStyleBackColor = true;
            this.btnOperator.Click += new System.EventHandler(this.btnOperator_Click);
            // 
            // btnDesc
            // 
            this.btnDesc.Location = new System.Drawing.Point(13, 106);
            this.btnDesc.Name = "btnDesc";
            this.btnDesc.Size = new System.Drawing.Size(30, 21);
            this.btnDesc.TabIndex = 11;
            this.btnDesc.TabStop = false;
            this.btnDesc.Text = "...";
            this.btnDesc.UseVisualStyleBackColor = true;
            this.btnDesc.Click += new System.EventHandler(this.btnDesc_Click);
            // 
            // btnReception
            // 
            this.btnReception.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReception.Location = new System.Drawing.Point(788, 50);
            this.btnReception.Name = "btnReception";
            this.btnReception.Size = new System.Drawing.Size(30, 21);
            this.btnReception.TabIndex = 4;
            this.btnReception.TabStop = false;
            this.btnReception.Text = "...";
            this.btnReception.UseVisualStyleBackColor = true;
            this.btnReception.Click += new System.EventHandler(this.btnReception_Click);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(885, 53);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(67, 14);
            this.label5.TabIndex = 11;
            this.label5.Text = "قبض پذیرش";
            // 
            // lblBranchName
            // 
            this.lblBranchName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBranchName.Location = new System.Drawing.Point(15, 78);
            this.lblBranchName.Name = "lblBranchName";
            this.lblBranchName.Size = new System.Drawing.Size(248, 20);
            this.lblBranchName.TabIndex = 8;
            // 
            // txtBranchCode
            // 
            this.txtBranchCode.BackColor = System.Drawing.Color.FromArgb(255, 255, 245);
            this.txtBranchCode.Location = new System.Drawing.Point(305, 77);
            this.txtBranchCode.Name = "txtBranchCode";
            this.txtBranchCode.ReadOnly = true;
            this.txtBranchCode.Size = new System.Drawing.Size(50, 22);
            this.txtBranchCode.TabIndex = 8;
            // 
            // btnBranch
            // 
            this.btnBranch.Location = new System.Drawing.Point(269, 78);
            this.btnBranch.Name = "btnBranch";
            this.btnBranch.Size = new System.Drawing.Size(30, 21);
            this.btnBranch.TabIndex = 9;
            this.btnBranch.TabStop = false;
            this.btnBranch.Text = "...";
            this.btnBranch.UseVisualStyleBackColor = true;
            this.btnBranch.Click += new System.EventHandler(this.btnBranch_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(361, 81);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(68, 14);
            this.label9.TabIndex = 9;
            this.label9.Text = "مركز خدمات";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(361, 25);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(29, 14);
            this.label14.TabIndex = 8;
            this.label14.Text = "تاريخ";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(886, 25);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(40, 14);
            this.label15.TabIndex = 4;
            this.label15.Text = "شماره";
            // 
            // btnDel
            // 
            this.btnDel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDel.BackColor = System.Drawing.Color.White;
            this.btnDel.Font = new System.Drawing.Font("Tahoma", 9F);
            this.btnDel.ForeColor = System.Drawing.Color.Black;
            this.btnDel.Image = ((System.Drawing.Image)(resources.GetObject("btnDel.Image")));
            this.btnDel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDel.Location = new System.Drawing.Point(886, 157);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(90, 25);
            this.btnDel.TabIndex = 4;
            this.btnDel.TabStop = false;
            this.btnDel.Text = "حذف F8";
            this.btnDel.UseVisualStyleBackColor = false;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // grdCRMDoServiceDetail
            // 
            this.grdCRMDoServiceDetail.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMDoServiceDetail.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMDoServiceDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grdCRMDoServiceDetail.DataSource = this.CRMDoServiceDetailBS;
            this.grdCRMDoServiceDetail.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdCRMDoServiceDetail_DesignTimeLayout.LayoutString = resources.GetString("grdCRMDoServiceDetail_DesignTimeLayout.LayoutString");
            this.grdCRMDoServiceDetail.DesignTimeLayout = grdCRMDoServiceDetail_DesignTimeLayout;
            this.grdCRMDoServiceDetail.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.grdCRMDoServiceDetail.Font = new System.Drawing.Font("Tahoma", 9F);
            this.grdCRMDoServiceDetail.GroupByBoxVisible = false;
            this.grdCRMDoServiceDetail.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdCRMDoServiceDetail.Location = new System.Drawing.Point(5, 189);
            this.grdCRMDoServiceDetail.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grdCRMDoServiceDetail.Name = "grdCRMDoServiceDetail";
            this.grdCRMDoServiceDetail.RecordNavigator = true;
            this.grdCRMDoServiceDetail.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdCRMDoServiceDetail.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdCRMDoServiceDetail.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdCRMDoServiceDetail.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMDoServiceDetail.Size = new System.Drawing.Size(971, 257);
            this.grdCRMDoServiceDetail.TabIndex = 5;
            this.grdCRMDoServiceDetail.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdCRMDoServiceDetail.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdCRMDoServiceDetail.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdCRMDoServiceDetail.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMDoServiceDetail.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.grdCRMDoServiceDetail.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdCRMDoServiceDetail.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdCRMDoServiceDetail.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdCRMDoServiceDetail.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grdCRMDoServiceDetail_CellEdited);
            this.grdCRMDoServiceDetail.RecordsDeleted += new System.EventHandler(this.grdCRMDoServiceDetail_RecordsDeleted);
            this.grdCRMDoServiceDetail.RecordUpdated += new System.EventHandler(this.grdCRMDoServiceDetail_RecordUpdated);
            this.grdCRMDoServiceDetail.RecordAdded += new System.EventHandler(this.grdCRMDoServiceDetail_RecordAdded);
            this.grdCRMDoServiceDetail.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.grdCRMDoServiceDetail_UpdatingRecord);
            this.grdCRMDoServiceDetail.AddingRecord += new System.ComponentModel.CancelEventHandler(this.grdCRMDoServiceDetail_AddingRecord);
            this.grdCRMDoServiceDetail.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grdCRMDoServiceDetail_ColumnButtonClick);
            this.grdCRMDoServiceDetail.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.grdCRMDoServiceDetail_InitCustomEdit);
            this.grdCRMDoServiceDetail.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.grdCRMDoServiceDetail_EndCustomEdit);
            this.grdCRMDoServiceDetail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdCRMDoServiceDetail_KeyDown);
            // 
            // label22
            // 
            this.label22.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label22.Location = new System.Drawing.Point(162, 558);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(51, 16);
            this.label22.TabIndex = 52;
            this.label22.Text = "جمع كل";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label21
            // 
            this.label21.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label21.Location = new System.Drawing.Point(162, 533);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(67, 16);
            this.label21.TabIndex = 51;
            this.label21.Text = "جمع كسور";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label20
            // 
            this.label20.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label20.Location = new System.Drawing.Point(162, 507);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(73, 16);
            this.label20.TabIndex = 50;
            this.label20.Text = "جمع اضافات";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label17
            // 
            this.label17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.label17.Location = new System.Drawing.Point(162, 481);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(61, 16);
            this.label17.TabIndex = 49;
            this.label17.Text = "جمع مبلغ";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.ForeColor = System.Drawing.Color.Black;
            this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
            this.btnClose.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnClose.Location = new System.Drawing.Point(780, 556);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(95, 25);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "Esc خروج";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.Color.White;
            this.btnSave.ForeColor = System.Drawing.Color.Black;
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.Location = new System.Drawing.Point(881, 556);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(96, 25);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "F5 ذخيره ";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // label13
            // 
            this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label13.Location = new System.Drawing.Point(265, 505);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(116, 20);
            this.label13.TabIndex = 72;
            this.label13.Text = "عدد";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label8.Location = new System.Drawing.Point(265, 479);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(116, 20);
            this.label8.TabIndex = 70;
            this.label8.Text = "0";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnDefKala
            // 
            this.btnDefKala.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDefKala.AutoSize = true;
            this.btnDefKala.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnDefKala.ForeColor = System.Drawing.Color.Blue;
            this.btnDefKala.Location = new System.Drawing.Point(385, 508);
            this.btnDefKala.Name = "btnDefKala";
            this.btnDefKala.Size = new System.Drawing.Size(74, 14);
            this.btnDefKala.TabIndex = 71;
            this.btnDefKala.Text = "شماره فنی";
            this.btnDefKala.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnMojodiKala
            // 
            this.btnMojodiKala.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnMojodiKala.AutoSize = true;
            this.btnMojodiKala.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btnMojodiKala.ForeColor = System.Drawing.Color.Blue;
            this.btnMojodiKala.Location = new System.Drawing.Point(383, 482);
            this.btnMojodiKala.Name = "btnMojodiKala";
            this.btnMojodiKala.Size = new System.Drawing.Size(79, 14);
            this.btnMojodiKala.TabIndex = 69;
            this.btnMojodiKala.Text = "موجودي كالا";
            this.btnMojodiKala.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtSumDetail
            // 
            this.txtSumDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtSumDetail.Enabled = false;
            this.txtSumDetail.FormatString = "N0";
            this.txtSumDetail.Location = new System.Drawing.Point(5, 478);
            this.txtSumDetail.Name = "txtSumDetail";
            this.txtSumDetail.Size = new System.Drawing.Size(154, 22);
            this.txtSumDetail.TabIndex = 13;
            this.txtSumDetail.TabStop = false;
            this.txtSumDetail.Text = "0";
            this.txtSumDetail.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtSumDetail.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // txtSumEzafe
            // 
            this.txtSumEzafe.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtSumEzafe.Enabled = false;
            this.txtSumEzafe.FormatString = "N0";
            this.txtSumEzafe.Location = new System.Drawing.Point(5, 505);
            this.txtSumEzafe.Name = "txtSumEzafe";
            this.txtSumEzafe.Size = new System.Drawing.Size(154, 22);
            this.txtSumEzafe.TabIndex = 14;
            this.txtSumEzafe.TabStop = false;
            this.txtSumEzafe.Text = "0";
            this.txtSumEzafe.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtSumEzafe.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // txtSumKosoor
            // 
            this.txtSumKosoor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtSumKosoor.Enabled = false;
            this.txtSumKosoor.FormatString = "N0";
            this.txtSumKosoor.Location = new System.Drawing.Point(5, 530);
            this.txtSumKosoor.Name = "txtSumKosoor";
            this.txtSumKosoor.Size = new System.Drawing.Size(154, 22);
            this.txtSumKosoor.TabIndex = 15;
            this.txtSumKosoor.TabStop = false;
            this.txtSumKosoor.Text = "0";
            this.txtSumKosoor.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtSumKosoor.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // txtSumAll
            // 
            this.txtSumAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtSumAll.Enabled = false;
            this.txtSumAll.FormatString = "N0";
            this.txtSumAll.Location = new System.Drawing.Point(5, 555);
            this.txtSumAll.Name = "txtSumAll";
            this.txtSumAll.Size = new System.Drawing.Size(154, 22);
            this.txtSumAll.TabIndex = 16;
            this.txtSumAll.TabStop = false;
            this.txtSumAll.Text = "0";
            this.txtSumAll.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtSumAll.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // grdSaleFoctorElement
            // 
            this.grdSaleFoctorElement.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grdSaleFoctorElement.ColumnAutoResize = true;
            this.grdSaleFoctorElement.DataSource = this.CRMDoServiceElementBS;
            grdSaleFoctorElement_DesignTimeLayout.LayoutString = resources.GetString("grdSaleFoctorElement_DesignTimeLayout.LayoutString");
            this.grdSaleFoctorElement.DesignTimeLayout = grdSaleFoctorElement_DesignTimeLayout;
            this.grdSaleFoctorElement.GroupByBoxVisible = false;
            this.grdSaleFoctorElement.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdSaleFoctorElement.Location = new System.Drawing.Point(497, 457);
            this.grdSaleFoctorElement.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grdSaleFoctorElement.Name = "grdSaleFoctorElement";
            this.grdSaleFoctorElement.RecordNavigator = true;
            this.grdSaleFoctorElement.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdSaleFoctorElement.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdSaleFoctorElement.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdSaleFoctorElement.Size = new System.Drawing.Size(481, 93);
            this.grdSaleFoctorElement.TabIndex = 14;
            this.grdSaleFoctorElement.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdSaleFoctorElement.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdSaleFoctorElement.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdSaleFoctorElement.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdSaleFoctorElement.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdSaleFoctorElement.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdSaleFoctorElement.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.grdSaleFoctorElement_InitCustomEdit);
            this.grdSaleFoctorElement.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.grdSaleFoctorElement_EndCustomEdit);
            // 
            // txtKalaNo
            // 
            this.txtKalaNo.Location = new System.Drawing.Point(327, 285);
            this.txtKalaNo.Name = "txtKalaNo";
            this.txtKalaNo.Size = new System.Drawing.Size(161, 22);
            this.txtKalaNo.TabIndex = 6;
            // 
            // txtQuantity
            // 
            this.txtQuantity.Location = new System.Drawing.Point(457, 322);
            this.txtQuantity.Name = "txtQuantity";
            this.txtQuantity.Size = new System.Drawing.Size(100, 22);
            this.txtQuantity.TabIndex = 8;
            this.txtQuantity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtQuantity_KeyPress);
            // 
            // txtElement
            // 
            this.txtElement.Location = new System.Drawing.Point(598, 493);
            this.txtElement.Name = "txtElement";
            this.txtElement.Size = new System.Drawing.Size(100, 22);
            this.txtElement.TabIndex = 9;
            // 
            // TxtAwardKalaNo
            // 
            this.TxtAwardKalaNo.Location = new System.Drawing.Point(111, 285);
            this.TxtAwardKalaNo.Name = "TxtAwardKalaNo";
            this.TxtAwardKalaNo.Size = new System.Drawing.Size(83, 22);
            this.TxtAwardKalaNo.TabIndex = 9;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.txtOperator);
            this.groupBox1.Controls.Add(this.txtNo);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.lblCustName);
            this.groupBox1.Controls.Add(this.lblBranchName);
            this.groupBox1.Controls.Add(this.txtDesc);
            this.groupBox1.Controls.Add(this.btnBranch);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.txtCustNo);
            this.groupBox1.Controls.Add(this.txtBranchCode);
            this.groupBox1.Controls.Add(this.btnOperator);
            this.groupBox1.Controls.Add(this.lblSerialNo);
            this.groupBox1.Controls.Add(this.lblKalaName);
            this.groupBox1.Controls.Add(this.btnReception);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.txtReceptionNo);
            this.groupBox1.Controls.Add(this.txtDate);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.btnDesc);
            this.groupBox1.Location = new System.Drawing.Point(8, 7);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(968, 139);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // lblCustName
            // 
            this.lblCustName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblCustName.Location = new System.Drawing.Point(15, 50);
            this.lblCustName.Name = "lblCustName";
            this.lblCustName.Size = new System.Drawing.Size(213, 20);
            this.lblCustName.TabIndex = 8;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(237, 53);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(63, 14);
            this.label7.TabIndex = 9;
            this.label7.Text = "نام مشتری";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(361, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(62, 14);
            this.label2.TabIndex = 9;
            this.label2.Text = "کد مشتری";
            // 
            // txtCustNo
            // 
            this.txtCustNo.BackColor = System.Drawing.Color.FromArgb(255, 255, 245);
            this.txtCustNo.Location = new System.Drawing.Point(305, 49);
            this.txtCustNo.Name = "txtCustNo";
            this.txtCustNo.ReadOnly = true;
            this.txtCustNo.Size = new System.Drawing.Size(50, 22);
            this.txtCustNo.TabIndex = 5;
            this.txtCustNo.TabStop = false;
            // 
            // lblSerialNo
            // 
            this.lblSerialNo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSerialNo.Location = new System.Drawing.Point(458, 50);
            this.lblSerialNo.Name = "lblSerialNo";
            this.lblSerialNo.Size = new System.Drawing.Size(91, 20);
            this.lblSerialNo.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(555, 53);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(39, 14);
            this.label6.TabIndex = 78;
            this.label6.Text = "سریال";
            // 
            // FormCRMDoServiceQuick
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(984, 584);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grdSaleFoctorElement);
            this.Controls.Add(this.txtSumAll);
            this.Controls.Add(this.txtSumKosoor);
            this.Controls.Add(this.txtSumEzafe);
            this.Controls.Add(this.txtSumDetail);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.btnDefKala);
            this.Controls.Add(this.btnMojodiKala);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.grdCRMDoServiceDetail);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.txtElement);
            this.Controls.Add(this.txtQuantity);
            this.Controls.Add(this.TxtAwardKalaNo);
            this.Controls.Add(this.txtKalaNo);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormCRMDoServiceQuick";
            this.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ثبت انجام سرویس";
            this.Load += new System.EventHandler(this.frmCRMDoServiceQuick_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCRMDoServiceQuick_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormCRMDoServiceQuick_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.CRMDoServiceElementBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CRMDoServiceDetailBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCRMDoServiceDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdSaleFoctorElement)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.BindingSource CRMDoServiceElementBS;
        private System.Windows.Forms.BindingSource CRMDoServiceDetailBS;
        private Tools.MaskEditTextBox txtDate;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblKalaName;
        private System.Windows.Forms.TextBox txtReceptionNo;
        private System.Windows.Forms.Button btnReception;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblBranchName;
        private System.Windows.Forms.TextBox txtBranchCode;
        private System.Windows.Forms.Button btnBranch;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button btnDel;
        private Janus.Windows.GridEX.GridEX grdCRMDoServiceDetail;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label btnDefKala;
        private System.Windows.Forms.Label btnMojodiKala;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtSumDetail;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtSumEzafe;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtSumKosoor;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtSumAll;
        private System.Windows.Forms.TextBox txtNo;
        private Janus.Windows.GridEX.GridEX grdSaleFoctorElement;
        private System.Windows.Forms.TextBox txtDesc;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btnOperator;
        private System.Windows.Forms.TextBox txtKalaNo;
        private System.Windows.Forms.TextBox txtOperator;
        private System.Windows.Forms.TextBox txtQuantity;
        private System.Windows.Forms.Button btnDesc;
        private System.Windows.Forms.TextBox txtElement;
        private System.Windows.Forms.TextBox TxtAwardKalaNo;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblCustName;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtCustNo;
        private System.Windows.Forms.Label lblSerialNo;
        private System.Windows.Forms.Label label6;
    }
}
