/*
 * Sets up a Windows Forms dialog for one production record: the product, quantities, times,
 * warehouse, accounts, ingredients, loss products and related lists. The constructor stores the
 * mode and option flags, binds the ingredient and loss-product rows for the record's id, and then
 * calls InitForm. InitForm hides or shows parts of the layout by software type and by the
 * contractor flag, then branches on FormMode. Update, AutoEdit, Delete and View all reload the
 * record through UpdateInitForm, which fills the controls, the child lists, the serials and the
 * optional QC data. Insert only fills a new number and today's date. CurrentProduction and the
 * binding sources are the state these steps share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccDAL;
using UserAccessModel;
using BuyAndSale;
using BuyAndSale.Entity;
using Inventory;
using System.Data.SqlClient;
using Inventory.Data;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Inventory.Entity;
using System.Linq;
using Janus.Windows.EditControls;

namespace DORSANEX.IndustrialAcc
{
    public partial class FormProduction : frmBase
    {
        #region Variables
        /// <summary>
        /// Set to false here and not read by any method in this file.
        /// </summary>
        private bool Flg_AutoEdit = false;
        List<SanadKalaEntity> LstDeleteSanadKala = new List<SanadKalaEntity>();
        string AccCode = "";
        /// <summary>
        /// Starts as the model passed to the constructor. UpdateInitForm replaces it with the
        /// freshly selected record when one is found.
        /// </summary>
        public ProductionModel CurrentProduction;
        private FormMode FMode;
        /// <summary>
        /// Copied from the passed model in the constructor. It keys the ingredient and loss-product
        /// queries, which run before InitForm.
        /// </summary>
        private Guid m_ProductionId;
        private bool HavePaymankar;
        private bool ForQC;
        private bool ForCenterBase;
        /// <summary>
        /// Holds the constructor's optional AutoEdiType argument, which is 1 when the caller omits
        /// it.
        /// </summary>
        private int AutoEditType;
        /// <summary>
        /// Filled only in update-like modes when ForQC is set. Otherwise it stays null.
        /// </summary>
        public ProductionQCModel CurrentProductionQC;
        ProductionIngredientsModel m_ProductionIngredients;
        ProductionIngredientsModel ProductionIngredients;
        ProductionLossProductModel m_ProductionLossProduct;
        ProductionLossProductModel ProductionLossProduct;
        List<KalaSerialModel> IngListKalaSerials;
        List<KalaSerialModel> LossListKalaSerials;
        List<LossToOperatorEntity> ListLossToOperator;
        ConfigEntity config;
        #endregion

        #region frmLoad
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtKalaName;
        private System.Windows.Forms.TextBox txtAtf;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtKalaUnitName;
        private System.Windows.Forms.TextBox txtKalaNo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtProductionNo;
        private System.Windows.Forms.Label lblCode;
        private UIButton btnKala;
        private GridEX GrdProductionIngredients;
        private BindingSource ProductionIngredientsBS;
        private BindingSource ProductionLossProductBS;
        private System.Windows.Forms.Button btnDelLoss;
        private System.Windows.Forms.Button btnEditLoss;
        private System.Windows.Forms.Button btnAddLoss;
        private System.Windows.Forms.TextBox txtKalaLoss;
        private System.Windows.Forms.Label label5;
        private NumericUpDown txtToHH;
        private NumericUpDown txtToMM;
        private Label label7;
        private NumericUpDown txtFromHH;
        private NumericUpDown txtFromMM;
        private Label label12;
        private Label label8;
        private Label label9;
        private UIButton btnFormula;
        private TextBox txtFormulaName;
        private TextBox txtFormulaCode;
        private Label label10;
        private TabControl TbOtherCost;
        private TabPage TbLossProduct;
        private TabPage TbCenterBase;
        private GridEX grdProductionLossProduct;
        private UIButton btnCalcAgain;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtAmount;
        private ComboBox CmbWorkShift;
        private BindingSource WorkShiftBS;
        private Label label30;
        private Label lblRadyabi;
        private Label lblSefaresh;
        private TextBox txtRadyabiNo;
        private TextBox txtSefareshNo;
        private Janus.Windows.EditControls.UIButton btnInv;
        private TextBox txtInv;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtSecUnitQuantity;
        private UIButton btnSecUnit;
        private Label label34;
        private TextBox txtSecUnitName;
        private Label label33;
        private System.ComponentModel.IContainer components = null;
        private Label label35;
        private TextBox txtpDesc;
        private BindingSource ProductionToOperatorBS;
        private UIButton btnPeymankar;
        private TextBox txtPeymankarName;
        private TextBox txtPeymankarCode;
        private Label label36;
        private CheckBox ChkPeymankar;
        private TabPage TbPeymankar;
        private GridEX GrdOtherCostStock;
        private BindingSource ProductionServiceBS;
        private TextBox txtCodeIng;
        private NumericEditBox txtKalaSerial;
        private UIButton btnKalaSerial;
        private Label label37;
        private TextBox txtDate;
        private NumericEditBox txtRealAmount;
        private Label label38;
        private GridEX GrdProductionToCenterBase;
        private BindingSource ProductionToCenterBaseBS;
        private TextBox txtCbCode;
        private TabPage TbQC;
        private GridEX GrdProductionQCDetail;
        private BindingSource ProductionQCDetailBS;
        private NumericEditBox txtQCOKAmount;
        private Label label23;
        private UIButton btnLossKala;
        private TextBox txtLossKalaNo;
        private Label label24;
        private Label label25;
        private TextBox txtLossKalaName;
        private TextBox txtVahed;
        private NumericEditBox txtLossPrice;
        private NumericEditBox txtLossAmount;
        private Label label26;
        private Label label27;
        private GroupBox GrpQC;
        private UIButton btnkartSefaresh;
        private TextBox txtKartSefareshNo;
        private Label label28;
        private TextBox txtFaniNo;
        private Label label29;
        private UIButton btnLastProduct;
        private TextBox txtLastProductName;
        private Label label39;
        private TextBox txtLastProductCode;
        private UIButton btnFormulaRemove;
        private TabControl TabMain;
        private TabPage tabPage6;
        private TabPage tabPage7;
        private TabPage tabPage8;
        private TextBox txtTafzil6Code;
        private Label label40;
        private TextBox txtTafzil5Code;
        private Label label41;
        private TextBox txtTafzilCode;
        private Button btnTafzil6;
        private Label label42;
        private Button btnTafzil5;
        private TextBox txtAccCode;
        private TextBox txtTafzil6Name;
        private Button btnTafzil;
        private TextBox txtTafzil5Name;
        private Label label43;
        private TextBox txtTafzilName;
        private Button btnAcc;
        private TextBox txtAccName;
        private NumericEditBox txtDifference;
        private Label label32;
        private NumericEditBox txtStAmount;
        private Label label31;
        private UIButton btnKardex;
        private TabPage tbKardex;
        private TextBox txtKardexDate;
        private GridEX GrdKardex;
        private Label label44;
        private NumericEditBox txtKardexAmount;
        private Label label45;
        private Button btnKardexOk;
        private Label label48;
        private Label label46;
        private Label label47;
        private TextBox txtKardexDesc;
        private TextBox txtKardexRadyabiNo;
        private TextBox txtKardexSefareshNo;
        private BindingSource ProductionKardexBS;
        private Label lblSecUnitName;
        private NumericEditBox txtKardexSecUnitAmount;
        private Label label49;
        private UIButton btnOperator;
        private Label label50;
        private TextBox txtProductionOrderNo;
        private UIButton btnProductionOrderNo;
        private Label label51;
        private TextBox txtSaleReqNo;
        private Button btnSaleReq;
        private Label label52;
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
        private Label label53;
        private Label label54;
        private Label txtVcpName1;
        private TextBox txtMasrafUnitCode;
        private Button btnMasrafUnit;
        private Button btnVcp1;
        private Button btnCopyPrService;
        private PictureBox ImgKardex;
        private TabPage TbWorkStation;
        private GridEX GrdWorkStation;
        private BindingSource ProductionToWorkStationBS;
        private UIButton btnRefreshFrmul;
        private ToolStrip toolStrip2;
        private ToolStripDropDownButton btnGridSetting;
        private ToolStripMenuItem btnTanzimJadval;
        private TextBox txtKalaIng;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator8;
        #endregion

        /// <summary>
        /// The ingredient and loss-product rows must be bound before InitForm runs. UpdateInitForm
        /// enumerates those two binding sources to attach serials and operator rows to each item.
        /// </summary>
        public FormProduction(FormMode formMode, ProductionModel ProductionModel, SoftwareType softwareType, bool _HavePaymankar, bool _ForQC, bool _ForCenterBase, int AutoEdiType = 1)
        {
            InitializeComponent();
            FMode = formMode;
            m_SoftwareType = softwareType;
            CurrentProduction = ProductionModel;
            ProductionIngredientsBLL _ProductionIngredientsBLL = new ProductionIngredientsBLL();
            m_ProductionId = ProductionModel.GProductionId;
            // The rows are loaded for the passed model's id in every mode, including Insert.
            ProductionIngredientsBS.DataSource = _ProductionIngredientsBLL.SelectAllByProductionId(m_ProductionId);

            ProductionLossProductBLL _ProductionLossProductBLL = new ProductionLossProductBLL();
            ProductionLossProductBS.DataSource = _ProductionLossProductBLL.SelectAllByProductionId(m_ProductionId);
            HavePaymankar = _HavePaymankar;
            ForQC = _ForQC;
            ForCenterBase = _ForCenterBase;
            AutoEditType = AutoEdiType;
            InitForm();
        }

        /// <summary>
        /// Does the layout changes first and dispatches on FormMode last. The mode-specific setup
        /// can therefore overwrite values placed here, such as the shift times.
        /// </summary>
        private void InitForm()
        {
            // Both contractor tags start as Guid.Empty rather than null. In update-like modes
            // UpdateInitForm later replaces them with the customer and document ids.
            txtPeymankarCode.Tag = default(Guid);
            txtPeymankarName.Tag = default(Guid);
            // Only the JalnovoPardaz and Sorena software types keep the workstation tab and the
            // work-shift combo with its label.
            if (m_SoftwareType != SoftwareType.JalnovoPardaz && m_SoftwareType != SoftwareType.Sorena)
            {
                this.TbOtherCost.TabPages.Remove(this.TbWorkStation);
                CmbWorkShift.Visible = false;
                label30.Visible = false;
            }
            WorkShiftBS.DataSource = WorkShiftDAL.SelectAll();
            // The handler is subscribed first and then called directly once. This fills the time
            // boxes from the first shift without waiting for the position to change.
            WorkShiftBS.PositionChanged += WorkShiftBS_PositionChanged;
            WorkShiftBS_PositionChanged(null, null);

            // Called directly so the contractor-related layout matches the checkbox's current
            // state before HavePaymankar may force it on.
            ChkPeymankar_CheckedChanged(null, null);
            if (HavePaymankar)
            {
                // In contractor mode a suffix is appended to the form caption. The checkbox is
                // also locked checked so the user cannot switch modes.
                this.Text += " توسط پیمانکار";
                ChkPeymankar.Enabled = false;
                ChkPeymankar.Checked = true;
                label7.Visible = label8.Visible = label9.Visible = label12.Visible = txtFromHH.Visible = txtToHH.Visible = txtFromMM.Visible = txtToMM.Visible = false;
                // All four time boxes are zeroed and hidden. This overrides the shift times just
                // filled by WorkShiftBS_PositionChanged.
                txtFromHH.Value = txtToHH.Value = txtFromMM.Value = txtToMM.Value = 0;
                // Contractor mode shows the unit price and total price columns of the ingredient
                // grid. It also removes the workstation and cost-center tabs.
                GrdProductionIngredients.RootTable.Columns["UnitPrice"].Visible = true;
                GrdProductionIngredients.RootTable.Columns["TotalPrice"].Visible = true;
                TbOtherCost.TabPages.Remove(TbWorkStation);
                TbOtherCost.TabPages.Remove(TbCenterBase);
            }
            switch (FMode)
            {
                case FormMode.Insert:
                    InsertInitForm();
                    break;
                case FormMode.Update:
                    UpdateInitForm();
                    break;
                // AutoEdit loads the record exactly like Update. No extra setup runs for it here.
                case FormMode.AutoEdit:
                    UpdateInitForm();
                    break;
                // Delete first loads the record so the user sees what is being removed, then locks
                // the editing group.
                case FormMode.Delete:
                    UpdateInitForm();
                    DeleteInitForm();
                    break;
                // View loads the record, then disables the editing controls and hides OK.
                case FormMode.View:
                    UpdateInitForm();
                    ViewInitForm();
                    break;
                // Any other mode value falls back to the insert setup.
                default:
                    InsertInitForm();
                    break;
            }
        }

        /// <summary>
        /// Returns early when there are no shifts, so an empty shift table leaves the time boxes
        /// unchanged.
        /// </summary>
        void WorkShiftBS_PositionChanged(object sender, EventArgs e)
        {
            if (WorkShiftBS.Count == 0) return;
            WorkShiftModel CurrentShift = (WorkShiftModel)WorkShiftBS.Current;
            // FromHour and ToHour must be at least five characters, with the hour at positions 0-1
            // and the minute at positions 3-4. For example, "08:30" gives 8 and 30. A shorter or
            // non-numeric string throws before the boxes are set.
            txtFromHH.Value = decimal.Parse(CurrentShift.FromHour.Substring(0, 2));
            txtFromMM.Value = decimal.Parse(CurrentShift.FromHour.Substring(3, 2));
            txtToHH.Value = decimal.Parse(CurrentShift.ToHour.Substring(0, 2));
            txtToMM.Value = decimal.Parse(CurrentShift.ToHour.Substring(3, 2));
        }

        /// <summary>
        /// View leaves only the cancel button active. It is relabeled as exit and moved to where
        /// the OK button was.
        /// </summary>
        void ViewInitForm()
        {
            this.groupBox1.Enabled = false;
            GrdProductionIngredients.Enabled = false;
            GrdOtherCostStock.Enabled = false;
            grdProductionLossProduct.Enabled = false;
            // Only the main group and these four grids are disabled. Other tabs and controls are
            // not touched here.
            GrdWorkStation.Enabled = false;
            btnCancel.Text = "خروج";
            btnCancel.Left = btnOk.Left;
            btnOk.Visible = false;
        }

        /// <summary>
        /// Unlike View, delete mode keeps the grids enabled and keeps OK visible. OK is relabeled
        /// as delete.
        /// </summary>
        void DeleteInitForm()
        {
            this.groupBox1.Enabled = false;
            this.btnOk.Text = "حذف";
        }

        void UpdateInitForm()
        {
            ProductionBLL _ProductionBLL = new ProductionBLL();
            // The passed model is sent to Select so the stored version of the record can be
            // reloaded.
            ProductionModel productionModel = _ProductionBLL.Select(CurrentProduction);
            // When Select returns null, CurrentProduction keeps the passed-in model, and the next
            // lines read that model instead.
            if (productionModel != null)
                CurrentProduction = productionModel;
            else
                productionModel = CurrentProduction;
            // After the null check, productionModel and CurrentProduction refer to the same
            // object. Every field below reads from the model that later code sees as
            // CurrentProduction.
            this.txtAmount.Text = productionModel.Amount.ToString();
            this.txtKalaName.Text = productionModel.ProductName;
            this.txtKalaNo.Text = productionModel.ProductCode;
            // Each Tag holds the id behind the code shown in its text box. Id-bearing text boxes
            // pair a display value in Text with the key in Tag.
            this.txtKalaNo.Tag = productionModel.GProductId;
            this.txtKalaUnitName.Text = productionModel.ProductUnit;
            this.txtProductionNo.Text = productionModel.ProductionNo;
            this.txtAtf.Text = productionModel.Atf;
            this.txtDate.Text = productionModel.ShamsiProductionDate;
            this.txtInv.Tag = productionModel.GInvID;
            this.txtInv.Text = productionModel.InvName;
            // The order-card number goes to txtKartSefareshNo and the production order number
            // goes to txtProductionOrderNo.
            this.txtKartSefareshNo.Text = productionModel.KartSefareshNo;
            this.txtKartSefareshNo.Tag = productionModel.GKartSefareshId;
            this.txtProductionOrderNo.Text = productionModel.ProductionOrderNo;
            this.txtProductionOrderNo.Tag = productionModel.GProductionOrderId;
            this.txtpDesc.Text = productionModel.pDesc;
            this.txtFaniNo.Text = productionModel.FaniNo;
            this.txtSecUnitName.Tag = productionModel.GKalaSecUnitID;
            this.txtSecUnitName.Text = productionModel.SecUnitName;
            this.txtSecUnitQuantity.Text = productionModel.SecUnitQuantity.ToString();
            this.txtFormulaCode.Text = productionModel.FormulaCode;
            this.txtFormulaName.Text = productionModel.FormulaName;
            this.txtFormulaCode.Tag = productionModel.GFormulaId;
            this.txtRealAmount.Text = productionModel.RealAmount.ToString();
            // A zero real amount falls back to the planned amount. For example, Amount 100 and
            // RealAmount 0 show 100 in the real-amount box.
            if (productionModel.RealAmount == 0)
                this.txtRealAmount.Text = productionModel.Amount.ToString();
            this.txtSefareshNo.Text = productionModel.SefareshNo;
            this.txtRadyabiNo.Text = productionModel.RadyabiNo;
            this.ChkPeymankar.Checked = productionModel.HavePeymankar;
            this.txtPeymankarCode.Text = productionModel.CustNo;
            this.txtPeymankarCode.Tag = productionModel.GCustomerID;
            this.txtPeymankarName.Text = productionModel.CustName;
            // The contractor name box carries the document id (GSanadID) in its Tag. The
            // contractor code box carries the customer id.
            this.txtPeymankarName.Tag = productionModel.GSanadID;
            this.txtLastProductCode.Text = productionModel.LastProductCode;
            this.txtLastProductCode.Tag = productionModel.GLastProductId;
            this.txtLastProductName.Text = productionModel.LastProductName;
            this.txtProductionOrderNo.Tag = productionModel.GProductionOrderId;
            this.txtProductionOrderNo.Text = productionModel.ProductionOrderNo;
            // The stored times are applied after the shift is selected. The boxes therefore show
            // the record's own times even if selecting the shift moves WorkShiftBS and refills
            // them from the shift.
            this.CmbWorkShift.SelectedValue = productionModel.GWorkShiftId;
            // StartTime and EndTime follow the same "HH:MM" layout rule as the shift hours.
            // NumericUpDown throws if a parsed value falls outside the box's allowed range.
            this.txtFromHH.Value = decimal.Parse(productionModel.StartTime.Substring(0, 2));
            this.txtFromMM.Value = decimal.Parse(productionModel.StartTime.Substring(3, 2));
            this.txtToHH.Value = decimal.Parse(productionModel.EndTime.Substring(0, 2));
            this.txtToMM.Value = decimal.Parse(productionModel.EndTime.Substring(3, 2));
            this.txtAccCode.Tag = productionModel.GAccID;
            this.txtAccCode.Text = productionModel.AccCode;
            this.txtAccName.Text = productionModel.AccName;
            this.txtTafzilCode.Tag = productionModel.GSubDetailID;
            this.txtTafzilCode.Text = productionModel.SubDetailCode;
            this.txtTafzilName.Text = productionModel.SubDetailName;
            this.txtTafzil5Code.Tag = productionModel.GSubDetailID5;
            this.txtTafzil5Code.Text = productionModel.SubDetailCode5;
            this.txtTafzil5Name.Text = productionModel.SubDetailName5;
            this.txtTafzil6Code.Tag = productionModel.GSubDetailID6;
            this.txtTafzil6Code.Text = productionModel.SubDetailCode6;
            this.txtTafzil6Name.Text = productionModel.SubDetailName6;
            this.txtSaleReqNo.Tag = productionModel.GSaleRequestID;
            this.txtSaleReqNo.Text = productionModel.SaleRequestNo;
            this.txtSaleReqName.Text = productionModel.SaleReqCustName;
            this.txtVcpCode1.Tag = productionModel.CenterProjectId1;
            this.txtVcpCode1.Text = productionModel.VcpCode1;
            this.txtVcpName1.Text = productionModel.VcpName1;
            this.txtVcpCode2.Tag = productionModel.CenterProjectId2;
            this.txtVcpCode2.Text = productionModel.VcpCode2;
            this.txtVcpName2.Text = productionModel.VcpName2;
            this.txtMasrafUnitCode.Tag = productionModel.MasrafUnitId;
            this.txtMasrafUnitCode.Text = productionModel.MasrafUnitCode;
            this.txtMasrafUnitName.Text = productionModel.MasrafUnitName;
            // Every child list here is keyed by the reloaded record's GProductionId. The lists
            // replace whatever the binding sources held before.
            ProductionToWorkStationBS.DataSource = ProductionToWorkStationDAL.SelectAllByProductionId(CurrentProduction.GProductionId);

            ProductionToCenterBaseBS.DataSource = ProductionToCenterBaseDAL.SelectAllByProductionId(CurrentProduction.GProductionId);

            ProductionToOperatorBS.DataSource = ProductionToOperatorDAL.SelectAllByProductionId(CurrentProduction.GProductionId);
            ProductionServiceBS.DataSource = ProductionServiceDAL.SelectAllByProductionId(CurrentProduction.GProductionId);
            // The kardex rows are bound here, before CalculateKardex runs at the end of this
            // method.
            ProductionKardexBS.DataSource = ProductionKardexDAL.SelectAllByProductionId(CurrentProduction.GProductionId);
            // Serials are fetched per warehouse and year for operation code Tolid and then filtered
            // by item. The produced item keeps only rows whose GKalaID matches the product.
            List<KalaSerialModel> LstSerials = KalaSerialDAL.SelectAllByOperation(CurrentProduction.GProductionId, CurrentProduction.GInvID, CGolobalValue.year, (byte)enumOperKind.Tolid);
            // The product's serial list keeps only rows for the produced item. Serials for
            // ingredients or losses in the same warehouse and operation are dropped.
            productionModel.LstKalaSerials = LstSerials.Where(p => p.GKalaID == CurrentProduction.GProductId).ToList();
            CurrentProduction.LstKalaSerials = productionModel.LstKalaSerials;
            this.txtKalaSerial.Text = productionModel.KalaSerialCount.ToString();
            foreach (ProductionIngredientsModel item in ProductionIngredientsBS)
            {
                // Each ingredient gets its own query using its own warehouse, so five ingredients
                // mean five extra calls. The results are then narrowed to that ingredient's item
                // and warehouse.
                LstSerials = KalaSerialDAL.SelectAllByOperation(CurrentProduction.GProductionId, item.GInvID, CGolobalValue.year, (byte)enumOperKind.Tolid);
                item.LstKalaSerials = LstSerials.Where(p => p.GKalaID == item.GKalaId && p.GInvID == item.GInvID).ToList();
            }
            // Operator rows for losses are fetched once for the whole production. The loop then
            // splits them by loss row, so each loss item gets only the rows whose
            // GProductionLossProductId matches its own.
            List<LossToOperatorEntity> _ListLossToOperator = LossToOperatorDAL.SelectAllByGProductionId(CurrentProduction.GProductionId);
            foreach (ProductionLossProductModel item in ProductionLossProductBS)
            {
                // Loss items use the same per-warehouse serial query and item-and-warehouse filter
                // as the ingredients.
                LstSerials = KalaSerialDAL.SelectAllByOperation(CurrentProduction.GProductionId, item.GInvID, CGolobalValue.year, (byte)enumOperKind.Tolid);
                item.LstKalaSerials = LstSerials.Where(p => p.GKalaID == item.GKalaId && p.GInvID == item.GInvID).ToList();
                item.LstLossToOperator = _ListLossToOperator.Where(p => p.GProductionLossProductId == item.GProductionLossProductId).ToList();
            }

            // QC data is loaded only when the form was opened for QC. Otherwise
            // CurrentProductionQC stays unset and the QC controls keep their designer values.
            if (ForQC)
            {
                CurrentProductionQC = ProductionQCDAL.SelectByProduction(CurrentProduction.GProductionId);
                // With no stored QC row, a new empty model is used instead. The text boxes then
                // show its default values, and the detail query runs with that new model's
                // ProductionQCID.
                if (CurrentProductionQC == null)
                    CurrentProductionQC = new ProductionQCModel();
                this.txtQCOKAmount.Text = CurrentProductionQC.Amount.ToString();
                this.txtLossKalaName.Text = CurrentProductionQC.KalaName;
                // The loss-item name box carries the stock-balancing id, and the loss-item code
                // box carries the loss product's id.
                this.txtLossKalaName.Tag = CurrentProductionQC.GStockInventoryBalancingID;
                this.txtLossKalaNo.Text = CurrentProductionQC.KalaNo;
                this.txtLossKalaNo.Tag = CurrentProductionQC.GLossProductID;
                this.txtLossAmount.Text = CurrentProductionQC.LossAmount.ToString();
                this.txtLossPrice.Text = CurrentProductionQC.LossPrice.ToString();
                this.txtVahed.Text = CurrentProductionQC.vahed1;
                ProductionQCDetailBS.DataSource = ProductionQCDetailDAL.SelectByProductionQCID(CurrentProductionQC.ProductionQCID);
            }
            // Runs last, after the kardex rows and all amount fields have been filled from the
            // record.
            CalculateKardex();
        }

        /// <summary>
        /// Insert mode leaves the child lists from the constructor and the default shift times as
        /// they are. It only adds a fresh number, today's date and starting tags.
        /// </summary>
        private void InsertInitForm()
        {
            // The new production number is requested for the current fiscal year held in
            // CGolobalValue.year.
            this.txtProductionNo.Text = ProductionDAL.SelectNewCode(CGolobalValue.year);
            // The date box takes today's date converted to the Shamsi calendar, matching the
            // ShamsiProductionDate text that edit modes load.
            this.txtDate.Text = AHelper.ToShamsi(DateTime.Now);
            // These tags start as Guid.Empty rather than null, matching the Guid ids that
            // UpdateInitForm places in the same tags.
            txtSecUnitName.Tag = default(Guid);
            txtFormulaCode.Tag = default(Guid);
            txtKartSefareshNo.Tag = default(Guid);
            txtLastProductCode.Tag = default(Guid);
            txtInv.Tag = new Guid("12345678-1234-1234-1234-123456789012");
            txtProductionOrderNo.Tag = default(Guid);
            txtAccCode.Tag = default(Guid);
            txtTafzilCode.Tag = default(Guid);
            txtTafzil5Code.Tag = default(Guid);
            txtTafzil6Code.Tag = default(Guid);
            txtKartSefareshNo.Tag = default(Guid);
        }
    }
}
