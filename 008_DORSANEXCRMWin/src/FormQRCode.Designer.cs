namespace DORSANEX.CRM.Win
{
  partial class FormQRCode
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
      Janus.Windows.GridEX.GridEXLayout grdSaleFactorMaster_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormQRCode));
      Janus.Windows.GridEX.GridEXLayout grdSaleFactorDetail_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
      Janus.Windows.GridEX.GridEXLayout CmbKalaGroup_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
      this.GrpParam = new System.Windows.Forms.GroupBox();
      this.grdSaleFactorMaster = new Janus.Windows.GridEX.GridEX();
      this.SaleFactorBS = new System.Windows.Forms.BindingSource(this.components);
      this.grdSaleFactorDetail = new Janus.Windows.GridEX.GridEX();
      this.SaleFactorDetailBS = new System.Windows.Forms.BindingSource(this.components);
      this.CompanyBS = new System.Windows.Forms.BindingSource(this.components);
      this.YearBS = new System.Windows.Forms.BindingSource(this.components);
      this.TSMenu = new System.Windows.Forms.ToolStrip();
      this.btnRefresh = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.btnCreateQR = new System.Windows.Forms.ToolStripDropDownButton();
      this.btnQR1 = new System.Windows.Forms.ToolStripMenuItem();
      this.btnQR2 = new System.Windows.Forms.ToolStripMenuItem();
      this.btnQR3 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.btnPrint = new System.Windows.Forms.ToolStripDropDownButton();
      this.btnPrint1 = new System.Windows.Forms.ToolStripMenuItem();
      this.btnPrint2 = new System.Windows.Forms.ToolStripMenuItem();
      this.btnPrint3 = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.btnExcel = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
      this.btnHelp = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
      this.btnClose = new System.Windows.Forms.ToolStripButton();
      this.GbFilter = new System.Windows.Forms.GroupBox();
      this.CmbKalaGroup = new Janus.Windows.GridEX.EditControls.CheckedComboBox();
      this.KalaGroupBS = new System.Windows.Forms.BindingSource(this.components);
      this.txtSize = new System.Windows.Forms.NumericUpDown();
      this.txtToDate = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.txtFromDate = new System.Windows.Forms.TextBox();
      this.label8 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.rdWithoutQR = new System.Windows.Forms.RadioButton();
      this.rdQR = new System.Windows.Forms.RadioButton();
      this.rdAllFact = new System.Windows.Forms.RadioButton();
      this.txtBFR = new System.Windows.Forms.TextBox();
      this.label1 = new System.Windows.Forms.Label();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.rdByFact = new System.Windows.Forms.RadioButton();
      this.rdAllQR = new System.Windows.Forms.RadioButton();
      this.OpXls = new System.Windows.Forms.OpenFileDialog();
      this.GrpParam.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.grdSaleFactorMaster)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.SaleFactorBS)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdSaleFactorDetail)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.SaleFactorDetailBS)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.CompanyBS)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.YearBS)).BeginInit();
      this.TSMenu.SuspendLayout();
      this.GbFilter.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.KalaGroupBS)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtSize)).BeginInit();
      this.groupBox2.SuspendLayout();
      this.SuspendLayout();
      // 
      // GrpParam
      // 
      this.GrpParam.Controls.Add(this.grdSaleFactorMaster);
      this.GrpParam.Controls.Add(this.grdSaleFactorDetail);
      this.GrpParam.Dock = System.Windows.Forms.DockStyle.Fill;
      this.GrpParam.Enabled = false;
      this.GrpParam.Location = new System.Drawing.Point(5, 132);
      this.GrpParam.Name = "GrpParam";
      this.GrpParam.Size = new System.Drawing.Size(1142, 373);
      this.GrpParam.TabIndex = 9;
      this.GrpParam.TabStop = false;
      // 
      // grdSaleFactorMaster
      // 
      this.grdSaleFactorMaster.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
      this.grdSaleFactorMaster.DataSource = this.SaleFactorBS;
      this.grdSaleFactorMaster.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
      grdSaleFactorMaster_DesignTimeLayout.LayoutString = resources.GetString("grdSaleFactorMaster_DesignTimeLayout.LayoutString");
      this.grdSaleFactorMaster.DesignTimeLayout = grdSaleFactorMaster_DesignTimeLayout;
      this.grdSaleFactorMaster.Dock = System.Windows.Forms.DockStyle.Fill;
      this.grdSaleFactorMaster.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
      this.grdSaleFactorMaster.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
      this.grdSaleFactorMaster.Font = new System.Drawing.Font("Tahoma", 9.75F);
      this.grdSaleFactorMaster.GroupByBoxVisible = false;
      this.grdSaleFactorMaster.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
      this.grdSaleFactorMaster.Location = new System.Drawing.Point(582, 18);
      this.grdSaleFactorMaster.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.grdSaleFactorMaster.Name = "grdSaleFactorMaster";
      this.grdSaleFactorMaster.RecordNavigator = true;
      this.grdSaleFactorMaster.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
      this.grdSaleFactorMaster.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
      this.grdSaleFactorMaster.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
      this.grdSaleFactorMaster.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
      this.grdSaleFactorMaster.Size = new System.Drawing.Size(557, 352);
      this.grdSaleFactorMaster.TabIndex = 48;
      this.grdSaleFactorMaster.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
      this.grdSaleFactorMaster.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
      this.grdSaleFactorMaster.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
      this.grdSaleFactorMaster.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      this.grdSaleFactorMaster.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      this.grdSaleFactorMaster.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // SaleFactorBS
      // 
      this.SaleFactorBS.DataSource = typeof(BuyAndSale.Entity.SaleFactorMasterModel);
      // 
      // grdSaleFactorDetail
      // 
      this.grdSaleFactorDetail.DataSource = this.SaleFactorDetailBS;
      this.grdSaleFactorDetail.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
      grdSaleFactorDetail_DesignTimeLayout.LayoutString = resources.GetString("grdSaleFactorDetail_DesignTimeLayout.LayoutString");
      this.grdSaleFactorDetail.DesignTimeLayout = grdSaleFactorDetail_DesignTimeLayout;
      this.grdSaleFactorDetail.Dock = System.Windows.Forms.DockStyle.Left;
      this.grdSaleFactorDetail.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
      this.grdSaleFactorDetail.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
      this.grdSaleFactorDetail.Font = new System.Drawing.Font("Tahoma", 9.75F);
      this.grdSaleFactorDetail.GroupByBoxVisible = false;
      this.grdSaleFactorDetail.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
      this.grdSaleFactorDetail.Location = new System.Drawing.Point(3, 18);
      this.grdSaleFactorDetail.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.grdSaleFactorDetail.Name = "grdSaleFactorDetail";
      this.grdSaleFactorDetail.RecordNavigator = true;
      this.grdSaleFactorDetail.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
      this.grdSaleFactorDetail.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
      this.grdSaleFactorDetail.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
      this.grdSaleFactorDetail.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
      this.grdSaleFactorDetail.Size = new System.Drawing.Size(579, 352);
      this.grdSaleFactorDetail.TabIndex = 47;
      this.grdSaleFactorDetail.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
      this.grdSaleFactorDetail.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
      this.grdSaleFactorDetail.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
      this.grdSaleFactorDetail.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
      this.grdSaleFactorDetail.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      this.grdSaleFactorDetail.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      this.grdSaleFactorDetail.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
      // 
      // SaleFactorDetailBS
      // 
      this.SaleFactorDetailBS.DataSource = typeof(BuyAndSale.Entity.SaleFactQRModel);
      // 
      // CompanyBS
      // 
      this.CompanyBS.DataSource = typeof(SalMaliModel.CompanyModel);
      // 
      // YearBS
      // 
      this.YearBS.DataSource = typeof(SalMaliModel.YearModel);
      // 
      // TSMenu
      // 
      this.TSMenu.Enabled = false;
      this.TSMenu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
      this.TSMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnRefresh,
            this.toolStripSeparator1,
            this.btnCreateQR,
            this.toolStripSeparator2,
            this.btnPrint,
            this.toolStripSeparator3,
            this.btnExcel,
            this.toolStripSeparator4,
            this.btnHelp,
            this.toolStripSeparator12,
            this.btnClose});
      this.TSMenu.Location = new System.Drawing.Point(5, 6);
      this.TSMenu.Name = "TSMenu";
      this.TSMenu.Size = new System.Drawing.Size(1142, 39);
      this.TSMenu.TabIndex = 11;
      this.TSMenu.Text = "toolStrip1";
      // 
      // btnRefresh
      // 
      this.btnRefresh.Image = global::DORSANEX.CRM.Win.Properties.Resources.Macros;
      this.btnRefresh.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.btnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnRefresh.Name = "btnRefresh";
      this.btnRefresh.Size = new System.Drawing.Size(109, 36);
      this.btnRefresh.Text = "به روز رسانی";
      this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
      // 
      // btnCreateQR
      // 
      this.btnCreateQR.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnQR1,
            this.btnQR2,
            this.btnQR3});
      this.btnCreateQR.Image = global::DORSANEX.CRM.Win.Properties.Resources.address_f2;
      this.btnCreateQR.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.btnCreateQR.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnCreateQR.Name = "btnCreateQR";
      this.btnCreateQR.Size = new System.Drawing.Size(135, 36);
      this.btnCreateQR.Text = "ساخت QRCode";
      // 
      // btnQR1
      // 
      this.btnQR1.Image = ((System.Drawing.Image)(resources.GetObject("btnQR1.Image")));
      this.btnQR1.Name = "btnQR1";
      this.btnQR1.Size = new System.Drawing.Size(164, 22);
      this.btnQR1.Text = "ساخت QRCode1";
      this.btnQR1.Click += new System.EventHandler(this.btnQR1_Click);
      // 
      // btnQR2
      // 
      this.btnQR2.Enabled = false;
      this.btnQR2.Image = ((System.Drawing.Image)(resources.GetObject("btnQR2.Image")));
      this.btnQR2.Name = "btnQR2";
      this.btnQR2.Size = new System.Drawing.Size(164, 22);
      this.btnQR2.Text = "ساخت QRCode2";
      // 
      // btnQR3
      // 
      this.btnQR3.Enabled = false;
      this.btnQR3.Image = ((System.Drawing.Image)(resources.GetObject("btnQR3.Image")));
      this.btnQR3.Name = "btnQR3";
      this.btnQR3.Size = new System.Drawing.Size(164, 22);
      this.btnQR3.Text = "ساخت QRCode3";
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
      // 
      // btnPrint
      // 
      this.btnPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPrint1,
            this.btnPrint2,
            this.btnPrint3});
      this.btnPrint.Image = global::DORSANEX.CRM.Win.Properties.Resources.print;
      this.btnPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnPrint.Name = "btnPrint";
      this.btnPrint.Size = new System.Drawing.Size(122, 36);
      this.btnPrint.Text = "چاپ QRCode";
      // 
      // btnPrint1
      // 
      this.btnPrint1.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint1.Image")));
      this.btnPrint1.Name = "btnPrint1";
      this.btnPrint1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
      this.btnPrint1.Size = new System.Drawing.Size(166, 22);
      this.btnPrint1.Text = "چاپ نوع 1";
      this.btnPrint1.Click += new System.EventHandler(this.btnPrint1_Click);
      // 
      // btnPrint2
      // 
      this.btnPrint2.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint2.Image")));
      this.btnPrint2.Name = "btnPrint2";
      this.btnPrint2.Size = new System.Drawing.Size(166, 22);
      this.btnPrint2.Text = "چاپ نوع 2";
      this.btnPrint2.Click += new System.EventHandler(this.btnPrint2_Click);
      // 
      // btnPrint3
      // 
      this.btnPrint3.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint3.Image")));
      this.btnPrint3.Name = "btnPrint3";
      this.btnPrint3.Size = new System.Drawing.Size(166, 22);
      this.btnPrint3.Text = "چاپ نوع 3";
      this.btnPrint3.Click += new System.EventHandler(this.btnPrint3_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
      // 
      // btnExcel
      // 
      this.btnExcel.Image = global::DORSANEX.CRM.Win.Properties.Resources.Excel2007;
      this.btnExcel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.btnExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnExcel.Name = "btnExcel";
      this.btnExcel.Size = new System.Drawing.Size(74, 36);
      this.btnExcel.Text = "اکسل";
      this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
      // 
      // toolStripSeparator4
      // 
      this.toolStripSeparator4.Name = "toolStripSeparator4";
      this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
      // 
      // btnHelp
      // 
      this.btnHelp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
      this.btnHelp.Image = global::DORSANEX.CRM.Win.Properties.Resources.Help;
      this.btnHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.btnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnHelp.Name = "btnHelp";
      this.btnHelp.Size = new System.Drawing.Size(73, 36);
      this.btnHelp.Text = "راهنما";
      this.btnHelp.ToolTipText = "برای راهنمایی جهت استفاده از این فرم، کلیک کنید!";
      this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
      // 
      // toolStripSeparator12
      // 
      this.toolStripSeparator12.AccessibleDescription = "c";
      this.toolStripSeparator12.Name = "toolStripSeparator12";
      this.toolStripSeparator12.Size = new System.Drawing.Size(6, 39);
      // 
      // btnClose
      // 
      this.btnClose.Image = global::DORSANEX.CRM.Win.Properties.Resources.Cancel;
      this.btnClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.btnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(68, 36);
      this.btnClose.Text = "خروج";
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // GbFilter
      // 
      this.GbFilter.Controls.Add(this.CmbKalaGroup);
      this.GbFilter.Controls.Add(this.txtSize);
      this.GbFilter.Controls.Add(this.txtToDate);
      this.GbFilter.Controls.Add(this.label3);
      this.GbFilter.Controls.Add(this.txtFromDate);
      this.GbFilter.Controls.Add(this.label8);
      this.GbFilter.Controls.Add(this.label4);
      this.GbFilter.Controls.Add(this.label2);
      this.GbFilter.Controls.Add(this.rdWithoutQR);
      this.GbFilter.Controls.Add(this.rdQR);
      this.GbFilter.Controls.Add(this.rdAllFact);
      this.GbFilter.Controls.Add(this.txtBFR);
      this.GbFilter.Controls.Add(this.label1);
      this.GbFilter.Controls.Add(this.groupBox2);
      this.GbFilter.Dock = System.Windows.Forms.DockStyle.Top;
      this.GbFilter.Enabled = false;
      this.GbFilter.Location = new System.Drawing.Point(5, 45);
      this.GbFilter.Name = "GbFilter";
      this.GbFilter.Size = new System.Drawing.Size(1142, 87);
      this.GbFilter.TabIndex = 12;
      this.GbFilter.TabStop = false;
      // 
      // CmbKalaGroup
      // 
      this.CmbKalaGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      CmbKalaGroup_DesignTimeLayout.LayoutString = resources.GetString("CmbKalaGroup_DesignTimeLayout.LayoutString");
      this.CmbKalaGroup.DesignTimeLayout = CmbKalaGroup_DesignTimeLayout;
      this.CmbKalaGroup.DropDownDataSource = this.KalaGroupBS;
      this.CmbKalaGroup.DropDownDisplayMember = "GroupName";
      this.CmbKalaGroup.DropDownValueMember = "GroupCode";
      this.CmbKalaGroup.Location = new System.Drawing.Point(697, 49);
      this.CmbKalaGroup.Name = "CmbKalaGroup";
      this.CmbKalaGroup.SaveSettings = false;
      this.CmbKalaGroup.Size = new System.Drawing.Size(355, 22);
      this.CmbKalaGroup.TabIndex = 52;
      this.CmbKalaGroup.TabStop = false;
      this.CmbKalaGroup.ValueItemDataMember = "(None)";
      this.CmbKalaGroup.ValuesDataMember = null;
      // 
      // KalaGroupBS
      // 
      this.KalaGroupBS.DataSource = typeof(Inventory.Entity.KalaGroupModel);
      // 
      // txtSize
      // 
      this.txtSize.Location = new System.Drawing.Point(12, 18);
      this.txtSize.Maximum = new decimal(new int[] {
            32,
            0,
            0,
            0});
      this.txtSize.Minimum = new decimal(new int[] {
            7,
            0,
            0,
            0});
      this.txtSize.Name = "txtSize";
      this.txtSize.ReadOnly = true;
      this.txtSize.Size = new System.Drawing.Size(54, 22);
      this.txtSize.TabIndex = 51;
      this.txtSize.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
      // 
      // txtToDate
      // 
      this.txtToDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.txtToDate.Location = new System.Drawing.Point(754, 21);
      this.txtToDate.Name = "txtToDate";
      this.txtToDate.Size = new System.Drawing.Size(100, 22);
      this.txtToDate.TabIndex = 48;
      this.txtToDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtToDate_KeyPress);
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(72, 22);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(68, 14);
      this.label3.TabIndex = 46;
      this.label3.Text = "تعداد کاراکتر";
      // 
      // txtFromDate
      // 
      this.txtFromDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.txtFromDate.Location = new System.Drawing.Point(952, 21);
      this.txtFromDate.Name = "txtFromDate";
      this.txtFromDate.Size = new System.Drawing.Size(100, 22);
      this.txtFromDate.TabIndex = 49;
      this.txtFromDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFromDate_KeyPress);
      // 
      // label8
      // 
      this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label8.AutoSize = true;
      this.label8.Location = new System.Drawing.Point(860, 25);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(40, 14);
      this.label8.TabIndex = 46;
      this.label8.Text = "تا تاریخ";
      // 
      // label4
      // 
      this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(1058, 52);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(76, 14);
      this.label4.TabIndex = 47;
      this.label4.Text = "گروه های کالا";
      // 
      // label2
      // 
      this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(1058, 25);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(40, 14);
      this.label2.TabIndex = 47;
      this.label2.Text = "از تاریخ";
      // 
      // rdWithoutQR
      // 
      this.rdWithoutQR.AutoSize = true;
      this.rdWithoutQR.Checked = true;
      this.rdWithoutQR.Location = new System.Drawing.Point(579, 64);
      this.rdWithoutQR.Name = "rdWithoutQR";
      this.rdWithoutQR.Size = new System.Drawing.Size(94, 18);
      this.rdWithoutQR.TabIndex = 2;
      this.rdWithoutQR.TabStop = true;
      this.rdWithoutQR.Text = "فاقد QRCode";
      this.rdWithoutQR.UseVisualStyleBackColor = true;
      this.rdWithoutQR.CheckedChanged += new System.EventHandler(this.rdWithoutQR_CheckedChanged);
      // 
      // rdQR
      // 
      this.rdQR.AutoSize = true;
      this.rdQR.Location = new System.Drawing.Point(596, 41);
      this.rdQR.Name = "rdQR";
      this.rdQR.Size = new System.Drawing.Size(77, 18);
      this.rdQR.TabIndex = 2;
      this.rdQR.Text = "صادر شده";
      this.rdQR.UseVisualStyleBackColor = true;
      this.rdQR.CheckedChanged += new System.EventHandler(this.rdQR_CheckedChanged);
      // 
      // rdAllFact
      // 
      this.rdAllFact.AutoSize = true;
      this.rdAllFact.Location = new System.Drawing.Point(582, 18);
      this.rdAllFact.Name = "rdAllFact";
      this.rdAllFact.Size = new System.Drawing.Size(91, 18);
      this.rdAllFact.TabIndex = 2;
      this.rdAllFact.Text = "همه فاکتورها";
      this.rdAllFact.UseVisualStyleBackColor = true;
      this.rdAllFact.CheckedChanged += new System.EventHandler(this.rdAllFact_CheckedChanged);
      // 
      // txtBFR
      // 
      this.txtBFR.Location = new System.Drawing.Point(146, 18);
      this.txtBFR.Name = "txtBFR";
      this.txtBFR.ReadOnly = true;
      this.txtBFR.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.txtBFR.Size = new System.Drawing.Size(285, 22);
      this.txtBFR.TabIndex = 1;
      this.txtBFR.Text = "labels.example/ac/";
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(437, 22);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(87, 14);
      this.label1.TabIndex = 0;
      this.label1.Text = "پیش آدرس URL";
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.rdByFact);
      this.groupBox2.Controls.Add(this.rdAllQR);
      this.groupBox2.Location = new System.Drawing.Point(12, 44);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(509, 38);
      this.groupBox2.TabIndex = 50;
      this.groupBox2.TabStop = false;
      this.groupBox2.Text = "نمایش QR";
      // 
      // rdByFact
      // 
      this.rdByFact.AutoSize = true;
      this.rdByFact.Checked = true;
      this.rdByFact.Location = new System.Drawing.Point(275, 13);
      this.rdByFact.Name = "rdByFact";
      this.rdByFact.Size = new System.Drawing.Size(106, 18);
      this.rdByFact.TabIndex = 2;
      this.rdByFact.TabStop = true;
      this.rdByFact.Text = "وابسته به فاکتور";
      this.rdByFact.UseVisualStyleBackColor = true;
      // 
      // rdAllQR
      // 
      this.rdAllQR.AutoSize = true;
      this.rdAllQR.Location = new System.Drawing.Point(106, 13);
      this.rdAllQR.Name = "rdAllQR";
      this.rdAllQR.Size = new System.Drawing.Size(107, 18);
      this.rdAllQR.TabIndex = 2;
      this.rdAllQR.Text = "همه QRCodeها";
      this.rdAllQR.UseVisualStyleBackColor = true;
      // 
      // OpXls
      // 
      this.OpXls.FileName = "Kala.xlsx";
      this.OpXls.Filter = "*.xls;*.xlsx|*.xls;*.xlsx";
      // 
      // FormQRCode
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.ClientSize = new System.Drawing.Size(1152, 511);
      this.Controls.Add(this.GrpParam);
      this.Controls.Add(this.GbFilter);
      this.Controls.Add(this.TSMenu);
      this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
      this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
      this.Name = "FormQRCode";
      this.Tag = "0743";
      this.Text = "صدور QRCode";
      this.Load += new System.EventHandler(this.FormQRCode_Load);
      this.GrpParam.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.grdSaleFactorMaster)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.SaleFactorBS)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.grdSaleFactorDetail)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.SaleFactorDetailBS)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.CompanyBS)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.YearBS)).EndInit();
      this.TSMenu.ResumeLayout(false);
      this.TSMenu.PerformLayout();
      this.GbFilter.ResumeLayout(false);
      this.GbFilter.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.KalaGroupBS)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtSize)).EndInit();
      this.groupBox2.ResumeLayout(false);
      this.groupBox2.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion

    private System.Windows.Forms.GroupBox GrpParam;
    private System.Windows.Forms.BindingSource CompanyBS;
    private System.Windows.Forms.BindingSource YearBS;
    private System.Windows.Forms.ToolStrip TSMenu;
    private System.Windows.Forms.ToolStripButton btnRefresh;
    private System.Windows.Forms.GroupBox GbFilter;
    private System.Windows.Forms.Label label1;
    private Janus.Windows.GridEX.GridEX grdSaleFactorMaster;
    private System.Windows.Forms.BindingSource SaleFactorBS;
    private Janus.Windows.GridEX.GridEX grdSaleFactorDetail;
    private System.Windows.Forms.BindingSource SaleFactorDetailBS;
    private System.Windows.Forms.RadioButton rdWithoutQR;
    private System.Windows.Forms.RadioButton rdQR;
    private System.Windows.Forms.RadioButton rdAllFact;
    private System.Windows.Forms.TextBox txtBFR;
    private System.Windows.Forms.OpenFileDialog OpXls;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.TextBox txtToDate;
    private System.Windows.Forms.TextBox txtFromDate;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.ToolStripDropDownButton btnCreateQR;
    private System.Windows.Forms.ToolStripMenuItem btnQR1;
    private System.Windows.Forms.ToolStripMenuItem btnQR2;
    private System.Windows.Forms.ToolStripMenuItem btnQR3;
    private System.Windows.Forms.ToolStripDropDownButton btnPrint;
    private System.Windows.Forms.ToolStripMenuItem btnPrint1;
    private System.Windows.Forms.ToolStripMenuItem btnPrint2;
    private System.Windows.Forms.ToolStripMenuItem btnPrint3;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripButton btnExcel;
    private System.Windows.Forms.RadioButton rdByFact;
    private System.Windows.Forms.RadioButton rdAllQR;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.NumericUpDown txtSize;
    private System.Windows.Forms.Label label3;
    private Janus.Windows.GridEX.EditControls.CheckedComboBox CmbKalaGroup;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.BindingSource KalaGroupBS;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private System.Windows.Forms.ToolStripButton btnClose;
    private System.Windows.Forms.ToolStripButton btnHelp;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
  }
}
