/*
 * Edits a production formula in a WinForms dialog: a product with its amount, store and scale,
 * plus grids of ingredients, loss products, capsules, quality-control indexes, work stations and
 * center bases. One constructor opens an existing formula by its id and then runs InitForm, which
 * switches on FMode to fill the header fields and set which controls can be edited. The other
 * constructor builds a new, unsaved formula from a production record by copying that record's
 * detail rows into new model lists, then switches to insert mode. Text boxes show codes and names,
 * while their Tag properties hold the matching Guid ids. The product picker reads two of those
 * Tags back through new Guid(Tag.ToString()), so they must hold a Guid before it runs.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using BuyAndSale.Data;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using Inventory.Data;

namespace DORSANEX.IndustrialAcc
{
    public partial class FormFormula : frmBase
    {
        private decimal old_Amount;
        private decimal new_Amount;
        #region Properties

        /// <summary>
        /// The formula being edited. UpdateInitForm passes it to FormulaBLL.Select to get the full
        /// header. CopyInitForm replaces it with an empty model, so after a copy it no longer
        /// refers to the loaded record.
        /// </summary>
        public FormulaModel CurrentFormula;
        public LossProductModel CurrentLossProductModel { get; set; }
        public IngredientsModel CurrentIngredientsModel { get; set; }
        /// <summary>
        /// Mode chosen by the caller, which InitForm switches on. CopyInitForm overwrites it with
        /// Insert, so after Copy mode or the production constructor it no longer matches the mode
        /// that was passed in.
        /// </summary>
        private FormMode FMode;
        /// <summary>
        /// Id used to bind the detail grids in the formula constructor. The production constructor
        /// sets it to Guid.Empty.
        /// </summary>
        private Guid m_FormulaId;
        private FormulaToWorkStationModel _FormulaToWorkStation = new FormulaToWorkStationModel();
        private FormulaToCenterBaseModel _FormulaToCenterBase = new FormulaToCenterBaseModel();
        #endregion

        #region Controls

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox2;
        private Button btnCancel;
        private Button btnOk;
        private GroupBox groupBox1;
        private Label label4;
        private TextBox txtKalaName;
        private TextBox txtFormulaName;
        private Label lblName;
        private TextBox txtKalaUnitName;
        private TextBox txtKalaNo;
        private Label label2;
        private Label label1;
        private TextBox txtFormulaCode;
        private Label lblCode;
        private Janus.Windows.EditControls.UIButton btnKala;
        private BindingSource InvBS;
        private GroupBox groupBox3;
        private Janus.Windows.GridEX.GridEX grdIngredients;
        private BindingSource IngredientsBS;
        private Janus.Windows.GridEX.GridEX grdLossProduct;
        private BindingSource LossProductBS;
        private Button btnIndexSAD;
        private Button btnDelLoss;
        private Button btnEditLoss;
        private Button btnAddLoss;
        private TextBox txtKalaIng;
        private TextBox txtKalaLoss;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private Janus.Windows.EditControls.UIButton btnInv;
        private TextBox txtInvCode;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtSecUnitQuantity;
        private Janus.Windows.EditControls.UIButton btnSecUnit;
        private Label label34;
        private TextBox txtSecUnitName;
        private Label label33;
        private Janus.Windows.EditControls.UIButton btnProductionOrder;
        private TextBox txtCustName;
        private TextBox txtProductionOrder;
        private Label label3;
        private TabPage tabPage4;
        private Janus.Windows.GridEX.GridEX GrdCapsule;
        private BindingSource CapsuleBS;
        private Janus.Windows.EditControls.UIButton btnUpdateQuantity;
        private TabPage tabPage5;
        private Janus.Windows.GridEX.GridEX GrdQualityControl;
        private BindingSource QualityControlBS;
        private Janus.Windows.GridEX.GridEX GrdFormulaToCenterBase;
        private BindingSource FormulaToCenterBaseBS;
        private TextBox txtCbCode;
        private TextBox txtFaniNo;
        private TextBox txtLastProductFaniNo;
        private Janus.Windows.EditControls.UIButton btnLastProduct;
        private TextBox txtLastProductName;
        private TextBox txtLastProductVahed;
        private TextBox txtLastProductCode;
        private Label label18;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtAmount;
        private TextBox txtScale;
        private Label label6;
        private Label label19;
        private TextBox txtSaleReqNo;
        private Button btnSaleReq;
        private Label label20;
        private Button btnDelMasrafUnit;
        private Button btnDelVcp2;
        private Button btnDelSaleReq;
        private Button btnDelVcp1;
        private Label txtMasrafUnitName;
        private Label txtVcpName2;
        private Label txtSaleReqName;
        private TextBox txtVcpCode2;
        private Button btnVcp2;
        private TextBox txtVcpCode1;
        private Label label21;
        private Label label22;
        private Label txtVcpName1;
        private TextBox txtMasrafUnitCode;
        private Button btnMasrafUnit;
        private Button btnVcp1;
        private Button btnDelProductionOrder;
        private Label label32;
        private Label label31;
        private TextBox txtInvName;
        private TextBox txtFormulaDesc;
        private Label label25;
        private Janus.Windows.GridEX.GridEX GrdWorkStation;
        private BindingSource FormulaToWorkStationBS;
        private TextBox txtFormulaDate;
        private Label label5;
        private Label label7;

        #endregion

        #region Constructor

        /// <summary>
        /// Opens an existing formula. The ingredient, capsule, loss-product and quality-control
        /// grids are bound by m_FormulaId before anything else. CurrentFormula and m_SoftwareType
        /// must both be set before InitForm runs: it uses CurrentFormula to load the header fields
        /// and m_SoftwareType to decide whether the work-station tab stays.
        /// </summary>
        public FormFormula(FormMode formMode, FormulaModel FormulaModel, SoftwareType softwareType)
        {
            InitializeComponent();
            FMode = formMode;
            // Every mode gets the full store list for CGolobalValue.GUCode.
            InvBS.DataSource = Inventory.Data.InvDAL.SelectAll(DORSANEX.CommonLibrary.CGolobalValue.GUCode, null, null, "");
            CurrentFormula = FormulaModel;
            m_FormulaId = FormulaModel.GFormulaId;
            IngredientsBLL ingredientsBLL = new IngredientsBLL();
            IngredientsBS.DataSource = ingredientsBLL.SelectAllByFormulaId(m_FormulaId);
            CapsuleBLL capsuleBLL = new CapsuleBLL();
            CapsuleBS.DataSource = capsuleBLL.SelectAllByFormulaId(m_FormulaId);
            LossProductBLL LossProductBLL = new LossProductBLL();
            LossProductBS.DataSource = LossProductBLL.SelectAllByFormulaId(m_FormulaId);
            QualityControlBS.DataSource = QualityControlDAL.SelectByGFormulaID(m_FormulaId, null, null, "");
            m_SoftwareType = softwareType;
            InitForm();
        }

        /// <summary>
        /// Prefills a new formula from a production record, so the production's ingredients,
        /// losses, work stations, center bases and quality checks become a starting point for a
        /// formula. Nothing here is bound to an existing formula id.
        /// </summary>
        public FormFormula(FormMode formMode, ProductionModel Production, SoftwareType softwareType)
        {
            InitializeComponent();
            FMode = formMode;
            m_SoftwareType = softwareType;
            InvBS.DataSource = Inventory.Data.InvDAL.SelectAll(DORSANEX.CommonLibrary.CGolobalValue.GUCode, null, null, "");
            CurrentFormula = new FormulaModel();
            m_FormulaId = Guid.Empty;
            // Each production ingredient becomes a fresh IngredientsModel. GTaminInvID receives
            // the same GInvID as the source row, and KalaLoss and IngDesc start at fixed values (0
            // and empty) instead of being copied.
            List<ProductionIngredientsModel> ProductionIngredients = ProductionIngredientsDAL.SelectAllByProductionId(Production.GProductionId, null, null, "");
            List<IngredientsModel> Ingredients = new List<IngredientsModel>();
            foreach (var item in ProductionIngredients)
            {
                IngredientsModel Ingredient = new IngredientsModel();
                Ingredient.Amount = item.Amount;
                Ingredient.GInvID = item.GInvID;
                Ingredient.GTaminInvID = item.GInvID;
                Ingredient.GKalaId = item.GKalaId;
                Ingredient.GKalaSecUnitID = item.GKalaSecUnitID;
                Ingredient.InvName = item.InvName;
                Ingredient.KalaLoss = 0;
                Ingredient.KalaName = item.KalaName;
                Ingredient.FaniNo = item.FaniNo;
                Ingredient.KalaNo = item.KalaNo;
                Ingredient.KalaUnitName = item.KalaUnitName;
                Ingredient.SecUnitName = item.SecUnitName;
                Ingredient.SecUnitQuantity = item.SecUnitQuantity;
                Ingredient.IngDesc = "";
                Ingredient.UsingUnit = item.UsingUnit;
                Ingredients.Add(Ingredient);
            }
            IngredientsBS.DataSource = Ingredients;

            // Loss products are copied field by field, including Cost, into new LossProductModel
            // objects. This way the grid edits these copies and never touches the production's own
            // rows.
            List<ProductionLossProductModel> ProductionLossProduct = ProductionLossProductDAL.SelectAllByProductionId(Production.GProductionId, null, null, "");
            List<LossProductModel> LossProduct = new List<LossProductModel>();
            foreach (var item in ProductionLossProduct)
            {
                LossProductModel LP = new LossProductModel();
                LP.Amount = item.Amount;
                LP.GInvID = item.GInvID;
                LP.GKalaId = item.GKalaId;
                LP.GKalaSecUnitID = item.GKalaSecUnitID;
                LP.InvName = item.InvName;
                LP.KalaName = item.KalaName;
                LP.KalaNo = item.KalaNo;
                LP.KalaUnitName = item.KalaUnitName;
                LP.SecUnitName = item.SecUnitName;
                LP.SecUnitQuantity = item.SecUnitQuantity;
                LP.Cost = item.Cost;
                LossProduct.Add(LP);
            }
            LossProductBS.DataSource = LossProduct;

            // Header fields come from the production record. Scale, formula date, FaniNo, the
            // last-product fields, the sale request, MasrafUnit and Vcp fields are not filled on
            // this path.
            txtAmount.Text = Production.Amount.ToString();
            txtKalaName.Text = Production.ProductName;
            txtKalaNo.Text = Production.ProductCode;
            txtKalaNo.Tag = Production.GProductId;
            txtKalaUnitName.Text = Production.ProductUnit;
            txtFormulaCode.Text = Production.FormulaCode;
            txtFormulaName.Text = Production.FormulaName;
            txtFormulaDesc.Text = Production.FormulaDesc;
            txtInvCode.Tag = Production.GInvID;
            txtInvCode.Text = Production.InvCode;
            txtInvName.Text = Production.InvName;
            txtSecUnitName.Tag = Production.GKalaSecUnitID;
            txtSecUnitName.Text = Production.SecUnitName;
            txtSecUnitQuantity.Text = Production.SecUnitQuantity.ToString();
            // The order number is shown, but its Tag is Guid.Empty, so the production-order id is
            // not carried over. The Tag still parses as a Guid when the product picker reads it.
            txtProductionOrder.Tag = Guid.Empty;
            txtProductionOrder.Text = Production.OrderNo;
            txtCustName.Text = Production.CustName;

            // Work stations are added one at a time straight to the binding source, instead of
            // being gathered into a list and assigned as DataSource like the other grids.
            List<ProductionToWorkStationModel> ProductionToWorkStation = ProductionToWorkStationDAL.SelectAllByProductionId(Production.GProductionId, null, null, "");
            foreach (var item in ProductionToWorkStation)
            {
                FormulaToWorkStationModel WS = new FormulaToWorkStationModel();
                WS.CenterProjectId1 = item.CenterProjectId1;
                WS.CenterProjectId2 = item.CenterProjectId2;
                WS.FromTime = item.FromTime;
                WS.GMachineId = item.GMachineId;
                WS.GSaleRequestID = item.GSaleRequestID;
                WS.GServiceID = item.GServiceID;
                WS.GWorkStationId = item.GWorkStationId;
                WS.MachineCode = item.MachineCode;
                WS.MachineName = item.MachineName;
                WS.MasrafUnitCode = item.MasrafUnitCode;
                WS.MasrafUnitId = item.MasrafUnitId;
                WS.MasrafUnitName = item.MasrafUnitName;
                WS.SaleReqCustName = item.SaleReqCustName;
                WS.SaleRequestNo = item.SaleRequestNo;
                WS.ServiceCode = item.ServiceCode;
                WS.ServiceName = item.ServiceName;
                WS.SetupTime = item.SetupTime;
                WS.StandardAmount = item.StandardAmount;
                WS.ToTime = item.ToTime;
                WS.vahed1 = item.vahed1;
                WS.VcpCode1 = item.VcpCode1;
                WS.VcpCode2 = item.VcpCode2;
                WS.VcpName1 = item.VcpName1;
                WS.VcpName2 = item.VcpName2;
                WS.wFunction = item.wFunction;
                WS.WorkStationCode = item.WorkStationCode;
                WS.WorkStationName = item.WorkStationName;
                FormulaToWorkStationBS.Add(WS);
            }

            List<ProductionToCenterBaseModel> ProductionToCenterBase = ProductionToCenterBaseDAL.SelectAllByProductionId(Production.GProductionId, null, null, "");
            List<FormulaToCenterBaseModel> FormulaToCenterBase = new List<FormulaToCenterBaseModel>();
            foreach (var item in ProductionToCenterBase)
            {
                FormulaToCenterBaseModel WS = new FormulaToCenterBaseModel();
                WS.CbCode = item.CbCode;
                WS.CbName = item.CbName;
                WS.GCbId = item.GCbId;
                WS.MachineFunction = item.MachineFunction;
                WS.PersonelFunction = item.PersonelFunction;
                FormulaToCenterBase.Add(WS);
            }
            FormulaToCenterBaseBS.DataSource = FormulaToCenterBase;

            #region اطلاعات کنترل کیفیت

            // Quality-control rows keep their index, test method, range and resources.
            // QualityControlID is set to Guid.Empty instead of being copied from the production
            // detail row.
            List<ProductionQCDetailModel> ProductionQCDetail = ProductionQCDetailDAL.SelectByProductionID(Production.GProductionId, null, null, "");
            List<QualityControlModel> QualityControls = new List<QualityControlModel>();
            foreach (var item in ProductionQCDetail)
            {
                QualityControlModel QC = new QualityControlModel();
                QC.QCIndexCode = item.QCIndexCode;
                QC.QCIndexID = item.QCIndexID;
                QC.QCIndexName = item.QCIndexName;
                QC.QualityControlDesc = item.QualityControlDesc;
                QC.QualityControlID = Guid.Empty;
                QC.StandardRange = item.StandardRange;
                QC.TestMethodCode = item.TestMethodCode;
                QC.TestMethodID = item.TestMethodID;
                QC.TestMethodName = item.TestMethodName;
                QC.TestResources = item.TestResources;
                QualityControls.Add(QC);
            }
            QualityControlBS.DataSource = QualityControls;

            #endregion

            // Only CopyInitForm runs here, not InitForm. The mode becomes Insert with a fresh
            // CurrentFormula. The default Tags and date that InsertInitForm sets, and the
            // software-type tab check, are not applied on this path.
            CopyInitForm();

        }
        #endregion

        #region Methods

        /// <summary>
        /// Sets up the dialog for the current mode. Every mode except Insert (and the default case)
        /// first loads the stored header through UpdateInitForm, then applies its own changes on
        /// top. For example, Print runs Update, then View, then the empty PrintInitForm, so it
        /// looks exactly like View.
        /// </summary>
        private void InitForm()
        {
            switch (FMode)
            {
                case FormMode.Insert:
                    InsertInitForm();
                    break;
                case FormMode.Update:
                    UpdateInitForm();
                    break;
                // Delete loads the data first, so the user sees the record being removed, then
                // locks the header group and grids.
                case FormMode.Delete:
                    UpdateInitForm();
                    DeleteInitForm();
                    break;
                // Copy loads the stored formula into the controls, then resets the mode and model.
                // The fields keep the loaded values, but the form now counts as an insert of a new
                // formula.
                case FormMode.Copy:
                    UpdateInitForm();
                    CopyInitForm();
                    break;
                case FormMode.View:
                    UpdateInitForm();
                    ViewInitForm();
                    break;
                case FormMode.Print:
                    UpdateInitForm();
                    ViewInitForm();
                    PrintInitForm();
                    break;
                default:
                    InsertInitForm();
                    break;
            }
            // The work-station tab (tabPage2) is kept only when no software type was passed or the
            // type is Normetix. This runs after the mode-specific setup, so every mode gets the
            // same tab set.
            if (m_SoftwareType != default(SoftwareType) && m_SoftwareType != SoftwareType.Normetix)
            {
                tabControl1.TabPages.Remove(tabControl1.TabPages["tabPage2"]);
            }
        }

        /// <summary>
        /// Turns whatever is on screen into a new-formula entry: FMode becomes Insert and
        /// CurrentFormula becomes a blank model. Controls and grid sources are left as they are.
        /// </summary>
        private void CopyInitForm()
        {
            FMode = FormMode.Insert;
            CurrentFormula = new FormulaModel();
        }

        /// <summary>
        /// Has no body, so Print mode behaves the same as View.
        /// </summary>
        private void PrintInitForm()
        {

        }

        /// <summary>
        /// Read-only setup. The header group is disabled, the ingredient and loss grids refuse
        /// edits, and the OK button is hidden. Cancel is moved to OK's position and relabelled, so
        /// it is the only button left to close the dialog.
        /// </summary>
        private void ViewInitForm()
        {
            groupBox1.Enabled = false;
            btnCancel.Text = "خروج";
            btnCancel.Left = btnOk.Left;
            btnOk.Visible = false;
            grdIngredients.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            grdLossProduct.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
        }

        /// <summary>
        /// Locks editing the same way as View but keeps OK visible, relabelled, so the user can
        /// confirm removal of the loaded formula.
        /// </summary>
        private void DeleteInitForm()
        {
            groupBox1.Enabled = false;
            btnOk.Text = "حذف";
            grdIngredients.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            grdLossProduct.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
        }

        /// <summary>
        /// Fetches the full formula through FormulaBLL.Select(CurrentFormula) and copies it into
        /// the controls. Codes and names go to Text, and the matching ids go to Tag, so the Tag
        /// values come from the stored record. The work-station and center-base grids are then
        /// reloaded by CurrentFormula.GFormulaId.
        /// </summary>
        private void UpdateInitForm()
        {
            FormulaBLL frm = new FormulaBLL();
            FormulaModel model = frm.Select(CurrentFormula);
            txtAmount.Text = model.Amount.ToString();
            txtScale.Text = model.ProductScale.ToString();
            txtKalaName.Text = model.ProductName;
            txtKalaNo.Text = model.ProductCode;
            txtKalaNo.Tag = model.GProductId;
            txtKalaUnitName.Text = model.ProductUnit;
            txtFormulaCode.Text = model.FormulaCode;
            txtFormulaName.Text = model.FormulaName;
            txtFormulaDesc.Text = model.FormulaDesc;
            txtInvCode.Tag = model.GInvID;
            txtInvCode.Text = model.InvCode;
            txtInvName.Text = model.InvName;
            txtFormulaDate.Text = model.FormulaDate;
            txtFaniNo.Text = model.FaniNo;
            txtSecUnitName.Tag = model.GKalaSecUnitID;
            txtSecUnitName.Text = model.SecUnitName;
            txtSecUnitQuantity.Text = model.SecUnitQuantity.ToString();
            txtProductionOrder.Tag = model.GProductionOrderId;
            txtProductionOrder.Text = model.OrderNo;
            txtCustName.Tag = model.GCustomerID;
            txtCustName.Text = model.CustName;
            txtLastProductCode.Text = model.LastProductCode;
            txtLastProductCode.Tag = model.GLastProductId;
            txtLastProductName.Text = model.LastProductName;
            txtLastProductVahed.Text = model.LastProductVahed;
            txtLastProductFaniNo.Text = model.LastProductFaniNo;
            txtSaleReqNo.Tag = model.GSaleRequestID;
            txtSaleReqNo.Text = model.SaleRequestNo;
            txtSaleReqName.Text = model.SaleReqCustName;
            txtMasrafUnitCode.Tag = model.MasrafUnitId;
            txtMasrafUnitCode.Text = model.MasrafUnitCode;
            txtMasrafUnitName.Text = model.MasrafUnitName;
            txtVcpCode1.Tag = model.CenterProjectId1;
            txtVcpCode1.Text = model.VcpCode1;
            txtVcpName1.Text = model.VcpName1;
            txtVcpCode2.Tag = model.CenterProjectId2;
            txtVcpCode2.Text = model.VcpCode2;
            txtVcpName2.Text = model.VcpName2;
            // These two grids are rebound here instead of in the constructor, so they are filled
            // for every mode that calls UpdateInitForm.
            FormulaToWorkStationBS.DataSource = FormulaToWorkStationDAL.SelectAllByFormulaId(CurrentFormula.GFormulaId, null, null, "");
            FormulaToCenterBaseBS.DataSource = FormulaToCenterBaseDAL.SelectAllByFormulaId(CurrentFormula.GFormulaId, null, null, "");
        }

        /// <summary>
        /// Gives the id-holding Tags a Guid.Empty default, so a later new Guid(Tag.ToString())
        /// parses instead of failing on a missing value. It also stamps the formula date as today's
        /// date converted by AHelper.ToShamsi. txtInvCode.Tag is not set here; the product picker
        /// checks txtInvCode.Text first.
        /// </summary>
        private void InsertInitForm()
        {
            txtSecUnitName.Tag = Guid.Empty;
            txtProductionOrder.Tag = Guid.Empty;
            txtCustName.Tag = Guid.Empty;
            txtLastProductCode.Tag = Guid.Empty;
            txtFormulaDate.Text = AHelper.ToShamsi(DateTime.Now);
        }
        #endregion

        #region Envent
        /// <summary>
        /// Picks the formula's product. A store must be chosen first: an empty txtInvCode.Text
        /// stops the handler with a warning before its Tag is parsed.
        /// </summary>
        private void btnKala_Click(object sender, EventArgs e)
        {
            if (txtInvCode.Text == string.Empty)
            {
                FMessageBox.Show("ابتدا انبار را انتخاب نمایید", "انتخاب انبار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The product list is opened for the chosen store and production order. Both ids are
            // rebuilt from the Tags through their string form, so each Tag must hold a Guid or a
            // Guid string.
            BuyAndSale.FormKalaList FrmKlist = new BuyAndSale.FormKalaList(new Guid(txtInvCode.Tag.ToString()), new Guid(txtProductionOrder.Tag.ToString()));
            if (FrmKlist.ShowDialog() == DialogResult.OK)
            {
                // Selections with a GroupID other than 1, or with InvKalaTypeID 2, are rejected
                // with a message. In both cases none of the fields are changed.
                if (FrmKlist.KalaSelect.GroupID != 1)
                {
                    FMessageBox.Show("آیتمی که انتخاب نموده اید، کالا نمیباشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                if (FrmKlist.KalaSelect.InvKalaTypeID == 2)
                {
                    FMessageBox.Show("کالا با ماهیت مواد اولیه را نمی توانید انتخاب نمائید.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                // The product code goes to Text and its GKalaID to Tag, along with its name, unit,
                // FaniNo and scale. Focus then moves to the amount box for the next entry.
                txtKalaNo.Text = FrmKlist.KalaSelect.KalaNo;
                txtKalaNo.Tag = FrmKlist.KalaSelect.GKalaID;
                txtKalaName.Text = FrmKlist.KalaSelect.KalaName;
                txtKalaUnitName.Text = FrmKlist.KalaSelect.vahed1;
                txtFaniNo.Text = FrmKlist.KalaSelect.FaniNo;
                txtScale.Text = FrmKlist.KalaSelect.SCALE.ToString();
                txtAmount.Focus();
                // The product code is cut to 18 characters before a formula code is requested. For
                // example, a 22-character KalaNo is passed on as its first 18 characters.
                string KalaNo = FrmKlist.KalaSelect.KalaNo;
                if (KalaNo.Length > 18) KalaNo = KalaNo.Substring(0, 18);
                // A new formula code is generated only while the code box is empty. Choosing
                // another product therefore never replaces a code that was loaded or typed in.
                if (string.IsNullOrEmpty(txtFormulaCode.Text))
                    txtFormulaCode.Text = FormulaDAL.SelectNewCode(FrmKlist.KalaSelect.GKalaID, KalaNo);
            }
        }
        /// <summary>
        /// Setting DialogResult on a modal form closes it. The caller sees Cancel, and nothing is
        /// saved by this handler.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
        #endregion
    }
}
