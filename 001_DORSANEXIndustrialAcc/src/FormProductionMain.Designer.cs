namespace DORSANEX.IndustrialAcc
{
    partial class FormProductionMain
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
            Janus.Windows.GridEX.GridEXLayout GrdProduction_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProductionMain));
            Janus.Windows.GridEX.GridEXLayout grdProductionIngredients_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            Janus.Windows.GridEX.GridEXLayout grdProductionLossProduct_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAutoSave = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnAutoEditSave = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAutoSaveWithCB = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOperation = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnOK = new System.Windows.Forms.ToolStripMenuItem();
            this.btnOkUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCreateFormula = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSerials = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPeyvast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.btnVakeshi = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.btnShow = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnShowSanad = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPrint = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnPrint1 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrint2 = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrint3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.چاپلیستتولیدToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPrintTajmi = new System.Windows.Forms.ToolStripMenuItem();
            this.btnPrintDaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnExcel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSelect = new System.Windows.Forms.ToolStripButton();
            this.btnGridSetting = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnTanzimJadval = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCancel = new System.Windows.Forms.ToolStripButton();
            this.GrdProduction = new Janus.Windows.GridEX.GridEX();
            this.ProductionBS = new System.Windows.Forms.BindingSource(this.components);
            this.grdProductionIngredients = new Janus.Windows.GridEX.GridEX();
            this.ProductionIngredientsBS = new System.Windows.Forms.BindingSource(this.components);
            this.grdProductionLossProduct = new Janus.Windows.GridEX.GridEX();
            this.ProductionLossProductBS = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.PnlLeft = new System.Windows.Forms.GroupBox();
            this.filterEditor1 = new Janus.Windows.FilterEditor.FilterEditor();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdProduction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProductionIngredients)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionIngredientsBS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProductionLossProduct)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionLossProductBS)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.PnlLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.toolStripSeparator1,
            this.btnEdit,
            this.toolStripSeparator2,
            this.btnDelete,
            this.toolStripSeparator3,
            this.btnAutoSave,
            this.toolStripSeparator6,
            this.btnOperation,
            this.toolStripSeparator4,
            this.btnPeyvast,
            this.toolStripSeparator14,
            this.btnVakeshi,
            this.toolStripSeparator9,
            this.btnShow,
            this.toolStripSeparator5,
            this.btnShowSanad,
            this.toolStripSeparator11,
            this.btnPrint,
            this.toolStripSeparator7,
            this.btnExcel,
            this.toolStripSeparator8,
            this.btnHelp,
            this.toolStripSeparator13,
            this.btnSelect,
            this.btnGridSetting,
            this.btnCancel});
            this.toolStrip1.Location = new System.Drawing.Point(5, 6);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1142, 39);
            this.toolStrip1.TabIndex = 26;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAdd
            // 
            this.btnAdd.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.add;
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(68, 36);
            this.btnAdd.Text = "جديد";
            this.btnAdd.ToolTipText = "F4";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.edit;
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(71, 36);
            this.btnEdit.Text = "اصلاح";
            this.btnEdit.ToolTipText = "F6";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.delete;
            this.btnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(68, 36);
            this.btnDelete.Text = "حذف";
            this.btnDelete.ToolTipText = "F8";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
            // 
            // btnAutoSave
            // 
            this.btnAutoSave.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAutoEditSave,
            this.btnAutoSaveWithCB});
            this.btnAutoSave.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Kartabl;
            this.btnAutoSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAutoSave.Name = "btnAutoSave";
            this.btnAutoSave.Size = new System.Drawing.Size(124, 36);
            this.btnAutoSave.Text = "اصلاح اتوماتیک";
            // 
            // btnAutoEditSave
            // 
            this.btnAutoEditSave.Name = "btnAutoEditSave";
            this.btnAutoEditSave.Size = new System.Drawing.Size(214, 22);
            this.btnAutoEditSave.Text = "فقط محاسبه مجدد";
            this.btnAutoEditSave.Click += new System.EventHandler(this.btnAutoEditSave_Click);
            // 
            // btnAutoSaveWithCB
            // 
            this.btnAutoSaveWithCB.Name = "btnAutoSaveWithCB";
            this.btnAutoSaveWithCB.Size = new System.Drawing.Size(214, 22);
            this.btnAutoSaveWithCB.Text = "محاسبه مجدد با مرکز هزینه";
            this.btnAutoSaveWithCB.Click += new System.EventHandler(this.btnAutoSaveWithCB_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
            // 
            // btnOperation
            // 
            this.btnOperation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnOK,
            this.btnOkUndo,
            this.toolStripMenuItem1,
            this.btnCreateFormula,
            this.btnSerials});
            this.btnOperation.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.address_f2;
            this.btnOperation.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnOperation.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOperation.Name = "btnOperation";
            this.btnOperation.Size = new System.Drawing.Size(88, 36);
            this.btnOperation.Text = "عملیات\r\nتولید";
            this.btnOperation.ToolTipText = "تائید و موقت";
            // 
            // btnOK
            // 
            this.btnOK.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Edit_Crl_Enter;
            this.btnOK.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(174, 26);
            this.btnOK.Text = "تائید تولید";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnOkUndo
            // 
            this.btnOkUndo.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Delete_Ctrl_Del;
            this.btnOkUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnOkUndo.Name = "btnOkUndo";
            this.btnOkUndo.Size = new System.Drawing.Size(174, 26);
            this.btnOkUndo.Text = "برگشت از تائید";
            this.btnOkUndo.Click += new System.EventHandler(this.btnOkUndo_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(171, 6);
            // 
            // btnCreateFormula
            // 
            this.btnCreateFormula.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.address_f21;
            this.btnCreateFormula.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnCreateFormula.Name = "btnCreateFormula";
            this.btnCreateFormula.Size = new System.Drawing.Size(174, 26);
            this.btnCreateFormula.Text = "ایجاد فرمول ساخت";
            this.btnCreateFormula.Click += new System.EventHandler(this.btnCreateFormula_Click);
            // 
            // btnSerials
            // 
            this.btnSerials.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Calc;
            this.btnSerials.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnSerials.Name = "btnSerials";
            this.btnSerials.Size = new System.Drawing.Size(174, 26);
            this.btnSerials.Text = "ثبت سریال تولیدی";
            this.btnSerials.Click += new System.EventHandler(this.btnSerials_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
            // 
            // btnPeyvast
            // 
            this.btnPeyvast.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.attach_f2;
            this.btnPeyvast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPeyvast.Name = "btnPeyvast";
            this.btnPeyvast.Size = new System.Drawing.Size(74, 36);
            this.btnPeyvast.Text = "ضمائم";
            this.btnPeyvast.ToolTipText = "F10";
            this.btnPeyvast.Click += new System.EventHandler(this.btnPeyvast_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(6, 39);
            // 
            // btnVakeshi
            // 
            this.btnVakeshi.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Macros1;
            this.btnVakeshi.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnVakeshi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnVakeshi.Name = "btnVakeshi";
            this.btnVakeshi.Size = new System.Drawing.Size(78, 36);
            this.btnVakeshi.Text = "به روز\r\nرسانی";
            this.btnVakeshi.Click += new System.EventHandler(this.btnVakeshi_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 39);
            // 
            // btnShow
            // 
            this.btnShow.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.magnifying_glass1;
            this.btnShow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnShow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(87, 36);
            this.btnShow.Text = "مشاهده";
            this.btnShow.ToolTipText = "F10";
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
            // 
            // btnShowSanad
            // 
            this.btnShowSanad.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.magnifying_glass1;
            this.btnShowSanad.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnShowSanad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShowSanad.Name = "btnShowSanad";
            this.btnShowSanad.Size = new System.Drawing.Size(103, 36);
            this.btnShowSanad.Text = "نمایش سند";
            this.btnShowSanad.Click += new System.EventHandler(this.btnShowSanad_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 39);
            // 
            // btnPrint
            // 
            this.btnPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPrint1,
            this.btnPrint2,
            this.btnPrint3,
            this.toolStripSeparator10,
            this.چاپلیستتولیدToolStripMenuItem,
            this.toolStripMenuItem2,
            this.btnPrintTajmi,
            this.btnPrintDaste});
            this.btnPrint.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.print;
            this.btnPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(74, 36);
            this.btnPrint.Text = "چاپ";
            this.btnPrint.ToolTipText = "F7";
            // 
            // btnPrint1
            // 
            this.btnPrint1.Name = "btnPrint1";
            this.btnPrint1.Size = new System.Drawing.Size(157, 22);
            this.btnPrint1.Text = "چاپ نوع یک";
            this.btnPrint1.Click += new System.EventHandler(this.btnPrint1_Click);
            // 
            // btnPrint2
            // 
            this.btnPrint2.Name = "btnPrint2";
            this.btnPrint2.Size = new System.Drawing.Size(157, 22);
            this.btnPrint2.Text = "چاپ نوع دو";
            this.btnPrint2.Click += new System.EventHandler(this.btnPrint2_Click);
            // 
            // btnPrint3
            // 
            this.btnPrint3.Name = "btnPrint3";
            this.btnPrint3.Size = new System.Drawing.Size(157, 22);
            this.btnPrint3.Text = "چاپ نوع سه";
            this.btnPrint3.Click += new System.EventHandler(this.btnPrint3_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(154, 6);
            // 
            // چاپلیستتولیدToolStripMenuItem
            // 
            this.چاپلیستتولیدToolStripMenuItem.Name = "چاپلیستتولیدToolStripMenuItem";
            this.چاپلیستتولیدToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
            this.چاپلیستتولیدToolStripMenuItem.Text = "چاپ لیست تولید";
            this.چاپلیستتولیدToolStripMenuItem.Click += new System.EventHandler(this.btnPrintList_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(154, 6);
            // 
            // btnPrintTajmi
            // 
            this.btnPrintTajmi.Name = "btnPrintTajmi";
            this.btnPrintTajmi.Size = new System.Drawing.Size(157, 22);
            this.btnPrintTajmi.Text = "چاپ تجمیعی";
            this.btnPrintTajmi.Click += new System.EventHandler(this.btnPrintTajmi_Click);
            // 
            // btnPrintDaste
            // 
            this.btnPrintDaste.Name = "btnPrintDaste";
            this.btnPrintDaste.Size = new System.Drawing.Size(157, 22);
            this.btnPrintDaste.Text = "چاپ دسته ای";
            this.btnPrintDaste.Click += new System.EventHandler(this.btnPrintDaste_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 39);
            // 
            // btnExcel
            // 
            this.btnExcel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Excel2007;
            this.btnExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(74, 36);
            this.btnExcel.Text = "اكسل";
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 39);
            // 
            // btnHelp
            // 
            this.btnHelp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.btnHelp.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Help;
            this.btnHelp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(73, 36);
            this.btnHelp.Text = "راهنما";
            this.btnHelp.ToolTipText = "برای راهنمایی جهت استفاده از این فرم، کلیک کنید!";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(6, 39);
            // 
            // btnSelect
            // 
            this.btnSelect.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.apply_f2;
            this.btnSelect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 36);
            this.btnSelect.Text = "انتخاب";
            this.btnSelect.ToolTipText = "F5";
            this.btnSelect.Visible = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnGridSetting
            // 
            this.btnGridSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnTanzimJadval,
            this.toolStripSeparator12});
            this.btnGridSetting.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.month_f2;
            this.btnGridSetting.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btnGridSetting.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnGridSetting.Name = "btnGridSetting";
            this.btnGridSetting.Size = new System.Drawing.Size(83, 36);
            this.btnGridSetting.Text = "تنظیم\r\nجداول";
            this.btnGridSetting.ToolTipText = "تنظیم\r\nجداول";
            // 
            // btnTanzimJadval
            // 
            this.btnTanzimJadval.Name = "btnTanzimJadval";
            this.btnTanzimJadval.Size = new System.Drawing.Size(136, 22);
            this.btnTanzimJadval.Text = "تنظیم جداول";
            this.btnTanzimJadval.Click += new System.EventHandler(this.btnTanzimJadval_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(133, 6);
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::DORSANEX.IndustrialAcc.Properties.Resources.Cancel;
            this.btnCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(68, 36);
            this.btnCancel.Text = "خروج";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // GrdProduction
            // 
            this.GrdProduction.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.GrdProduction.DataSource = this.ProductionBS;
            this.GrdProduction.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            GrdProduction_DesignTimeLayout.LayoutString = resources.GetString("GrdProduction_DesignTimeLayout.LayoutString");
            this.GrdProduction.DesignTimeLayout = GrdProduction_DesignTimeLayout;
            this.GrdProduction.Dock = System.Windows.Forms.DockStyle.Top;
            this.GrdProduction.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.GrdProduction.Font = new System.Drawing.Font("Tahoma", 9F);
            this.GrdProduction.GroupByBoxVisible = false;
            this.GrdProduction.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.GrdProduction.Location = new System.Drawing.Point(5, 120);
            this.GrdProduction.Name = "GrdProduction";
            this.GrdProduction.RecordNavigator = true;
            this.GrdProduction.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.GrdProduction.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdProduction.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.GrdProduction.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdProduction.Size = new System.Drawing.Size(1142, 217);
            this.GrdProduction.TabIndex = 27;
            this.GrdProduction.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.GrdProduction.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.GrdProduction.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.GrdProduction.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.GrdProduction.TotalRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(235)))));
            this.GrdProduction.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.GrdProduction.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdProduction.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.GrdProduction.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // ProductionBS
            // 
            this.ProductionBS.DataSource = typeof(DORSANEX.IndustrialAccModel.ProductionModel);
            // 
            // grdProductionIngredients
            // 
            this.grdProductionIngredients.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdProductionIngredients.DataSource = this.ProductionIngredientsBS;
            this.grdProductionIngredients.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdProductionIngredients_DesignTimeLayout.LayoutString = resources.GetString("grdProductionIngredients_DesignTimeLayout.LayoutString");
            this.grdProductionIngredients.DesignTimeLayout = grdProductionIngredients_DesignTimeLayout;
            this.grdProductionIngredients.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdProductionIngredients.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdProductionIngredients.GroupByBoxVisible = false;
            this.grdProductionIngredients.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdProductionIngredients.Location = new System.Drawing.Point(3, 18);
            this.grdProductionIngredients.Name = "grdProductionIngredients";
            this.grdProductionIngredients.RecordNavigator = true;
            this.grdProductionIngredients.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdProductionIngredients.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdProductionIngredients.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdProductionIngredients.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdProductionIngredients.Size = new System.Drawing.Size(614, 207);
            this.grdProductionIngredients.TabIndex = 28;
            this.grdProductionIngredients.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdProductionIngredients.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdProductionIngredients.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdProductionIngredients.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdProductionIngredients.TotalRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(235)))));
            this.grdProductionIngredients.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.grdProductionIngredients.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdProductionIngredients.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdProductionIngredients.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // ProductionIngredientsBS
            // 
            this.ProductionIngredientsBS.DataSource = typeof(DORSANEX.IndustrialAccModel.ProductionIngredientsModel);
            // 
            // grdProductionLossProduct
            // 
            this.grdProductionLossProduct.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.grdProductionLossProduct.DataSource = this.ProductionLossProductBS;
            this.grdProductionLossProduct.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdProductionLossProduct_DesignTimeLayout.LayoutString = resources.GetString("grdProductionLossProduct_DesignTimeLayout.LayoutString");
            this.grdProductionLossProduct.DesignTimeLayout = grdProductionLossProduct_DesignTimeLayout;
            this.grdProductionLossProduct.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdProductionLossProduct.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.grdProductionLossProduct.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.grdProductionLossProduct.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.grdProductionLossProduct.GroupByBoxVisible = false;
            this.grdProductionLossProduct.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdProductionLossProduct.Location = new System.Drawing.Point(3, 18);
            this.grdProductionLossProduct.Name = "grdProductionLossProduct";
            this.grdProductionLossProduct.RecordNavigator = true;
            this.grdProductionLossProduct.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdProductionLossProduct.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdProductionLossProduct.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdProductionLossProduct.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdProductionLossProduct.Size = new System.Drawing.Size(516, 207);
            this.grdProductionLossProduct.TabIndex = 29;
            this.grdProductionLossProduct.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdProductionLossProduct.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdProductionLossProduct.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdProductionLossProduct.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdProductionLossProduct.TotalRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(235)))));
            this.grdProductionLossProduct.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.grdProductionLossProduct.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdProductionLossProduct.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdProductionLossProduct.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // ProductionLossProductBS
            // 
            this.ProductionLossProductBS.DataSource = typeof(DORSANEX.IndustrialAccModel.ProductionLossProductModel);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.grdProductionIngredients);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(527, 337);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(620, 228);
            this.groupBox1.TabIndex = 30;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "اجزا و مواد تشکیل دهنده";
            // 
            // PnlLeft
            // 
            this.PnlLeft.Controls.Add(this.grdProductionLossProduct);
            this.PnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.PnlLeft.Location = new System.Drawing.Point(5, 337);
            this.PnlLeft.Name = "PnlLeft";
            this.PnlLeft.Size = new System.Drawing.Size(522, 228);
            this.PnlLeft.TabIndex = 30;
            this.PnlLeft.TabStop = false;
            this.PnlLeft.Text = "ضایعات";
            // 
            // filterEditor1
            // 
            this.filterEditor1.AutoApply = true;
            this.filterEditor1.BackColor = System.Drawing.Color.Transparent;
            this.filterEditor1.BuiltInTextsData = resources.GetString("filterEditor1.BuiltInTextsData");
            this.filterEditor1.DefaultConditionOperator = Janus.Data.ConditionOperator.Contains;
            this.filterEditor1.Dock = System.Windows.Forms.DockStyle.Top;
            this.filterEditor1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.filterEditor1.InnerAreaStyle = Janus.Windows.UI.Dock.PanelInnerAreaStyle.UseFormatStyle;
            this.filterEditor1.Location = new System.Drawing.Point(5, 45);
            this.filterEditor1.MinSize = new System.Drawing.Size(16, 44);
            this.filterEditor1.Name = "filterEditor1";
            this.filterEditor1.Office2007ColorScheme = Janus.Windows.Common.Office2007ColorScheme.Default;
            this.filterEditor1.ScrollMode = Janus.Windows.UI.Dock.ScrollMode.Both;
            this.filterEditor1.ScrollStep = 15;
            this.filterEditor1.Size = new System.Drawing.Size(1142, 75);
            this.filterEditor1.SourceControl = this.GrdProduction;
            // 
            // FormProductionMain
            // 
            this.ClientSize = new System.Drawing.Size(1152, 571);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.PnlLeft);
            this.Controls.Add(this.GrdProduction);
            this.Controls.Add(this.filterEditor1);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.MaximizeBox = true;
            this.Name = "FormProductionMain";
            this.Padding = new System.Windows.Forms.Padding(5, 6, 5, 6);
            this.Tag = "0350";
            this.Text = "ثبت تولید روزانه";
            this.Load += new System.EventHandler(this.FormProductionMain_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormProductionMain_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GrdProduction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProductionIngredients)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionIngredientsBS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdProductionLossProduct)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ProductionLossProductBS)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.PnlLeft.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnDelete;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.BindingSource ProductionBS;
        private Janus.Windows.GridEX.GridEX GrdProduction;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnSelect;
        private System.Windows.Forms.ToolStripButton btnCancel;
        private System.Windows.Forms.ToolStripButton btnVakeshi;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton btnShow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton btnExcel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private Janus.Windows.GridEX.GridEX grdProductionIngredients;
        private Janus.Windows.GridEX.GridEX grdProductionLossProduct;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox PnlLeft;
        private System.Windows.Forms.BindingSource ProductionIngredientsBS;
        private System.Windows.Forms.BindingSource ProductionLossProductBS;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private Janus.Windows.FilterEditor.FilterEditor filterEditor1;
        private System.Windows.Forms.ToolStripDropDownButton btnOperation;
        private System.Windows.Forms.ToolStripMenuItem btnOK;
        private System.Windows.Forms.ToolStripMenuItem btnOkUndo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem btnCreateFormula;
        private System.Windows.Forms.ToolStripDropDownButton btnPrint;
        private System.Windows.Forms.ToolStripMenuItem btnPrint1;
        private System.Windows.Forms.ToolStripMenuItem btnPrint2;
        private System.Windows.Forms.ToolStripMenuItem btnPrint3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem چاپلیستتولیدToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton btnShowSanad;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripDropDownButton btnGridSetting;
        private System.Windows.Forms.ToolStripMenuItem btnTanzimJadval;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem btnPrintTajmi;
        private System.Windows.Forms.ToolStripButton btnHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripMenuItem btnPrintDaste;
        private System.Windows.Forms.ToolStripButton btnPeyvast;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripMenuItem btnSerials;
        private System.Windows.Forms.ToolStripDropDownButton btnAutoSave;
        private System.Windows.Forms.ToolStripMenuItem btnAutoEditSave;
        private System.Windows.Forms.ToolStripMenuItem btnAutoSaveWithCB;
    }
}
