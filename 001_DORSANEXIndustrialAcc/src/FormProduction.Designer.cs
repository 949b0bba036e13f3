using System.Windows.Forms;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.EditControls;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    partial class FormProduction
    {
        /// <summary>
        /// The header fields in groupBox1, the ingredients on the first page of TabMain, the other
        /// costs (waste, cost centres, services, QC, work stations) on the second, the accounting
        /// fields on the third and the kardex on the fourth; Ok and Cancel at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ProductionIngredientsBS = Bs(typeof(ProductionIngredientsModel));
            this.ProductionLossProductBS = Bs(typeof(ProductionLossProductModel));
            this.WorkShiftBS = Bs(typeof(WorkShiftModel));
            this.ProductionToOperatorBS = Bs(typeof(ProductionToOperatorEntity));
            this.ProductionServiceBS = Bs(typeof(ProductionServiceModel));
            this.ProductionToCenterBaseBS = Bs(typeof(ProductionToCenterBaseModel));
            this.ProductionQCDetailBS = Bs(typeof(ProductionQCDetailModel));
            this.ProductionKardexBS = Bs(typeof(ProductionKardexModel));
            this.ProductionToWorkStationBS = Bs(typeof(ProductionToWorkStationModel));
            this.SuspendLayout();

            // Header
            this.lblCode = L("شماره تولید"); this.txtProductionNo = T(90);
            this.label1 = L("تاریخ"); this.txtDate = T(90);
            this.label2 = L("کالای تولیدی"); this.txtKalaNo = T(90); this.btnKala = B<UIButton>("..."); this.txtKalaName = T(200, true);
            this.label3 = L("واحد"); this.txtKalaUnitName = T(70, true);
            this.label4 = L("انبار"); this.txtInv = T(150); this.btnInv = B<UIButton>("...");
            this.lblName = L("عطف"); this.txtAtf = T(90);
            this.label10 = L("فرمول"); this.txtFormulaCode = T(90); this.btnFormula = B<UIButton>("..."); this.txtFormulaName = T(200, true);
            this.btnFormulaRemove = B<UIButton>("حذف فرمول"); this.btnRefreshFrmul = B<UIButton>("بازخوانی فرمول"); this.btnCalcAgain = B<UIButton>("محاسبه مجدد");
            this.txtAmount = N(90); this.label38 = L("مقدار واقعی"); this.txtRealAmount = N(90);
            this.btnKardex = B<UIButton>("کاردکس"); this.ImgKardex = new PictureBox { Size = new System.Drawing.Size(16, 16), BackColor = System.Drawing.Color.Red, Visible = false };
            this.label33 = L("واحد فرعی"); this.txtSecUnitName = T(90); this.btnSecUnit = B<UIButton>("...");
            this.label34 = L("مقدار فرعی"); this.txtSecUnitQuantity = N(90);
            this.label37 = L("سریال"); this.txtKalaSerial = N(60); this.btnKalaSerial = B<UIButton>("...");
            this.label39 = L("محصول نهایی"); this.txtLastProductCode = T(90); this.btnLastProduct = B<UIButton>("..."); this.txtLastProductName = T(200, true);
            this.label28 = L("کارت سفارش"); this.txtKartSefareshNo = T(90, true); this.btnkartSefaresh = B<UIButton>("...");
            this.label50 = L("سفارش تولید"); this.txtProductionOrderNo = T(90, true); this.btnProductionOrderNo = B<UIButton>("...");
            this.label29 = L("شماره فنی"); this.txtFaniNo = T(90);
            this.lblSefaresh = L("شماره سفارش"); this.txtSefareshNo = T(90);
            this.lblRadyabi = L("شماره ردیابی"); this.txtRadyabiNo = T(90);
            this.label30 = L("شیفت کاری"); this.CmbWorkShift = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120, DataSource = this.WorkShiftBS, DisplayMember = "WorkShiftTitle", ValueMember = "GWorkShiftId" };
            this.label12 = L("از ساعت"); this.txtFromHH = H(23); this.label7 = L(":"); this.txtFromMM = H(59);
            this.label8 = L("تا ساعت"); this.txtToHH = H(23); this.label9 = L(":"); this.txtToMM = H(59);
            this.ChkPeymankar = new CheckBox { Text = "توسط پیمانکار", AutoSize = true };
            this.label36 = L("پیمانکار"); this.txtPeymankarCode = T(90); this.btnPeymankar = B<UIButton>("..."); this.txtPeymankarName = T(200, true);
            this.label31 = L("مقدار استاندارد"); this.txtStAmount = N(90); this.txtStAmount.ReadOnly = true;
            this.label32 = L("اختلاف"); this.txtDifference = N(90); this.txtDifference.ReadOnly = true;
            this.btnOperator = B<UIButton>("اپراتورها");
            this.label35 = L("شرح"); this.txtpDesc = T(400);
            this.groupBox1 = new GroupBox { Dock = DockStyle.Top, Height = 235 };
            Flow(this.groupBox1, DockStyle.Fill, 0, lblCode, txtProductionNo, label1, txtDate, label2, txtKalaNo, btnKala, txtKalaName, label3, txtKalaUnitName,
                L("مقدار"), txtAmount, label38, txtRealAmount, btnKardex, ImgKardex, label4, txtInv, btnInv, lblName, txtAtf,
                label10, txtFormulaCode, btnFormula, txtFormulaName, btnFormulaRemove, btnRefreshFrmul, btnCalcAgain,
                label33, txtSecUnitName, btnSecUnit, label34, txtSecUnitQuantity, label37, txtKalaSerial, btnKalaSerial,
                label39, txtLastProductCode, btnLastProduct, txtLastProductName, label28, txtKartSefareshNo, btnkartSefaresh,
                label50, txtProductionOrderNo, btnProductionOrderNo, label29, txtFaniNo, lblSefaresh, txtSefareshNo, lblRadyabi, txtRadyabiNo,
                label30, CmbWorkShift, label12, txtFromHH, label7, txtFromMM, label8, txtToHH, label9, txtToMM,
                ChkPeymankar, label36, txtPeymankarCode, btnPeymankar, txtPeymankarName, label31, txtStAmount, label32, txtDifference, btnOperator, label35, txtpDesc);

            // Grids, and the boxes the grids use to edit their code cells
            this.GrdProductionIngredients = G(this.ProductionIngredientsBS, true);
            this.grdProductionLossProduct = G(this.ProductionLossProductBS, true);
            this.GrdProductionToCenterBase = G(this.ProductionToCenterBaseBS, true);
            this.GrdOtherCostStock = G(this.ProductionServiceBS, true);
            this.GrdProductionQCDetail = G(this.ProductionQCDetailBS, true);
            this.GrdWorkStation = G(this.ProductionToWorkStationBS, true);
            this.GrdKardex = G(this.ProductionKardexBS, false);
            this.txtCodeIng = T(100); this.txtKalaIng = T(100); this.txtCbCode = T(100);
            this.txtCodeIng.Visible = this.txtKalaIng.Visible = this.txtCbCode.Visible = false;

            // Other costs
            this.TbLossProduct = P("ضایعات", this.grdProductionLossProduct);
            this.TbCenterBase = P("مراکز هزینه", this.GrdProductionToCenterBase);
            this.TbPeymankar = P("خدمات", this.GrdOtherCostStock);
            this.label23 = L("مقدار قبول"); this.txtQCOKAmount = N(90);
            this.label24 = L("کالای مرجوعی"); this.txtLossKalaNo = T(90); this.btnLossKala = B<UIButton>("..."); this.txtLossKalaName = T(200, true);
            this.label25 = L("واحد"); this.txtVahed = T(70, true);
            this.label26 = L("مقدار مرجوعی"); this.txtLossAmount = N(90);
            this.label27 = L("نرخ"); this.txtLossPrice = N(90);
            this.GrpQC = new GroupBox { Dock = DockStyle.Top, Height = 80, Enabled = false };
            Flow(this.GrpQC, DockStyle.Fill, 0, label23, txtQCOKAmount, label24, txtLossKalaNo, btnLossKala, txtLossKalaName, label25, txtVahed, label26, txtLossAmount, label27, txtLossPrice);
            this.TbQC = P("کنترل کیفیت", this.GrdProductionQCDetail, this.GrpQC);
            this.TbWorkStation = P("ایستگاه کاری", this.GrdWorkStation);
            this.TbOtherCost = new TabControl { Dock = DockStyle.Fill, RightToLeftLayout = true };
            this.TbOtherCost.TabPages.AddRange(new TabPage[] { TbLossProduct, TbCenterBase, TbPeymankar, TbQC, TbWorkStation });
            this.btnCopyPrService = B<Button>("کپی خدمت"); this.btnCopyPrService.Visible = false;

            // Accounting and references
            this.label43 = L("حساب"); this.txtAccCode = T(90); this.btnAcc = B<Button>("..."); this.txtAccName = T(200, true);
            this.label42 = L("تفصیلی"); this.txtTafzilCode = T(90); this.btnTafzil = B<Button>("..."); this.txtTafzilName = T(200, true);
            this.label41 = L("تفصیلی ۵"); this.txtTafzil5Code = T(90); this.btnTafzil5 = B<Button>("..."); this.txtTafzil5Name = T(200, true);
            this.label40 = L("تفصیلی ۶"); this.txtTafzil6Code = T(90); this.btnTafzil6 = B<Button>("..."); this.txtTafzil6Name = T(200, true);
            this.label51 = L("درخواست فروش"); this.txtSaleReqNo = T(90, true); this.btnSaleReq = B<Button>("..."); this.txtSaleReqName = L(""); this.btnDelSaleReq = B<Button>("x");
            this.label52 = L("مرکز/پروژه ۱"); this.txtVcpCode1 = T(90, true); this.btnVcp1 = B<Button>("..."); this.txtVcpName1 = L(""); this.btnDelVcp1 = B<Button>("x");
            this.label53 = L("مرکز/پروژه ۲"); this.txtVcpCode2 = T(90, true); this.btnVcp2 = B<Button>("..."); this.txtVcpName2 = L(""); this.btnDelVcp2 = B<Button>("x");
            this.label54 = L("واحد مصرف"); this.txtMasrafUnitCode = T(90, true); this.btnMasrafUnit = B<Button>("..."); this.txtMasrafUnitName = L(""); this.btnDelMasrafUnit = B<Button>("x");

            // Kardex
            this.label44 = L("تاریخ"); this.txtKardexDate = T(90);
            this.label45 = L("مقدار"); this.txtKardexAmount = N(90);
            this.label49 = L("مقدار فرعی"); this.txtKardexSecUnitAmount = N(90); this.lblSecUnitName = L("");
            this.label46 = L("شماره سفارش"); this.txtKardexSefareshNo = T(90);
            this.label47 = L("شماره ردیابی"); this.txtKardexRadyabiNo = T(90);
            this.label48 = L("شرح"); this.txtKardexDesc = T(250);
            this.btnKardexOk = B<Button>("ثبت");

            this.tabPage6 = P("مواد مصرفی", this.GrdProductionIngredients);
            this.tabPage7 = P("سایر هزینه ها", this.TbOtherCost);
            Flow(this.tabPage7, DockStyle.Top, 32, btnCopyPrService);
            this.tabPage8 = P("حساب و ارجاعات");
            Flow(this.tabPage8, DockStyle.Fill, 0, label43, txtAccCode, btnAcc, txtAccName, label42, txtTafzilCode, btnTafzil, txtTafzilName,
                label41, txtTafzil5Code, btnTafzil5, txtTafzil5Name, label40, txtTafzil6Code, btnTafzil6, txtTafzil6Name,
                label51, txtSaleReqNo, btnSaleReq, txtSaleReqName, btnDelSaleReq, label52, txtVcpCode1, btnVcp1, txtVcpName1, btnDelVcp1,
                label53, txtVcpCode2, btnVcp2, txtVcpName2, btnDelVcp2, label54, txtMasrafUnitCode, btnMasrafUnit, txtMasrafUnitName, btnDelMasrafUnit);
            this.tbKardex = P("کاردکس", this.GrdKardex);
            Flow(this.tbKardex, DockStyle.Top, 70, label44, txtKardexDate, label45, txtKardexAmount, label49, txtKardexSecUnitAmount, lblSecUnitName,
                label46, txtKardexSefareshNo, label47, txtKardexRadyabiNo, label48, txtKardexDesc, btnKardexOk);
            this.TabMain = new TabControl { Dock = DockStyle.Fill, RightToLeftLayout = true };
            this.TabMain.TabPages.AddRange(new TabPage[] { tabPage6, tabPage7, tabPage8, tbKardex });

            // Tool strip and buttons
            this.btnTanzimJadval = new ToolStripMenuItem("تنظیم جدول");
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.btnGridSetting = new ToolStripDropDownButton("تنظیمات جدول");
            this.btnGridSetting.DropDownItems.AddRange(new ToolStripItem[] { btnTanzimJadval, toolStripSeparator7 });
            this.toolStrip2 = new ToolStrip(btnGridSetting, toolStripSeparator8);
            this.btnOk = B<Button>("تایید"); this.btnCancel = B<Button>("انصراف");
            this.btnOk.Location = new System.Drawing.Point(10, 10); this.btnCancel.Location = new System.Drawing.Point(100, 10);
            this.groupBox2 = new GroupBox { Dock = DockStyle.Bottom, Height = 48 };
            this.groupBox2.Controls.AddRange(new Control[] { btnOk, btnCancel });

            // Events
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnKala.Click += new System.EventHandler(this.btnKala_Click);
            this.btnInv.Click += new System.EventHandler(this.btnInv_Click);
            this.btnFormula.Click += new System.EventHandler(this.btnFormula_Click);
            this.btnFormulaRemove.Click += new System.EventHandler(this.btnFormulaRemove_Click);
            this.btnRefreshFrmul.Click += new System.EventHandler(this.btnRefreshFrmul_Click);
            this.btnCalcAgain.Click += new System.EventHandler(this.btnCalcAgain_Click);
            this.btnKardex.Click += new System.EventHandler(this.btnKardex_Click);
            this.btnSecUnit.Click += new System.EventHandler(this.btnSecUnit_Click);
            this.btnKalaSerial.Click += new System.EventHandler(this.btnKalaSerial_Click);
            this.btnLastProduct.Click += new System.EventHandler(this.btnLastProduct_Click);
            this.btnkartSefaresh.Click += new System.EventHandler(this.btnkartSefaresh_Click);
            this.btnProductionOrderNo.Click += new System.EventHandler(this.btnProductionOrderNo_Click);
            this.btnPeymankar.Click += new System.EventHandler(this.btnPeymankar_Click);
            this.btnOperator.Click += new System.EventHandler(this.btnOperator_Click);
            this.btnLossKala.Click += new System.EventHandler(this.btnLossKala_Click);
            this.btnCopyPrService.Click += new System.EventHandler(this.btnCopyPrService_Click);
            this.btnAcc.Click += new System.EventHandler(this.btnAcc_Click);
            this.btnTafzil.Click += new System.EventHandler(this.btnTafzil_Click);
            this.btnTafzil5.Click += new System.EventHandler(this.btnTafzil5_Click);
            this.btnTafzil6.Click += new System.EventHandler(this.btnTafzil6_Click);
            this.btnSaleReq.Click += new System.EventHandler(this.btnSaleReq_Click);
            this.btnDelSaleReq.Click += new System.EventHandler(this.btnDelSaleReq_Click);
            this.btnVcp1.Click += new System.EventHandler(this.btnVcp1_Click);
            this.btnDelVcp1.Click += new System.EventHandler(this.btnDelVcp1_Click);
            this.btnVcp2.Click += new System.EventHandler(this.btnVcp2_Click);
            this.btnDelVcp2.Click += new System.EventHandler(this.btnDelVcp2_Click);
            this.btnMasrafUnit.Click += new System.EventHandler(this.btnMasrafUnit_Click);
            this.btnDelMasrafUnit.Click += new System.EventHandler(this.btnDelMasrafUnit_Click);
            this.btnKardexOk.Click += new System.EventHandler(this.btnKardexOk_Click);
            this.btnTanzimJadval.Click += new System.EventHandler(this.btnTanzimJadval_Click);
            this.lblRadyabi.Click += new System.EventHandler(this.lblRadyabi_Click);
            this.lblSefaresh.Click += new System.EventHandler(this.lblSefaresh_Click);
            this.ChkPeymankar.CheckedChanged += new System.EventHandler(this.ChkPeymankar_CheckedChanged);
            this.TbOtherCost.SelectedIndexChanged += new System.EventHandler(this.TbOtherCost_SelectedIndexChanged);
            this.txtProductionNo.KeyPress += new KeyPressEventHandler(this.txtProductionNo_KeyPress);
            this.txtDate.KeyPress += new KeyPressEventHandler(this.txtDate_KeyPress);
            this.txtDate.TextChanged += new System.EventHandler(this.txtDate_TextChanged);
            this.txtKalaNo.KeyDown += new KeyEventHandler(this.txtKalaNo_KeyDown);
            this.txtInv.KeyDown += new KeyEventHandler(this.txtInv_KeyDown);
            this.txtFormulaCode.KeyDown += new KeyEventHandler(this.txtFormulaCode_KeyDown);
            this.txtAmount.Leave += new System.EventHandler(this.txtAmount_Leave);
            this.txtAmount.Validating += new System.ComponentModel.CancelEventHandler(this.txtAmount_Validating);
            this.txtRealAmount.TextChanged += new System.EventHandler(this.txtRealAmount_TextChanged);
            this.txtSecUnitName.KeyDown += new KeyEventHandler(this.txtSecUnitName_KeyDown);
            this.txtSecUnitName.TextChanged += new System.EventHandler(this.txtSecUnitName_TextChanged);
            this.txtSecUnitQuantity.Leave += new System.EventHandler(this.txtSecUnitQuantity_Leave);
            this.txtSefareshNo.Leave += new System.EventHandler(this.txtSefareshNo_Leave);
            this.txtSefareshNo.TextChanged += new System.EventHandler(this.txtSefareshNo_TextChanged);
            this.txtRadyabiNo.Leave += new System.EventHandler(this.txtRadyabiNo_Leave);
            this.txtRadyabiNo.TextChanged += new System.EventHandler(this.txtRadyabiNo_TextChanged);
            this.txtAccCode.Leave += new System.EventHandler(this.txtAccCode_Leave);
            this.txtTafzilCode.Leave += new System.EventHandler(this.txtTafzilCode_Leave);
            this.txtTafzil5Code.Leave += new System.EventHandler(this.txtTafzil5Code_Leave);
            this.txtTafzil6Code.Leave += new System.EventHandler(this.txtTafzil6Code_Leave);
            this.txtKardexSecUnitAmount.KeyDown += new KeyEventHandler(this.txtKardexSecUnitAmount_KeyDown);
            var g = this.GrdProductionIngredients;
            g.AddingRecord += this.GrdProductionIngredients_AddingRecord; g.RecordAdded += this.GrdProductionIngredients_RecordAdded;
            g.DeletingRecords += this.GrdProductionIngredients_DeletingRecords; g.RecordsDeleted += this.GrdProductionIngredients_RecordsDeleted;
            g.CellEdited += this.GrdProductionIngredients_CellEdited; g.ColumnButtonClick += this.GrdProductionIngredients_ColumnButtonClick;
            g.InitCustomEdit += this.GrdProductionIngredients_InitCustomEdit; g.EndCustomEdit += this.GrdProductionIngredients_EndCustomEdit;
            g.KeyDown += this.GrdProductionIngredients_KeyDown;
            g = this.grdProductionLossProduct;
            g.AddingRecord += this.grdProductionLossProduct_AddingRecord; g.RecordAdded += this.grdProductionLossProduct_RecordAdded;
            g.DeletingRecord += this.grdProductionLossProduct_DeletingRecord; g.RecordsDeleted += this.grdProductionLossProduct_RecordsDeleted;
            g.CellEdited += this.grdProductionLossProduct_CellEdited; g.ColumnButtonClick += this.grdProductionLossProduct_ColumnButtonClick;
            g.InitCustomEdit += this.grdProductionLossProduct_InitCustomEdit; g.EndCustomEdit += this.grdProductionLossProduct_EndCustomEdit;
            g.KeyDown += this.grdProductionLossProduct_KeyDown;
            g = this.GrdProductionToCenterBase;
            g.AddingRecord += this.GrdProductionToCenterBase_AddingRecord; g.RecordAdded += this.GrdProductionToCenterBase_RecordAdded;
            g.UpdatingRecord += this.GrdProductionToCenterBase_UpdatingRecord; g.RecordUpdated += this.GrdProductionToCenterBase_RecordUpdated;
            g.DeletingRecord += this.GrdProductionToCenterBase_DeletingRecord; g.RecordsDeleted += this.GrdProductionToCenterBase_RecordsDeleted;
            g.ColumnButtonClick += this.GrdProductionToCenterBase_ColumnButtonClick; g.KeyDown += this.GrdProductionToCenterBase_KeyDown;
            g.InitCustomEdit += this.GrdProductionToCenterBase_InitCustomEdit; g.EndCustomEdit += this.GrdProductionToCenterBase_EndCustomEdit;
            g = this.GrdOtherCostStock;
            g.AddingRecord += this.grdOtherCostStock_AddingRecord; g.DeletingRecord += this.grdOtherCostStock_DeletingRecord;
            g.RecordsDeleted += this.grdOtherCostStock_RecordsDeleted; g.ColumnButtonClick += this.grdOtherCostStock_ColumnButtonClick;
            g.InitCustomEdit += this.grdOtherCostStock_InitCustomEdit; g.EndCustomEdit += this.grdOtherCostStock_EndCustomEdit;
            g.KeyDown += this.grdOtherCostStock_KeyDown;
            g = this.GrdProductionQCDetail;
            g.AddingRecord += this.GrdProductionQCDetail_AddingRecord; g.RecordAdded += this.GrdProductionQCDetail_RecordAdded;
            g.UpdatingRecord += this.GrdProductionQCDetail_UpdatingRecord; g.RecordUpdated += this.GrdProductionQCDetail_RecordUpdated;
            g.DeletingRecord += this.GrdProductionQCDetail_DeletingRecord; g.RecordsDeleted += this.GrdProductionQCDetail_RecordsDeleted;
            g = this.GrdWorkStation;
            g.AddingRecord += this.GrdWorkStation_AddingRecord; g.RecordAdded += this.GrdWorkStation_RecordAdded;
            g.UpdatingRecord += this.GrdWorkStation_UpdatingRecord; g.RecordUpdated += this.GrdWorkStation_RecordUpdated;
            g.DeletingRecord += this.GrdWorkStation_DeletingRecord; g.RecordsDeleted += this.GrdWorkStation_RecordsDeleted;
            g.ColumnButtonClick += this.GrdWorkStation_ColumnButtonClick; g.KeyDown += this.GrdWorkStation_KeyDown;
            g = this.GrdKardex;
            g.DeletingRecord += this.GrdKardex_DeletingRecord; g.RecordAdded += this.GrdKardex_RecordAdded; g.RecordsDeleted += this.GrdKardex_RecordsDeleted;

            // FormProduction
            this.ClientSize = new System.Drawing.Size(1000, 680);
            this.Controls.Add(this.TabMain);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.groupBox2);
            this.Controls.AddRange(new Control[] { txtCodeIng, txtKalaIng, txtCbCode });
            this.Name = "FormProduction";
            this.Text = "تولید";
            this.Load += new System.EventHandler(this.FormProduction_Load);
            this.KeyDown += new KeyEventHandler(this.FormProduction_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private BindingSource Bs(System.Type type) { return new BindingSource(this.components) { DataSource = type }; }
        private static Label L(string text) { return new Label { Text = text, AutoSize = true, Margin = new Padding(3, 7, 3, 0) }; }
        private static TextBox T(int width, bool readOnly = false) { return new TextBox { Width = width, ReadOnly = readOnly }; }
        private static NumericEditBox N(int width) { return new NumericEditBox { Width = width }; }
        private static NumericUpDown H(int max) { return new NumericUpDown { Width = 45, Maximum = max }; }
        private static TB B<TB>(string text) where TB : Button, new() { return new TB { Text = text, AutoSize = true }; }
        private static GridEX G(BindingSource data, bool edit)
        {
            var f = edit ? InheritableBoolean.True : InheritableBoolean.False;
            return new GridEX { Dock = DockStyle.Fill, DataSource = data, AllowAddNew = f, AllowDelete = InheritableBoolean.True, GroupByBoxVisible = false, TotalRow = InheritableBoolean.True };
        }
        private static TabPage P(string text, params Control[] controls)
        {
            var p = new TabPage(text);
            p.Controls.AddRange(controls);
            return p;
        }
        private static void Flow(Control parent, DockStyle dock, int height, params Control[] controls)
        {
            var f = new FlowLayoutPanel { Dock = dock, AutoScroll = true };
            if (height > 0) f.Height = height;
            f.Controls.AddRange(controls);
            parent.Controls.Add(f);
        }
    }
}
