namespace DORSANEX.IndustrialAcc
{
    partial class FormPinpFormulaMain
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
            Janus.Windows.GridEX.GridEXLayout grdPinpFormula_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GrdPinpFormulaDetail_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPinpFormulaMain));
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.grdPinpFormula = new Janus.Windows.GridEX.GridEX();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.GrdPinpFormulaDetail = new Janus.Windows.GridEX.GridEX();
            this.PinpFormulaDetailBS = new System.Windows.Forms.BindingSource(this.components);
            this.PinpFormulaBS = new System.Windows.Forms.BindingSource(this.components);
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.btnOper = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.btnTreeBOM = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnStatusChange = new System.Windows.Forms.ToolStripMenuItem();
            this.btnVakeshi = new System.Windows.Forms.ToolStripButton();
            this.btnShow = new System.Windows.Forms.ToolStripButton();
            this.btnPrint = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnPrintKoli = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrintPinpFormula = new System.Windows.Forms.ToolStripMenuItem();
            this.btnExcel = new System.Windows.Forms.ToolStripButton();
            this.btnSelect = new System.Windows.Forms.ToolStripButton();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.btnHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPinpFormula)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdPinpFormulaDetail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PinpFormulaDetailBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PinpFormulaBS)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 40);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 40);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.toolStripSeparator1,
            this.btnEdit,
            this.toolStripSeparator2,
            this.btnDelete,
            this.toolStripSeparator4,
            this.btnOper,
            this.toolStripSeparator9,
            this.btnVakeshi,
            this.toolStripSeparator6,
            this.btnShow,
            this.toolStripSeparator5,
            this.btnPrint,
            this.toolStripSeparator7,
            this.btnExcel,
            this.toolStripSeparator8,
            this.btnHelp,
            this.toolStripSeparator3,
            this.btnSelect,
            this.btnCancel});
            this.toolStrip1.Location = new System.Drawing.Point(5, 6);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1021, 40);
            this.toolStrip1.TabIndex = 26;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 40);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 40);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 40);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 40);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 40);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 40);
            // 
            // grdPinpFormula
            // 
            this.grdPinpFormula.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdPinpFormula.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdPinpFormula.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdPinpFormula.DataSource = this.PinpFormulaBS;
            this.grdPinpFormula.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdPinpFormula_DesignTimeLayout.LayoutString = resources.GetString("grdPinpFormula_DesignTimeLayout.LayoutString");
            this.grdPinpFormula.DesignTimeLayout = grdPinpFormula_DesignTimeLayout;
            this.grdPinpFormula.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdPinpFormula.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.grdPinpFormula.GroupByBoxVisible = false;
            this.grdPinpFormula.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdPinpFormula.Location = new System.Drawing.Point(8, 49);
            this.grdPinpFormula.Name = "grdPinpFormula";
            this.grdPinpFormula.RecordNavigator = true;
            this.grdPinpFormula.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdPinpFormula.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdPinpFormula.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdPinpFormula.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdPinpFormula.Size = new System.Drawing.Size(1015, 281);
            this.grdPinpFormula.TabIndex = 27;
            this.grdPinpFormula.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdPinpFormula.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdPinpFormula.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdPinpFormula.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdPinpFormula.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdPinpFormula.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.GrdPinpFormulaDetail);
            this.groupBox1.Location = new System.Drawing.Point(8, 336);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1015, 206);
            this.groupBox1.TabIndex = 31;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "محصولات تکمیل شده نهایی";
            // 
            // GrdPinpFormulaDetail
            // 
            this.GrdPinpFormulaDetail.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdPinpFormulaDetail.DataSource = this.PinpFormulaDetailBS;
            this.GrdPinpFormulaDetail.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdPinpFormulaDetail_DesignTimeLayout.LayoutString = resources.GetString("GrdPinpFormulaDetail_DesignTimeLayout.LayoutString");
            this.GrdPinpFormulaDetail.DesignTimeLayout = GrdPinpFormulaDetail_DesignTimeLayout;
            this.GrdPinpFormulaDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdPinpFormulaDetail.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GrdPinpFormulaDetail.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdPinpFormulaDetail.GroupByBoxVisible = false;
            this.GrdPinpFormulaDetail.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdPinpFormulaDetail.Location = new System.Drawing.Point(3, 19);
            this.GrdPinpFormulaDetail.Name = "GrdPinpFormulaDetail";
            this.GrdPinpFormulaDetail.RecordNavigator = true;
            this.GrdPinpFormulaDetail.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdPinpFormulaDetail.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdPinpFormulaDetail.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdPinpFormulaDetail.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpFormulaDetail.Size = new System.Drawing.Size(1009, 184);
            this.GrdPinpFormulaDetail.TabIndex = 28;
            this.GrdPinpFormulaDetail.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdPinpFormulaDetail.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdPinpFormulaDetail.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdPinpFormulaDetail.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdPinpFormulaDetail.TotalRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(235)))));
            this.GrdPinpFormulaDetail.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdPinpFormulaDetail.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdPinpFormulaDetail.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdPinpFormulaDetail.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // PinpFormulaDetailBS
            // 
            this.PinpFormulaDetailBS.DataSource = typeof(DORSANEX.IndustrialAccModel.PinpFormulaDetailModel);
            // 
            // PinpFormulaBS
            // 
            this.PinpFormulaBS.DataSource = typeof(DORSANEX.IndustrialAccModel.PinpFormulaModel);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.add;
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(68, 37);
            this.btnAdd.Text = "جديد";
            this.btnAdd.ToolTipText = "F4";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.edit;
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(71, 37);
            this.btnEdit.Text = "اصلاح";
            this.btnEdit.ToolTipText = "F6";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.delete;
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(68, 37);
            this.btnDelete.Text = "حذف";
            this.btnDelete.ToolTipText = "F8";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnOper
            // 
            this.btnOper.AutoSize = false;
            this.btnOper.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCopy,
            this.btnTreeBOM,
            this.toolStripMenuItem1,
            this.btnStatusChange});
            this.btnOper.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.dbrestore;
            this.btnOper.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOper.Name = "btnOper";
            this.btnOper.Size = new System.Drawing.Size(137, 45);
            this.btnOper.Text = "عملیات فرمول";
            // 
            // btnCopy
            // 
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(149, 22);
            this.btnCopy.Text = "کپی فرمول";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnTreeBOM
            // 
            this.btnTreeBOM.Name = "btnTreeBOM";
            this.btnTreeBOM.Size = new System.Drawing.Size(149, 22);
            this.btnTreeBOM.Text = "درخت محصول";
            this.btnTreeBOM.Click += new System.EventHandler(this.btnTreeBOM_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(146, 6);
            // 
            // btnStatusChange
            // 
            this.btnStatusChange.Name = "btnStatusChange";
            this.btnStatusChange.Size = new System.Drawing.Size(149, 22);
            this.btnStatusChange.Text = "فعال / غیرفعال";
            this.btnStatusChange.Click += new System.EventHandler(this.btnStatusChange_Click);
            // 
            // btnVakeshi
            // 
            this.btnVakeshi.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Macros1;
            this.btnVakeshi.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnVakeshi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnVakeshi.Name = "btnVakeshi";
            this.btnVakeshi.Size = new System.Drawing.Size(109, 37);
            this.btnVakeshi.Text = "به روز رسانی";
            this.btnVakeshi.Click += new System.EventHandler(this.btnVakeshi_Click);
            // 
            // btnShow
            // 
            this.btnShow.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.magnifying_glass1;
            this.btnShow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnShow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(87, 37);
            this.btnShow.Text = "مشاهده";
            this.btnShow.ToolTipText = "F10";
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPrintKoli,
            this.btnPrintPinpFormula});
            this.btnPrint.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.print;
            this.btnPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(74, 37);
            this.btnPrint.Text = "چاپ";
            // 
            // btnPrintKoli
            // 
            this.btnPrintKoli.Image = ((System.Drawing.Image)(resources.GetObject("btnPrintKoli.Image")));
            this.btnPrintKoli.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnPrintKoli.Name = "btnPrintKoli";
            this.btnPrintKoli.Size = new System.Drawing.Size(133, 26);
            this.btnPrintKoli.Text = "چاپ جدول";
            this.btnPrintKoli.Click += new System.EventHandler(this.btnPrintKoli_Click);
            // 
            // btnPrintPinpFormula
            // 
            this.btnPrintPinpFormula.Image = ((System.Drawing.Image)(resources.GetObject("btnPrintPinpFormula.Image")));
            this.btnPrintPinpFormula.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnPrintPinpFormula.Name = "btnPrintPinpFormula";
            this.btnPrintPinpFormula.Size = new System.Drawing.Size(133, 26);
            this.btnPrintPinpFormula.Text = "چاپ فرمول";
            this.btnPrintPinpFormula.Click += new System.EventHandler(this.btnPrintPinpFormula_Click);
            // 
            // btnExcel
            // 
            this.btnExcel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Excel2007;
            this.btnExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(74, 37);
            this.btnExcel.Text = "اكسل";
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnSelect
            // 
            this.btnSelect.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.apply_f2;
            this.btnSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 37);
            this.btnSelect.Text = "انتخاب";
            this.btnSelect.ToolTipText = "F5";
            this.btnSelect.Visible = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Cancel;
            this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(68, 37);
            this.btnCancel.Text = "خروج";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnHelp.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Help;
            this.btnHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(73, 37);
            this.btnHelp.Text = "راهنما";
            this.btnHelp.ToolTipText = "برای راهنمایی جهت استفاده از این فرم، کلیک کنید!";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 40);
            // 
            // FormPinpFormulaMain
            // 
            this.ClientSize = new System.Drawing.Size(1031, 551);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grdPinpFormula);
            this.Controls.Add(this.toolStrip1);
            this.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.Name = "FormPinpFormulaMain";
            this.Padding = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Tag = "0613";
            this.Text = "فرمول تکمیل محصول";
            this.Load += new System.EventHandler(this.FormPinpFormulaMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPinpFormulaMain_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPinpFormula)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GrdPinpFormulaDetail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PinpFormulaDetailBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PinpFormulaBS)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.BindingSource PinpFormulaBS;
        private Janus.Windows.GridEX.GridEX grdPinpFormula;
        private System.Windows.Forms.ToolStripButton btnSelect;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.ToolStripButton btnVakeshi;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton btnShow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripDropDownButton btnPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton btnExcel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem btnPrintKoli;
        private System.Windows.Forms.ToolStripMenuItem btnPrintPinpFormula;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripDropDownButton btnOper;
        private System.Windows.Forms.ToolStripMenuItem btnCopy;
        private System.Windows.Forms.ToolStripMenuItem btnTreeBOM;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem btnStatusChange;
        private System.Windows.Forms.BindingSource PinpFormulaDetailBS;
        private System.Windows.Forms.GroupBox groupBox1;
        private Janus.Windows.GridEX.GridEX GrdPinpFormulaDetail;
        private System.Windows.Forms.ToolStripButton btnHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    }
}
