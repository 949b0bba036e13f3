namespace DORSANEX.CRM.Win {
    partial class FormCRMReceptionMain {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCRMReceptionMain));
            Janus.Windows.GridEX.GridEXLayout grdCRMReceptionDetail_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout grdCRMReception_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExcel = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnUpTable = new System.Windows.Forms.ToolStripMenuItem();
            this.btnDownTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPrint = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnPrint1 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrint2 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrint3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnUpdate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSearch = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFactorSend = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFirstSerial = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.btnFactorService = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.btnClose = new System.Windows.Forms.ToolStripButton();
            this.grdCRMReceptionDetail = new Janus.Windows.GridEX.GridEX();
            this.CRMReceptionDetailBS = new System.Windows.Forms.BindingSource(this.components);
            this.grdCRMReception = new Janus.Windows.GridEX.GridEX();
            this.CRMReceptionBS = new System.Windows.Forms.BindingSource(this.components);
            this.rdNotEnd = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdEnded = new System.Windows.Forms.RadioButton();
            this.btnHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCRMReceptionDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CRMReceptionDetailBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCRMReception)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CRMReceptionBS)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Font = new System.Drawing.Font("Tahoma", 8F);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNew,
            this.toolStripSeparator1,
            this.btnEdit,
            this.toolStripSeparator2,
            this.btnDelete,
            this.toolStripSeparator3,
            this.btnExcel,
            this.toolStripSeparator4,
            this.toolStripButton1,
            this.toolStripSeparator12,
            this.toolStripDropDownButton1,
            this.toolStripSeparator5,
            this.btnPrint,
            this.toolStripSeparator6,
            this.btnUpdate,
            this.toolStripSeparator8,
            this.btnSearch,
            this.toolStripSeparator7,
            this.btnFactorSend,
            this.toolStripSeparator9,
            this.btnFirstSerial,
            this.toolStripSeparator11,
            this.btnFactorService,
            this.toolStripSeparator10,
            this.btnHelp,
            this.toolStripSeparator13,
            this.btnClose});
            this.toolStrip1.Location = new System.Drawing.Point(5, 5);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1177, 41);
            this.toolStrip1.TabIndex = 9;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnNew
            // 
            this.btnNew.Image = global::DORSANEX.CRM.Win.Properties.Resources.add;
            this.btnNew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(65, 38);
            this.btnNew.Text = "جدید";
            this.btnNew.ToolTipText = "F4";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 41);
            // 
            // btnEdit
            // 
            this.btnEdit.Image = global::DORSANEX.CRM.Win.Properties.Resources.edit;
            this.btnEdit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(70, 38);
            this.btnEdit.Text = "اصلاح";
            this.btnEdit.ToolTipText = "F6";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 41);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::DORSANEX.CRM.Win.Properties.Resources.delete;
            this.btnDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(66, 38);
            this.btnDelete.Text = "حذف";
            this.btnDelete.ToolTipText = "F8";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 41);
            // 
            // btnExcel
            // 
            this.btnExcel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnUpTable,
            this.btnDownTable});
            this.btnExcel.Image = global::DORSANEX.CRM.Win.Properties.Resources.Excel2007;
            this.btnExcel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(80, 38);
            this.btnExcel.Text = "اکسل";
            // 
            // btnUpTable
            // 
            this.btnUpTable.Name = "btnUpTable";
            this.btnUpTable.Size = new System.Drawing.Size(123, 22);
            this.btnUpTable.Text = "جدول بالا";
            this.btnUpTable.Click += new System.EventHandler(this.btnUpTable_Click);
            // 
            // btnDownTable
            // 
            this.btnDownTable.Name = "btnDownTable";
            this.btnDownTable.Size = new System.Drawing.Size(123, 22);
            this.btnDownTable.Text = "جدول پایین";
            this.btnDownTable.Click += new System.EventHandler(this.btnDownTable_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 41);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = global::DORSANEX.CRM.Win.Properties.Resources.magnifying_glass1;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(83, 38);
            this.toolStripButton1.Text = "مشاهده";
            this.toolStripButton1.ToolTipText = "F10";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 41);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem3,
            this.toolStripMenuItem2});
            this.toolStripDropDownButton1.Image = global::DORSANEX.CRM.Win.Properties.Resources.Find;
            this.toolStripDropDownButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(137, 38);
            this.toolStripDropDownButton1.Text = "ارتباط با باتیز همراه";
            this.toolStripDropDownButton1.ToolTipText = "F7";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = global::DORSANEX.CRM.Win.Properties.Resources.Danload;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(192, 22);
            this.toolStripMenuItem1.Text = "دریافت اطلاعات";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Image = global::DORSANEX.CRM.Win.Properties.Resources.magnifying_glass1;
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(192, 22);
            this.toolStripMenuItem3.Text = "نمایش درخواست مشتری";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Image = global::DORSANEX.CRM.Win.Properties.Resources.attach_f2;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(192, 22);
            this.toolStripMenuItem2.Text = "تنظیمات آدرس سایت";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 41);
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
            this.btnPrint.Size = new System.Drawing.Size(71, 38);
            this.btnPrint.Text = "چاپ";
            this.btnPrint.ToolTipText = "F7";
            // 
            // btnPrint1
            // 
            this.btnPrint1.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint1.Image")));
            this.btnPrint1.Name = "btnPrint1";
            this.btnPrint1.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
            this.btnPrint1.Size = new System.Drawing.Size(158, 22);
            this.btnPrint1.Text = "چاپ نوع 1";
            this.btnPrint1.Click += new System.EventHandler(this.btnPrint1_Click);
            // 
            // btnPrint2
            // 
            this.btnPrint2.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint2.Image")));
            this.btnPrint2.Name = "btnPrint2";
            this.btnPrint2.Size = new System.Drawing.Size(158, 22);
            this.btnPrint2.Text = "چاپ نوع 2";
            this.btnPrint2.Click += new System.EventHandler(this.btnPrint2_Click);
            // 
            // btnPrint3
            // 
            this.btnPrint3.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint3.Image")));
            this.btnPrint3.Name = "btnPrint3";
            this.btnPrint3.Size = new System.Drawing.Size(158, 22);
            this.btnPrint3.Text = "چاپ نوع 3";
            this.btnPrint3.Click += new System.EventHandler(this.btnPrint3_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 41);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Image = global::DORSANEX.CRM.Win.Properties.Resources.Macros;
            this.btnUpdate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(75, 38);
            this.btnUpdate.Text = "به روز\r\nرسانی";
            this.btnUpdate.ToolTipText = "به روز رسانی";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 41);
            // 
            // btnSearch
            // 
            this.btnSearch.Image = global::DORSANEX.CRM.Win.Properties.Resources.Find;
            this.btnSearch.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(78, 38);
            this.btnSearch.Text = "جستجو";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 41);
            // 
            // btnFactorSend
            // 
            this.btnFactorSend.Image = global::DORSANEX.CRM.Win.Properties.Resources.Trruck;
            this.btnFactorSend.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnFactorSend.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFactorSend.Name = "btnFactorSend";
            this.btnFactorSend.Size = new System.Drawing.Size(70, 38);
            this.btnFactorSend.Text = "ارسال";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 41);
            // 
            // btnFirstSerial
            // 
            this.btnFirstSerial.Image = global::DORSANEX.CRM.Win.Properties.Resources.address_f2;
            this.btnFirstSerial.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnFirstSerial.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFirstSerial.Name = "btnFirstSerial";
            this.btnFirstSerial.Size = new System.Drawing.Size(80, 38);
            this.btnFirstSerial.Text = "سریال\r\nاول دوره";
            this.btnFirstSerial.Click += new System.EventHandler(this.btnFirstSerial_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 41);
            // 
            // btnFactorService
            // 
            this.btnFactorService.Image = global::DORSANEX.CRM.Win.Properties.Resources.Bime;
            this.btnFactorService.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnFactorService.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnFactorService.Name = "btnFactorService";
            this.btnFactorService.Size = new System.Drawing.Size(81, 38);
            this.btnFactorService.Text = "فاکتور\r\nسرویس";
            this.btnFactorService.Click += new System.EventHandler(this.btnFactorService_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 41);
            // 
            // btnClose
            // 
            this.btnClose.Image = global::DORSANEX.CRM.Win.Properties.Resources.Cancel;
            this.btnClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(67, 36);
            this.btnClose.Text = "خروج";
            this.btnClose.ToolTipText = "Esc";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // grdCRMReceptionDetail
            // 
            this.grdCRMReceptionDetail.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdCRMReceptionDetail.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grdCRMReceptionDetail.DataSource = this.CRMReceptionDetailBS;
            this.grdCRMReceptionDetail.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdCRMReceptionDetail_DesignTimeLayout.LayoutString = resources.GetString("grdCRMReceptionDetail_DesignTimeLayout.LayoutString");
            this.grdCRMReceptionDetail.DesignTimeLayout = grdCRMReceptionDetail_DesignTimeLayout;
            this.grdCRMReceptionDetail.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdCRMReceptionDetail.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
            this.grdCRMReceptionDetail.GroupByBoxVisible = false;
            this.grdCRMReceptionDetail.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdCRMReceptionDetail.Location = new System.Drawing.Point(8, 333);
            this.grdCRMReceptionDetail.Name = "grdCRMReceptionDetail";
            this.grdCRMReceptionDetail.RecordNavigator = true;
            this.grdCRMReceptionDetail.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdCRMReceptionDetail.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdCRMReceptionDetail.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdCRMReceptionDetail.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMReceptionDetail.Size = new System.Drawing.Size(1171, 176);
            this.grdCRMReceptionDetail.TabIndex = 8;
            this.grdCRMReceptionDetail.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdCRMReceptionDetail.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdCRMReceptionDetail.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdCRMReceptionDetail.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdCRMReceptionDetail.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdCRMReceptionDetail.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // CRMReceptionDetailBS
            // 
            this.CRMReceptionDetailBS.DataSource = typeof(DORSANEX.CRMModel.CRMReceptionDetailModel);
            // 
            // grdCRMReception
            // 
            this.grdCRMReception.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdCRMReception.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.grdCRMReception.DataSource = this.CRMReceptionBS;
            this.grdCRMReception.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdCRMReception_DesignTimeLayout.LayoutString = resources.GetString("grdCRMReception_DesignTimeLayout.LayoutString");
            this.grdCRMReception.DesignTimeLayout = grdCRMReception_DesignTimeLayout;
            this.grdCRMReception.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdCRMReception.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
            this.grdCRMReception.Font = new System.Drawing.Font("Tahoma", 9F);
            this.grdCRMReception.GroupByBoxVisible = false;
            this.grdCRMReception.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdCRMReception.Location = new System.Drawing.Point(8, 102);
            this.grdCRMReception.Name = "grdCRMReception";
            this.grdCRMReception.RecordNavigator = true;
            this.grdCRMReception.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdCRMReception.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdCRMReception.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdCRMReception.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMReception.Size = new System.Drawing.Size(1171, 225);
            this.grdCRMReception.TabIndex = 7;
            this.grdCRMReception.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdCRMReception.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdCRMReception.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdCRMReception.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdCRMReception.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdCRMReception.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // CRMReceptionBS
            // 
            this.CRMReceptionBS.DataSource = typeof(DORSANEX.CRMModel.CRMReceptionModel);
            // 
            // rdNotEnd
            // 
            this.rdNotEnd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.rdNotEnd.AutoSize = true;
            this.rdNotEnd.Checked = true;
            this.rdNotEnd.Location = new System.Drawing.Point(1058, 21);
            this.rdNotEnd.Name = "rdNotEnd";
            this.rdNotEnd.Size = new System.Drawing.Size(80, 18);
            this.rdNotEnd.TabIndex = 10;
            this.rdNotEnd.TabStop = true;
            this.rdNotEnd.Text = "اتمام نیافته";
            this.rdNotEnd.UseVisualStyleBackColor = true;
            this.rdNotEnd.CheckedChanged += new System.EventHandler(this.rdNotEnd_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.rdEnded);
            this.groupBox1.Controls.Add(this.rdNotEnd);
            this.groupBox1.Location = new System.Drawing.Point(8, 47);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1171, 49);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            // 
            // rdEnded
            // 
            this.rdEnded.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.rdEnded.AutoSize = true;
            this.rdEnded.Location = new System.Drawing.Point(958, 21);
            this.rdEnded.Name = "rdEnded";
            this.rdEnded.Size = new System.Drawing.Size(76, 18);
            this.rdEnded.TabIndex = 10;
            this.rdEnded.Text = "اتمام یافته";
            this.rdEnded.UseVisualStyleBackColor = true;
            this.rdEnded.CheckedChanged += new System.EventHandler(this.rdNotEnd_CheckedChanged);
            // 
            // btnHelp
            // 
            this.btnHelp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnHelp.Image = global::DORSANEX.CRM.Win.Properties.Resources.Help;
            this.btnHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(73, 38);
            this.btnHelp.Text = "راهنما";
            this.btnHelp.ToolTipText = "برای راهنمایی جهت استفاده از این فرم، کلیک کنید!";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.AccessibleDescription = "c";
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(6, 41);
            // 
            // FormCRMReceptionMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(1187, 517);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.grdCRMReceptionDetail);
            this.Controls.Add(this.grdCRMReception);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FormCRMReceptionMain";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Tag = "0569";
            this.Text = "قبض پذیرش";
            this.Load += new System.EventHandler(this.FormCRMReceptionMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCRMReceptionMain_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCRMReceptionDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CRMReceptionDetailBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCRMReception)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CRMReceptionBS)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Janus.Windows.GridEX.GridEX grdCRMReceptionDetail;
        private Janus.Windows.GridEX.GridEX grdCRMReception;
        private System.Windows.Forms.BindingSource CRMReceptionDetailBS;
        private System.Windows.Forms.BindingSource CRMReceptionBS;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnNew;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripDropDownButton btnExcel;
        private System.Windows.Forms.ToolStripMenuItem btnUpTable;
        private System.Windows.Forms.ToolStripMenuItem btnDownTable;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton btnUpdate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton btnClose;
        private System.Windows.Forms.RadioButton rdNotEnd;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdEnded;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton btnSearch;
        private System.Windows.Forms.ToolStripButton btnFactorSend;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton btnFactorService;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripButton btnFirstSerial;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripDropDownButton btnPrint;
        private System.Windows.Forms.ToolStripMenuItem btnPrint1;
        private System.Windows.Forms.ToolStripMenuItem btnPrint2;
        private System.Windows.Forms.ToolStripMenuItem btnPrint3;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripButton btnHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
    }
}
