namespace DORSANEX.IndustrialAcc
{
    partial class FormFormulaMain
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFormulaMain));
            Janus.Windows.GridEX.GridEXLayout GrdFormula_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout GrdIngredients_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOper = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAdremIng = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnStatusChange = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnTreeBOM = new System.Windows.Forms.ToolStripMenuItem();
            this.btnCostEstimate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.btnVakeshi = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnShow = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPrint = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnPrintKoli = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrintFormula = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExcel = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSelect = new System.Windows.Forms.ToolStripButton();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.GrdFormula = new Janus.Windows.GridEX.GridEX();
            this.FormulaBS = new System.Windows.Forms.BindingSource(this.components);
            this.GrdIngredients = new Janus.Windows.GridEX.GridEX();
            this.IngredientsBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtQuantity = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdFormula)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormulaBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GrdIngredients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IngredientsBS)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuantity)).BeginInit();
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
            this.toolStripSeparator10,
            this.btnSelect,
            this.btnCancel});
            this.toolStrip1.Location = new System.Drawing.Point(5, 6);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(971, 40);
            this.toolStrip1.TabIndex = 26;
            this.toolStrip1.Text = "toolStrip1";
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
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 40);
            // 
            // btnOper
            // 
            this.btnOper.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCopy,
            this.btnAdremIng,
            this.toolStripMenuItem1,
            this.btnStatusChange,
            this.toolStripSeparator3,
            this.btnTreeBOM,
            this.btnCostEstimate});
            this.btnOper.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.dbrestore;
            this.btnOper.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOper.Name = "btnOper";
            this.btnOper.Size = new System.Drawing.Size(121, 37);
            this.btnOper.Text = "عملیات فرمول";
            // 
            // btnCopy
            // 
            this.btnCopy.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.New_Ctrl_Insert;
            this.btnCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(216, 26);
            this.btnCopy.Text = "کپی فرمول";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // btnAdremIng
            // 
            this.btnAdremIng.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.tick;
            this.btnAdremIng.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnAdremIng.Name = "btnAdremIng";
            this.btnAdremIng.Size = new System.Drawing.Size(216, 26);
            this.btnAdremIng.Text = "حذف / اضافه کالای مصرفی";
            this.btnAdremIng.Click += new System.EventHandler(this.btnAdremIng_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(213, 6);
            // 
            // btnStatusChange
            // 
            this.btnStatusChange.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Refresh;
            this.btnStatusChange.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnStatusChange.Name = "btnStatusChange";
            this.btnStatusChange.Size = new System.Drawing.Size(216, 26);
            this.btnStatusChange.Text = "فعال / غیرفعال";
            this.btnStatusChange.Click += new System.EventHandler(this.btnStatusChange_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(213, 6);
            // 
            // btnTreeBOM
            // 
            this.btnTreeBOM.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.DESKTOP;
            this.btnTreeBOM.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnTreeBOM.Name = "btnTreeBOM";
            this.btnTreeBOM.Size = new System.Drawing.Size(216, 26);
            this.btnTreeBOM.Text = "درخت محصول";
            this.btnTreeBOM.Click += new System.EventHandler(this.btnTreeBOM_Click);
            // 
            // btnCostEstimate
            // 
            this.btnCostEstimate.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Edit_Crl_Enter;
            this.btnCostEstimate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnCostEstimate.Name = "btnCostEstimate";
            this.btnCostEstimate.Size = new System.Drawing.Size(216, 26);
            this.btnCostEstimate.Text = "تخمین بهای تمام شده";
            this.btnCostEstimate.Click += new System.EventHandler(this.btnCostEstimate_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 40);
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
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 40);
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
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 40);
            // 
            // btnPrint
            // 
            this.btnPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPrintKoli,
            this.btnPrintFormula});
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
            // btnPrintFormula
            // 
            this.btnPrintFormula.Image = ((System.Drawing.Image)(resources.GetObject("btnPrintFormula.Image")));
            this.btnPrintFormula.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnPrintFormula.Name = "btnPrintFormula";
            this.btnPrintFormula.Size = new System.Drawing.Size(133, 26);
            this.btnPrintFormula.Text = "چاپ فرمول";
            this.btnPrintFormula.Click += new System.EventHandler(this.btnPrintFormula_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 40);
            // 
            // btnExcel
            // 
            this.btnExcel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.btnExcel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Excel2007;
            this.btnExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(83, 37);
            this.btnExcel.Text = "اكسل";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem2.Image")));
            this.toolStripMenuItem2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(164, 22);
            this.toolStripMenuItem2.Text = "اکسل جدول بالا";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem3.Image")));
            this.toolStripMenuItem3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(164, 22);
            this.toolStripMenuItem3.Text = "اکسل جدول پایین";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 40);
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
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 40);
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
            // GrdFormula
            // 
            this.GrdFormula.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdFormula.AllowRemoveColumns = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdFormula.DataSource = this.FormulaBS;
            this.GrdFormula.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdFormula_DesignTimeLayout.LayoutString = resources.GetString("GrdFormula_DesignTimeLayout.LayoutString");
            this.GrdFormula.DesignTimeLayout = GrdFormula_DesignTimeLayout;
            this.GrdFormula.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrdFormula.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GrdFormula.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdFormula.GroupByBoxVisible = false;
            this.GrdFormula.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdFormula.Location = new System.Drawing.Point(5, 90);
            this.GrdFormula.Name = "GrdFormula";
            this.GrdFormula.RecordNavigator = true;
            this.GrdFormula.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdFormula.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdFormula.RowHeaderContent = (Janus.Windows.GridEX.RowHeaderContent)3;
            this.GrdFormula.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdFormula.Size = new System.Drawing.Size(971, 255);
            this.GrdFormula.TabIndex = 27;
            this.GrdFormula.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdFormula.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdFormula.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdFormula.VisualStyle = (Janus.Windows.GridEX.VisualStyle)2;
            this.GrdFormula.VisualStyleAreas.HeadersStyle = (Janus.Windows.GridEX.VisualStyle)2;
            this.GrdFormula.VisualStyleAreas.ScrollBarsStyle = (Janus.Windows.GridEX.VisualStyle)2;
            // 
            // FormulaBS
            // 
            this.FormulaBS.DataSource = typeof(DORSANEX.IndustrialAccModel.FormulaModel);
            // 
            // GrdIngredients
            // 
            this.GrdIngredients.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdIngredients.DataSource = this.IngredientsBS;
            this.GrdIngredients.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdIngredients_DesignTimeLayout.LayoutString = resources.GetString("GrdIngredients_DesignTimeLayout.LayoutString");
            this.GrdIngredients.DesignTimeLayout = GrdIngredients_DesignTimeLayout;
            this.GrdIngredients.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.GrdIngredients.EnterKeyBehavior = (Janus.Windows.GridEX.EnterKeyBehavior)1;
            this.GrdIngredients.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GrdIngredients.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.GrdIngredients.GroupByBoxVisible = false;
            this.GrdIngredients.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdIngredients.Location = new System.Drawing.Point(5, 345);
            this.GrdIngredients.Name = "GrdIngredients";
            this.GrdIngredients.RecordNavigator = true;
            this.GrdIngredients.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdIngredients.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdIngredients.RowHeaderContent = (Janus.Windows.GridEX.RowHeaderContent)3;
            this.GrdIngredients.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdIngredients.Size = new System.Drawing.Size(971, 172);
            this.GrdIngredients.TabIndex = 28;
            this.GrdIngredients.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdIngredients.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdIngredients.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdIngredients.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdIngredients.TotalRowPosition = (Janus.Windows.GridEX.TotalRowPosition)1;
            this.GrdIngredients.VisualStyle = (Janus.Windows.GridEX.VisualStyle)2;
            this.GrdIngredients.VisualStyleAreas.HeadersStyle = (Janus.Windows.GridEX.VisualStyle)2;
            this.GrdIngredients.VisualStyleAreas.ScrollBarsStyle = (Janus.Windows.GridEX.VisualStyle)2;
            // 
            // IngredientsBS
            // 
            this.IngredientsBS.DataSource = typeof(DORSANEX.IndustrialAccModel.IngredientsModel);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtQuantity);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(5, 46);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(971, 44);
            this.groupBox1.TabIndex = 29;
            this.groupBox1.TabStop = false;
            this.groupBox1.Visible = false;
            // 
            // txtQuantity
            // 
            this.txtQuantity.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtQuantity.Location = new System.Drawing.Point(723, 15);
            this.txtQuantity.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.txtQuantity.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtQuantity.Name = "txtQuantity";
            this.txtQuantity.Size = new System.Drawing.Size(96, 23);
            this.txtQuantity.TabIndex = 1;
            this.txtQuantity.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(825, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "مقدار تولید:";
            // 
            // FormFormulaMain
            // 
            this.ClientSize = new System.Drawing.Size(981, 523);
            this.Controls.Add(this.GrdFormula);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.GrdIngredients);
            this.Controls.Add(this.toolStrip1);
            this.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.Name = "FormFormulaMain";
            this.Padding = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Tag = "0340";
            this.Text = "تعرف فرمول ساخت";
            this.Load += new System.EventHandler(this.FormFormulaMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormFormulaMain_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdFormula)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FormulaBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GrdIngredients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IngredientsBS)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtQuantity)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.BindingSource FormulaBS;
        private Janus.Windows.GridEX.GridEX GrdFormula;
        private System.Windows.Forms.ToolStripButton btnSelect;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.ToolStripButton btnVakeshi;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton btnShow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripDropDownButton btnPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem btnPrintKoli;
        private System.Windows.Forms.ToolStripMenuItem btnPrintFormula;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripDropDownButton btnOper;
        private System.Windows.Forms.ToolStripMenuItem btnCopy;
        private System.Windows.Forms.ToolStripMenuItem btnTreeBOM;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem btnStatusChange;
        private Janus.Windows.GridEX.GridEX GrdIngredients;
        private System.Windows.Forms.BindingSource IngredientsBS;
        private System.Windows.Forms.ToolStripMenuItem btnCostEstimate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown txtQuantity;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripButton btnHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripDropDownButton btnExcel;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem btnAdremIng;
    }
}
