namespace DORSANEX.CRM.Win
{
    partial class FormCRMDoServiceMain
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
            Janus.Windows.GridEX.GridEXLayout grdCRMDoServiceDetail_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCRMDoServiceMain));
            Janus.Windows.GridEX.GridEXLayout GrdCRMDoService_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.CRMDoServiceBS = new System.Windows.Forms.BindingSource(this.components);
            this.CRMDoServiceDetailBS = new System.Windows.Forms.BindingSource(this.components);
            this.grdCRMDoServiceDetail = new Janus.Windows.GridEX.GridEX();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnADDQuick = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnEditQuick = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.btnVakeshi = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnShow = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnPrint1 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrint2 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrint3 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrint4 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrint5 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrint6 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrint7 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrint8 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrint9 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrint10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExcel = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnExcelUp = new System.Windows.Forms.ToolStripMenuItem();
            this.btnExcelDown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOPeration = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnEbtalFactor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOk = new System.Windows.Forms.ToolStripMenuItem();
            this.btnRetOK = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSelect = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.filterEditor1 = new Janus.Windows.FilterEditor.FilterEditor();
            this.GrdCRMDoService = new Janus.Windows.GridEX.GridEX();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            ((System.ComponentModel.ISupportInitialize)(this.CRMDoServiceBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CRMDoServiceDetailBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCRMDoServiceDetail)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdCRMDoService)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // CRMDoServiceBS
            // 
            this.CRMDoServiceBS.DataSource = typeof(DORSANEX.CRMModel.CRMDoServiceModel);
            // 
            // CRMDoServiceDetailBS
            // 
            this.CRMDoServiceDetailBS.DataSource = typeof(DORSANEX.CRMModel.CRMDoServiceDetailModel);
            // 
            // grdCRMDoServiceDetail
            // 
            this.grdCRMDoServiceDetail.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdCRMDoServiceDetail.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMDoServiceDetail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdCRMDoServiceDetail.DataSource = this.CRMDoServiceDetailBS;
            this.grdCRMDoServiceDetail.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdCRMDoServiceDetail_DesignTimeLayout.LayoutString = resources.GetString("grdCRMDoServiceDetail_DesignTimeLayout.LayoutString");
            this.grdCRMDoServiceDetail.DesignTimeLayout = grdCRMDoServiceDetail_DesignTimeLayout;
            this.grdCRMDoServiceDetail.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdCRMDoServiceDetail.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
            this.grdCRMDoServiceDetail.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.grdCRMDoServiceDetail.GroupByBoxVisible = false;
            this.grdCRMDoServiceDetail.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdCRMDoServiceDetail.Location = new System.Drawing.Point(11, 414);
            this.grdCRMDoServiceDetail.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.grdCRMDoServiceDetail.Name = "grdCRMDoServiceDetail";
            this.grdCRMDoServiceDetail.RecordNavigator = true;
            this.grdCRMDoServiceDetail.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdCRMDoServiceDetail.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdCRMDoServiceDetail.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdCRMDoServiceDetail.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMDoServiceDetail.Size = new System.Drawing.Size(1052, 159);
            this.grdCRMDoServiceDetail.TabIndex = 34;
            this.grdCRMDoServiceDetail.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdCRMDoServiceDetail.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdCRMDoServiceDetail.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdCRMDoServiceDetail.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMDoServiceDetail.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.grdCRMDoServiceDetail.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdCRMDoServiceDetail.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdCRMDoServiceDetail.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnADDQuick,
            this.toolStripSeparator1,
            this.btnEditQuick,
            this.toolStripSeparator11,
            this.btnDelete,
            this.toolStripSeparator9,
            this.btnVakeshi,
            this.toolStripSeparator2,
            this.btnShow,
            this.toolStripSeparator6,
            this.ToolStripDropDownButton1,
            this.toolStripSeparator7,
            this.btnExcel,
            this.toolStripSeparator4,
            this.btnOPeration,
            this.toolStripSeparator10,
            this.btnSelect,
            this.btnHelp,
            this.toolStripSeparator12,
            this.toolStripButton1});
            this.toolStrip1.Location = new System.Drawing.Point(5, 6);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1061, 39);
            this.toolStrip1.TabIndex = 32;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnADDQuick
            // 
            this.btnADDQuick.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnADDQuick.Image = global::DORSANEX.CRM.Win.Properties.Resources.add;
            this.btnADDQuick.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnADDQuick.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnADDQuick.Name = "btnADDQuick";
            this.btnADDQuick.Size = new System.Drawing.Size(65, 36);
            this.btnADDQuick.Text = "جدید";
            this.btnADDQuick.Click += new System.EventHandler(this.btnADDQuick_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // btnEditQuick
            // 
            this.btnEditQuick.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEditQuick.Image = global::DORSANEX.CRM.Win.Properties.Resources.edit;
            this.btnEditQuick.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnEditQuick.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEditQuick.Name = "btnEditQuick";
            this.btnEditQuick.Size = new System.Drawing.Size(70, 36);
            this.btnEditQuick.Text = "اصلاح";
            this.btnEditQuick.Click += new System.EventHandler(this.btnEditQuick_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 39);
            // 
            // btnDelete
            // 
            this.btnDelete.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDelete.Image = global::DORSANEX.CRM.Win.Properties.Resources.delete;
            this.btnDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(66, 36);
            this.btnDelete.Text = "حذف";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 39);
            // 
            // btnVakeshi
            // 
            this.btnVakeshi.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnVakeshi.Image = global::DORSANEX.CRM.Win.Properties.Resources.Macros;
            this.btnVakeshi.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnVakeshi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnVakeshi.Name = "btnVakeshi";
            this.btnVakeshi.Size = new System.Drawing.Size(75, 36);
            this.btnVakeshi.Text = "به روز\r\nرسانی";
            this.btnVakeshi.Click += new System.EventHandler(this.btnVakeshi_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // btnShow
            // 
            this.btnShow.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnShow.Image = global::DORSANEX.CRM.Win.Properties.Resources.magnifying_glass1;
            this.btnShow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnShow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(73, 36);
            this.btnShow.Text = "نمایش";
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
            // 
            // ToolStripDropDownButton1
            // 
            this.ToolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPrint1,
            this.btnPrint2,
            this.btnPrint3,
            this.btnPrint4,
            this.btnPrint5,
            this.btnPrint6,
            this.btnPrint7,
            this.btnPrint8,
            this.btnPrint9,
            this.btnPrint10});
            this.ToolStripDropDownButton1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ToolStripDropDownButton1.Image = global::DORSANEX.CRM.Win.Properties.Resources.print;
            this.ToolStripDropDownButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ToolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripDropDownButton1.Name = "ToolStripDropDownButton1";
            this.ToolStripDropDownButton1.Size = new System.Drawing.Size(71, 36);
            this.ToolStripDropDownButton1.Text = "چاپ";
            // 
            // btnPrint1
            // 
            this.btnPrint1.Name = "btnPrint1";
            this.btnPrint1.Size = new System.Drawing.Size(126, 22);
            this.btnPrint1.Text = "چاپ نوع 1";
            this.btnPrint1.Click += new System.EventHandler(this.btnPrint1_Click);
            // 
            // btnPrint2
            // 
            this.btnPrint2.Name = "btnPrint2";
            this.btnPrint2.Size = new System.Drawing.Size(126, 22);
            this.btnPrint2.Text = "چاپ نوع 2";
            this.btnPrint2.Click += new System.EventHandler(this.btnPrint2_Click);
            // 
            // btnPrint3
            // 
            this.btnPrint3.Name = "btnPrint3";
            this.btnPrint3.Size = new System.Drawing.Size(126, 22);
            this.btnPrint3.Text = "چاپ نوع 3";
            this.btnPrint3.Click += new System.EventHandler(this.btnPrint3_Click);
            // 
            // btnPrint4
            // 
            this.btnPrint4.Name = "btnPrint4";
            this.btnPrint4.Size = new System.Drawing.Size(126, 22);
            this.btnPrint4.Text = "چاپ نوع 4";
            this.btnPrint4.Click += new System.EventHandler(this.btnPrint4_Click);
            // 
            // btnPrint5
            // 
            this.btnPrint5.Name = "btnPrint5";
            this.btnPrint5.Size = new System.Drawing.Size(126, 22);
            this.btnPrint5.Text = "چاپ نوع 5";
            this.btnPrint5.Click += new System.EventHandler(this.btnPrint5_Click);
            // 
            // btnPrint6
            // 
            this.btnPrint6.Name = "btnPrint6";
            this.btnPrint6.Size = new System.Drawing.Size(126, 22);
            this.btnPrint6.Text = "چاپ نوع 6";
            this.btnPrint6.Click += new System.EventHandler(this.btnPrint6_Click);
            // 
            // btnPrint7
            // 
            this.btnPrint7.Name = "btnPrint7";
            this.btnPrint7.Size = new System.Drawing.Size(126, 22);
            this.btnPrint7.Text = "چاپ نوع 7";
            this.btnPrint7.Click += new System.EventHandler(this.btnPrint7_Click);
            // 
            // btnPrint8
            // 
            this.btnPrint8.Name = "btnPrint8";
            this.btnPrint8.Size = new System.Drawing.Size(126, 22);
            this.btnPrint8.Text = "چاپ نوع 8";
            this.btnPrint8.Click += new System.EventHandler(this.btnPrint8_Click);
            // 
            // btnPrint9
            // 
            this.btnPrint9.Name = "btnPrint9";
            this.btnPrint9.Size = new System.Drawing.Size(126, 22);
            this.btnPrint9.Text = "چاپ نوع 9";
            this.btnPrint9.Click += new System.EventHandler(this.btnPrint9_Click);
            // 
            // btnPrint10
            // 
            this.btnPrint10.Name = "btnPrint10";
            this.btnPrint10.Size = new System.Drawing.Size(126, 22);
            this.btnPrint10.Text = "چاپ نوع 10";
            this.btnPrint10.Click += new System.EventHandler(this.btnPrint10_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 39);
            // 
            // btnExcel
            // 
            this.btnExcel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnExcelUp,
            this.btnExcelDown});
            this.btnExcel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExcel.Image = global::DORSANEX.CRM.Win.Properties.Resources.Excel2007;
            this.btnExcel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(80, 36);
            this.btnExcel.Text = "اکسل";
            // 
            // btnExcelUp
            // 
            this.btnExcelUp.Name = "btnExcelUp";
            this.btnExcelUp.Size = new System.Drawing.Size(123, 22);
            this.btnExcelUp.Text = "جدول بالا";
            this.btnExcelUp.Click += new System.EventHandler(this.btnExcelUp_Click);
            // 
            // btnExcelDown
            // 
            this.btnExcelDown.Name = "btnExcelDown";
            this.btnExcelDown.Size = new System.Drawing.Size(123, 22);
            this.btnExcelDown.Text = "جدول پائین";
            this.btnExcelDown.Click += new System.EventHandler(this.btnExcelDown_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // btnOPeration
            // 
            this.btnOPeration.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnEbtalFactor,
            this.toolStripMenuItem2,
            this.btnOk,
            this.btnRetOK});
            this.btnOPeration.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOPeration.Image = global::DORSANEX.CRM.Win.Properties.Resources.Bime;
            this.btnOPeration.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnOPeration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOPeration.Name = "btnOPeration";
            this.btnOPeration.Size = new System.Drawing.Size(90, 36);
            this.btnOPeration.Text = "عملیات\r\nسرویس";
            // 
            // btnEbtalFactor
            // 
            this.btnEbtalFactor.Image = global::DORSANEX.CRM.Win.Properties.Resources.delete;
            this.btnEbtalFactor.Name = "btnEbtalFactor";
            this.btnEbtalFactor.Size = new System.Drawing.Size(141, 22);
            this.btnEbtalFactor.Text = "ابطال سرویس";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(138, 6);
            // 
            // btnOk
            // 
            this.btnOk.Image = global::DORSANEX.CRM.Win.Properties.Resources.apply_f2;
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(141, 22);
            this.btnOk.Text = "تائید سرویس";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnRetOK
            // 
            this.btnRetOK.Image = global::DORSANEX.CRM.Win.Properties.Resources.Cancel;
            this.btnRetOK.Name = "btnRetOK";
            this.btnRetOK.Size = new System.Drawing.Size(141, 22);
            this.btnRetOK.Text = "برگشت از تائید";
            this.btnRetOK.Click += new System.EventHandler(this.btnRetOK_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 39);
            // 
            // btnSelect
            // 
            this.btnSelect.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelect.Image = global::DORSANEX.CRM.Win.Properties.Resources.apply_f2;
            this.btnSelect.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(72, 36);
            this.btnSelect.Text = "انتخاب";
            this.btnSelect.Visible = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripButton1.Image = global::DORSANEX.CRM.Win.Properties.Resources.Cancel;
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(67, 36);
            this.toolStripButton1.Text = "خروج";
            this.toolStripButton1.ToolTipText = "Esc";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // filterEditor1
            // 
            this.filterEditor1.AutoApply = true;
            this.filterEditor1.BackColor = System.Drawing.Color.Transparent;
            this.filterEditor1.BuiltInTextsData = resources.GetString("filterEditor1.BuiltInTextsData");
            this.filterEditor1.DefaultConditionOperator = Janus.Data.ConditionOperator.Contains;
            this.filterEditor1.Dock = System.Windows.Forms.DockStyle.Top;
            this.filterEditor1.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.UseFormatStyle;
            this.filterEditor1.Location = new System.Drawing.Point(5, 45);
            this.filterEditor1.MinSize = new System.Drawing.Size(16, 46);
            this.filterEditor1.Name = "filterEditor1";
            this.filterEditor1.Office2007ColorScheme = Janus.Windows.Common.Office2007ColorScheme.Default;
            this.filterEditor1.ScrollMode = Janus.Windows.UI.Dock.ScrollMode.Both;
            this.filterEditor1.ScrollStep = 15;
            this.filterEditor1.Size = new System.Drawing.Size(1061, 83);
            this.filterEditor1.SourceControl = this.GrdCRMDoService;
            // 
            // GrdCRMDoService
            // 
            this.GrdCRMDoService.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdCRMDoService.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdCRMDoService.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GrdCRMDoService.DataSource = this.CRMDoServiceBS;
            this.GrdCRMDoService.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdCRMDoService_DesignTimeLayout.LayoutString = resources.GetString("GrdCRMDoService_DesignTimeLayout.LayoutString");
            this.GrdCRMDoService.DesignTimeLayout = GrdCRMDoService_DesignTimeLayout;
            this.GrdCRMDoService.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GrdCRMDoService.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
            this.GrdCRMDoService.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdCRMDoService.GroupByBoxVisible = false;
            this.GrdCRMDoService.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdCRMDoService.Location = new System.Drawing.Point(11, 135);
            this.GrdCRMDoService.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.GrdCRMDoService.Name = "GrdCRMDoService";
            this.GrdCRMDoService.RecordNavigator = true;
            this.GrdCRMDoService.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdCRMDoService.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdCRMDoService.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdCRMDoService.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdCRMDoService.Size = new System.Drawing.Size(1052, 271);
            this.GrdCRMDoService.TabIndex = 44;
            this.GrdCRMDoService.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdCRMDoService.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdCRMDoService.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdCRMDoService.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdCRMDoService.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdCRMDoService.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::DORSANEX.CRM.Win.Properties.Resources.loading;
            this.pictureBox1.Location = new System.Drawing.Point(1029, 144);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(27, 26);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 46;
            this.pictureBox1.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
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
            // FormCRMDoServiceMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1071, 582);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.GrdCRMDoService);
            this.Controls.Add(this.grdCRMDoServiceDetail);
            this.Controls.Add(this.filterEditor1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FormCRMDoServiceMain";
            this.Tag = "0570";
            this.Text = "انجام سرویس";
            this.Load += new System.EventHandler(this.FormCRMDoServiceMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCRMDoServiceMain_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.CRMDoServiceBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CRMDoServiceDetailBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdCRMDoServiceDetail)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdCRMDoService)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.BindingSource CRMDoServiceBS;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton btnSelect;
        private System.Windows.Forms.ToolStripDropDownButton ToolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem btnPrint1;
        private System.Windows.Forms.ToolStripMenuItem btnPrint2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton btnVakeshi;
        private Janus.Windows.GridEX.GridEX grdCRMDoServiceDetail;
        private System.Windows.Forms.BindingSource CRMDoServiceDetailBS;
        private System.Windows.Forms.ToolStripMenuItem btnPrint3;
        private System.Windows.Forms.ToolStripMenuItem btnPrint4;
        private System.Windows.Forms.ToolStripMenuItem btnPrint5;
        private System.Windows.Forms.ToolStripMenuItem btnPrint6;
        private System.Windows.Forms.ToolStripMenuItem btnPrint7;
        private System.Windows.Forms.ToolStripMenuItem btnPrint8;
        private System.Windows.Forms.ToolStripMenuItem btnPrint9;
        private System.Windows.Forms.ToolStripMenuItem btnPrint10;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripButton btnADDQuick;
        private System.Windows.Forms.ToolStripButton btnEditQuick;
        private System.Windows.Forms.ToolStripDropDownButton btnExcel;
        private System.Windows.Forms.ToolStripMenuItem btnExcelUp;
        private System.Windows.Forms.ToolStripMenuItem btnExcelDown;
        private System.Windows.Forms.ToolStripDropDownButton btnOPeration;
        private System.Windows.Forms.ToolStripMenuItem btnEbtalFactor;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem btnOk;
        private System.Windows.Forms.ToolStripMenuItem btnRetOK;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private Janus.Windows.FilterEditor.FilterEditor filterEditor1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private Janus.Windows.GridEX.GridEX GrdCRMDoService;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripButton btnShow;
        private System.Windows.Forms.ToolStripButton btnHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
    }
}
