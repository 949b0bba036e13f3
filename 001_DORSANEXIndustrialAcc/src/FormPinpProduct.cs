/*
 * Records the conversion of one semi-finished or raw product into finished products. The form
 * holds three levels of data: a header (product, warehouse, amount, formula, shift times, order
 * and contractor), detail rows in PinpProductDetailBS, and the ingredient rows of the current
 * detail in PinpProductIngBS. Picking a formula, or changing the amount, rebuilds every detail row
 * and its ingredients from the stored formula. The constructor runs InitForm, which loads the
 * record for the chosen mode. Load then snapshots the record's stock entries and, in AutoEdit,
 * recalculates and saves at once. btnOk_Click validates the input, checks stock through
 * CheckMojodiKala, copies the controls into a PinpProductModel and hands it to PinpProductBLL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ArgessAccWin;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.CommonLibrary;
using System.Data.SqlClient;
using Inventory.Entity;
using Inventory.Data;
using BuyAndSale.Data;
using InventoryWin;

using BuyAndSale.Entity;
using BuyAndSale;
using Inventory.Business;

namespace DORSANEX.IndustrialAcc
{
    public partial class FormPinpProduct : frmBase
    {
        #region Fields
        /// <summary>
        /// The record passed in by the caller. UpdateInitForm looks the record up with it, and it
        /// holds the header product's serial list, which btnKalaSerial_Click replaces. After a save
        /// it is replaced by the model that Save returns.
        /// </summary>
        public PinpProductModel CurrentPinpProduct;
        /// <summary>
        /// Chooses the init path in InitForm and the branch in Save. Load switches AutoEdit to
        /// Update before saving, because btnOk_Click returns for every mode other than Insert,
        /// Update and Delete.
        /// </summary>
        FormMode FMode;
        /// <summary>
        /// Used as GOperID in the stock entries and as GPinpProductID on detail rows built from a
        /// formula. In the shown code it is assigned only after a save, so before that it holds the
        /// default empty Guid.
        /// </summary>
        Guid m_PinpProductId;
        /// <summary>
        /// The formula's own amount, stored when a formula is picked. btnFormula_Click takes each
        /// detail row's PinpProductAmount as a percentage of this value.
        /// </summary>
        decimal m_Amount;
        /// <summary>
        /// Fixed at construction. When true, InitForm forces the contractor checkbox on, locks it,
        /// and hides and zeroes the start and end time boxes.
        /// </summary>
        bool HavePaymankar;
        /// <summary>
        /// Points at the current detail row. PositionChanged sets it, and RecordAdded uses it to
        /// find the row that has just been committed and to give that row its serial list.
        /// </summary>
        PinpProductDetailModel m_PinpProductDetail;
        /// <summary>
        /// Stock entries of the record as it was loaded. FillSanadKala_Old builds them once in
        /// Load, and CheckMojodiKala passes them to CheckVirtualMojoodi together with the new
        /// entries.
        /// </summary>
        List<SanadKalaEntity> LstDeleteSanadKala = new List<SanadKalaEntity>();
        /// <summary>
        /// The detail row whose ingredients the lower grid shows. For the new-record row, the
        /// serial button keeps an unbound model here to hold its serials until the row is added.
        /// </summary>
        PinpProductDetailModel PinpProductDetail;
        /// <summary>
        /// The serial list kept from the previous PinpProductDetail when the position changes.
        /// RecordAdded gives this list to the row that has just been added.
        /// </summary>
        List<KalaSerialModel> PpdListKalaSerials;
               ConfigEntity config;

        #endregion


        #region Constructores
        /// <summary>
        /// The order of steps matters. Controls must exist before the data sources are set, and
        /// m_SoftwareType, FMode, HavePaymankar and CurrentPinpProduct must all be assigned before
        /// InitForm reads them.
        /// </summary>
        public FormPinpProduct(FormMode formMode, PinpProductModel PinpProductModel, SoftwareType softwareType, bool _HavePaymankar)
        {
            InitializeComponent();
            FMode = formMode;
            m_SoftwareType = softwareType;
            // Fills the warehouse binding with every warehouse for the current GUCode.
            InvBS.DataSource = InvDAL.SelectAll(CGolobalValue.GUCode);
            CurrentPinpProduct = PinpProductModel;
            // At this point m_PinpProductId is still the default Guid. In every mode that calls
            // UpdateInitForm, this data source is replaced with the record's own detail rows.
            PinpProductDetailBS.DataSource = PinpProductDetailDAL.SelectByGPinpProductID(m_PinpProductId);
            HavePaymankar = _HavePaymankar;
            InitForm();
        }
        #endregion


        #region Events
        private void FormPinpProduct_Load(object sender, EventArgs e)
        {
            // Reads the sale configuration stored under the "SaleFactor" key.
            config = SaleConfigDAL.Select("SaleFactor", CGolobalValue.GUCode);
           // Starts with an empty list, so that RecordAdded never receives null if a row is added
           // before any position change has stored a list.
           PpdListKalaSerials=new List<KalaSerialModel>();
            // Moves the form to the top-left corner and sizes it to the primary screen's working
            // area.
            Location = new System.Drawing.Point(0, 0);
            this.Size = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;
                     
            // Must run after the constructor has filled the controls and detail rows, and before
            // the user edits anything. That way it captures the stock entries of the saved record
            // rather than the edited values.
            FillSanadKala_Old();
            // The handler is subscribed here and then called once by hand. This fills the
            // ingredient grid for the first detail row, since no position change has happened yet.
            PinpProductDetailBS.PositionChanged += new EventHandler(PinpProductDetailBS_PositionChanged);
            PinpProductDetailBS_PositionChanged(null, null);
            // AutoEdit saves without user input. It rebuilds the details from the formula at the
            // stored amount, switches to Update so btnOk_Click and Save accept the mode, then
            // saves. A successful save sets DialogResult to OK, which closes the form.
            if (FMode == FormMode.AutoEdit)
            {
                btnCalcAgain_Click(null, null);
                FMode = FormMode.Update;
                btnOk_Click(null, null);
            }
        }
         /// <summary>
         /// Runs after a warehouse is picked in the detail grid. It first clears the goods fields
         /// of the current row, so the row never keeps goods from the previous warehouse. It then
         /// opens the goods picker limited to GInvID. If the picker is cancelled, the goods stay
         /// cleared.
         /// </summary>
         private void AutoOpenKalaListDetail(Guid GInvID)
        {
            txtKalaIng.Text = "";
            GrdPinpProductDetail.SetValue("KalaNo", "");
            GrdPinpProductDetail.SetValue("GKalaID", new Guid());
            GrdPinpProductDetail.SetValue("KalaName", "");
            GrdPinpProductDetail.SetValue("Vahed1", "");

            // Only a real record row has a bound model behind it. On the new-record row the grid
            // cells alone carry the values until the row is added.
            if (GrdPinpProductDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
            {
                (PinpProductDetailBS.Current as PinpProductDetailModel).GKalaID = new Guid();
                (PinpProductDetailBS.Current as PinpProductDetailModel).KalaName = "";
                (PinpProductDetailBS.Current as PinpProductDetailModel).Vahed1 = "";
                (PinpProductDetailBS.Current as PinpProductDetailModel).KalaNo = "";
            }

            // The picker gets only the warehouse. Every other argument is the empty Guid, false,
            // an empty string or zero.
            FormKalaList kalaclist = new FormKalaList(new Guid(), GInvID, false, "", 0, new Guid(), new Guid(), "", false);

            if (kalaclist.ShowDialog() == DialogResult.OK)
            {

                txtKalaIng.Text = kalaclist.KalaSelect.KalaNo;
                GrdPinpProductDetail.SetValue("KalaNo", kalaclist.KalaSelect.KalaNo);
                GrdPinpProductDetail.SetValue("GKalaID", kalaclist.KalaSelect.GKalaID);
                GrdPinpProductDetail.SetValue("KalaName", kalaclist.KalaSelect.KalaName);
                GrdPinpProductDetail.SetValue("Vahed1", kalaclist.KalaSelect.vahed1);

                if (GrdPinpProductDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                {
                    (PinpProductDetailBS.Current as PinpProductDetailModel).GKalaID = kalaclist.KalaSelect.GKalaID;
                    (PinpProductDetailBS.Current as PinpProductDetailModel).KalaName = kalaclist.KalaSelect.KalaName;
                    (PinpProductDetailBS.Current as PinpProductDetailModel).Vahed1 = kalaclist.KalaSelect.vahed1;
                    (PinpProductDetailBS.Current as PinpProductDetailModel).KalaNo = kalaclist.KalaSelect.KalaNo;
                    // Refetch makes the grid show the values that were written straight into the
                    // bound model.
                    GrdPinpProductDetail.Refetch();
                }
            }
        }
         
        /// <summary>
        /// Before switching rows, it keeps the previous PinpProductDetail's serial list in
        /// PpdListKalaSerials for RecordAdded. It then reloads the ingredient grid from the new
        /// current detail.
        /// </summary>
        private void PinpProductDetailBS_PositionChanged(object sender, EventArgs e)
        {
           if (PinpProductDetail != null)
                PpdListKalaSerials = PinpProductDetail.LstKalaSerials;
            // The ingredient binding is emptied and the detail references are reset to fresh
            // models. If there are no detail rows, it returns here and both references point at
            // empty models.
            PinpProductIngBS.Clear();
            PinpProductDetail = new PinpProductDetailModel();
            m_PinpProductDetail = new PinpProductDetailModel();
            if (PinpProductDetailBS.Count == 0)
                return;
            m_PinpProductDetail = PinpProductDetailBS.Current as PinpProductDetailModel;
            PinpProductDetail = PinpProductDetailBS.Current as PinpProductDetailModel;
            // The ingredient binding receives the same objects held in the detail's
            // LstPinpProductIng. Field edits in the lower grid therefore change the detail's own
            // models, while adds and deletes are copied back by RefreshIngData.
            foreach (PinpProductIngModel item in PinpProductDetail.LstPinpProductIng)
            {
                PinpProductIngBS.Add(item);
            }
            GrdPinpProductIng.Refetch();
        }
         
         
        /// <summary>
        /// Chooses the header product, which is the item consumed by this operation. A warehouse is
        /// required first, because the goods list is filtered by the warehouse Guid kept in
        /// txtInv.Tag.
        /// </summary>
        private void btnKala_Click(object sender, EventArgs e)
        {
            if (txtInv.Text == string.Empty)
            {
                FMessageBox.Show("ابتدا انبار را انتخاب نمایید", "انتخاب انبار", MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
            else
            {
                // txtInv.Tag must hold a Guid. It is set by btnInv_Click, btnFormula_Click and
                // UpdateInitForm.
                FormKalaList kalaclist = new FormKalaList(new Guid(), new Guid(txtInv.Tag.ToString()), false, "", 0, new Guid(), new Guid(), "", false);

                if (kalaclist.ShowDialog() == DialogResult.OK)
                {
                    txtKalaNo.Text = kalaclist.KalaSelect.KalaNo;
                    // The Tag carries the product Guid. btnOk_Click, CheckMojodiKala,
                    // btnSecUnit_Click and btnKalaSerial_Click all parse it back into a Guid.
                    txtKalaNo.Tag = kalaclist.KalaSelect.GKalaID;
                    txtKalaName.Text = kalaclist.KalaSelect.KalaName;
                    txtKalaUnitName.Text = kalaclist.KalaSelect.vahed1;
                    // Focus moves to the amount box, so leaving that box fires
                    // txtAmount_Validating and recalculates the details.
                    txtAmount.Focus();
                }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Checks run in this order: the date must lie in the working year; the mode must be
        /// Insert, Update or Delete; the year status of the date must not be "3". Delete skips
        /// input validation and the stock check. Otherwise it builds the model from the controls,
        /// saves it and closes with OK.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!CGolobalValue.CheckYearDate(txtDate.Text))
                return;
            if (FMode != FormMode.Insert && FMode != FormMode.Update && FMode != FormMode.Delete)
                return;
            if (ArgessAccWin.CGolobalValue.GetYearStatus(txtDate.Text) == "3")
                return;
            if (FMode != FormMode.Delete)
            if (!IsInputDataValid())
                return;
            PinpProductModel PinpProduct = new PinpProductModel();
            // Every Tag parsed below must already hold a Guid. InsertInitForm, InitForm and
            // UpdateInitForm seed the Tags for this reason.
            PinpProduct.GPinpKalaID = new Guid(txtKalaNo.Tag.ToString());
            PinpProduct.KalaName = txtKalaName.Text;
            PinpProduct.KalaNo = txtKalaNo.Text;
            PinpProduct.Vahed1 = txtKalaUnitName.Text;
            PinpProduct.PinpProductNo = txtPinpProductNo.Text;
            PinpProduct.GPinpProductID = CurrentPinpProduct.GPinpProductID;
            PinpProduct.AtfNo = txtAtf.Text;
            // The amount is read from the box's text, while IsInputDataValid compares its Value
            // with the grid total.
            PinpProduct.Amount = decimal.Parse(txtAmount.Text);
            PinpProduct.GInvID = new Guid(txtInv.Tag.ToString());
            PinpProduct.InvName = txtInv.Text;
            // Builds "HH:MM" by padding each part to two digits. For example, 8 and 5 become
            // "08:05". UpdateInitForm and WorkShiftBS_PositionChanged read this form back with
            // Substring(0, 2) and Substring(3, 2).
            PinpProduct.StartTime = txtFromHH.Value.ToString().PadLeft(2,'0') + ":" + txtFromMM.Value.ToString().PadLeft(2, '0');
            PinpProduct.EndTime = txtToHH.Value.ToString().PadLeft(2, '0') + ":" + txtToMM.Value.ToString().PadLeft(2, '0');
            // The formula Guid is set only when a formula code is shown. Otherwise the model keeps
            // its default.
            if (txtFormulaCode.Text != string.Empty)
                PinpProduct.GPinpFormulaId = new Guid(txtFormulaCode.Tag.ToString());
            PinpProduct.FormulaCode = txtFormulaCode.Text;
            PinpProduct.FormulaName = txtFormulaName.Text;
            PinpProduct.PinpProductDate = txtDate.Text;
            PinpProduct.FinancialYear = CGolobalValue.year;
            PinpProduct.SefareshNo = txtSefareshNo.Text;
            PinpProduct.RadyabiNo = txtRadyabiNo.Text;
            PinpProduct.pDesc = txtpDesc.Text;
            // InsertInitForm stores Guid.Empty in this Tag, so the parse succeeds even when no
            // secondary unit was chosen. The same holds for the order Tag below.
            PinpProduct.GKalaSecUnitID = new Guid(txtSecUnitName.Tag.ToString());
            PinpProduct.SecUnitName = txtSecUnitName.Text;
            PinpProduct.SecUnitQuantity = decimal.Parse(txtSecUnitQuantity.Value.ToString());

            PinpProduct.GProductionOrderId = new Guid(txtOrderNo.Tag.ToString());
            PinpProduct.OrderNo = txtOrderNo.Text;
            PinpProduct.OrderDate = txtOrderDate.Text;
            PinpProduct.OrderCustName = txtOrderCustName.Text;
            PinpProduct.OrderCustNo = txtOrderCustNo.Text;
            PinpProduct.HavePeymankar = ChkPeymankar.Checked;
            // When the checkbox is off, the contractor is saved as the empty Guid with blank
            // number and name, so no leftover customer is stored.
            if (ChkPeymankar.Checked)
            {
                PinpProduct.GCustomerID = new Guid(txtPeymankarCode.Tag.ToString());
                PinpProduct.CustName = txtPeymankarName.Text;
                PinpProduct.CustNo = txtPeymankarCode.Text;
            }
            else
            {
                PinpProduct.GCustomerID = new Guid();
                PinpProduct.CustName = "";
                PinpProduct.CustNo = "";
            }
            // The header product's serials come from CurrentPinpProduct. btnKalaSerial_Click or
            // UpdateInitForm fills that list.
            PinpProduct.LstKalaSerials = CurrentPinpProduct.LstKalaSerials;
            PinpProduct.LstPinpProductDetail = new List<PinpProductDetailModel>();
            // Detail rows are copied in grid order. Each row carries its own ingredient list and
            // serial list.
            foreach (PinpProductDetailModel item in PinpProductDetailBS)
            {
                PinpProduct.LstPinpProductDetail.Add(item);
            }
            // For Insert, Save puts the new id into the model. That id is then kept in
            // m_PinpProductId, and DialogResult OK closes the modal form.
            CurrentPinpProduct = Save(PinpProduct);
            m_PinpProductId = CurrentPinpProduct.GPinpProductID;
            DialogResult = DialogResult.OK;
        }

        private void txtKalaNo_KeyDown(object sender, KeyEventArgs e)
        {
            // The code box is read-only, so Space or F3 opens the goods picker instead of typing.
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnKala_Click(null, null);
        }

        private void FormPinpProduct_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape cancels and F5 saves. In View mode F5 still calls btnOk_Click, which returns
            // at its mode check.
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    btnCancel_Click(null, null);
                    break;
                case Keys.F5:
                    btnOk_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// Picking a formula replaces the whole form body. It sets the header product, warehouse,
        /// amount and secondary unit from the formula, and builds one detail row, with its
        /// ingredients, for each formula detail. The formula dialog opens in View mode and is used
        /// only as a picker.
        /// </summary>
        private void btnFormula_Click(object sender, EventArgs e)
        {
            FormPinpFormulaMain ffi = new FormPinpFormulaMain(FormMode.View);
            if (ffi.ShowDialog() == DialogResult.OK)
            {
                // Old detail rows are dropped before the new ones are added, so rows from a
                // previous formula never remain.
                PinpProductDetailBS.Clear();
                txtFormulaCode.Tag = ffi.CurrentPinpFormula.GPinpFormulaID;
                txtFormulaCode.Text = ffi.CurrentPinpFormula.FormulaCode;
                txtFormulaName.Text = ffi.CurrentPinpFormula.FormulaName;
                txtKalaNo.Tag = ffi.CurrentPinpFormula.GPinpKalaID;
                txtKalaNo.Text = ffi.CurrentPinpFormula.KalaNo;
                txtKalaName.Text = ffi.CurrentPinpFormula.KalaName;
                txtKalaUnitName.Text = ffi.CurrentPinpFormula.Vahed1;
                txtInv.Tag = ffi.CurrentPinpFormula.GInvID;
                txtInv.Text = ffi.CurrentPinpFormula.InvName;
                txtAmount.Text = ffi.CurrentPinpFormula.Amount.ToString();
                m_Amount = ffi.CurrentPinpFormula.Amount;
                txtSecUnitQuantity.Text = ffi.CurrentPinpFormula.SecUnitQuantity.ToString();
                txtSecUnitName.Tag = ffi.CurrentPinpFormula.GKalaSecUnitID;
                txtSecUnitName.Text = ffi.CurrentPinpFormula.SecUnitName;
                // Details and ingredients are read in two queries and then matched in memory by
                // GPinpFormulaDetailID. A detail with no matching ingredients gets an empty list.
                List<PinpFormulaDetailModel> lstPfd = PinpFormulaDetailDAL.SelectAll(ffi.CurrentPinpFormula.GPinpFormulaID);
                List<PinpFormulaIngModel> lstPfi = PinpFormulaIngDAL.SelectAllByPinpFormulaID(ffi.CurrentPinpFormula.GPinpFormulaID);

                foreach (var item in lstPfd)
	                {
		                item.LstPinpFormulaIng=lstPfi.Where(p=>p.GPinpFormulaDetailID==item.GPinpFormulaDetailID).ToList();
	                }

                foreach (PinpFormulaDetailModel Pfd in lstPfd)
                {
                    PinpProductDetailModel PFormulaDetail = new PinpProductDetailModel();
                    PFormulaDetail.Amount = Pfd.Amount;
                    PFormulaDetail.GInvID = Pfd.GInvID;
                    PFormulaDetail.InvName = Pfd.InvName;
                    PFormulaDetail.GKalaID = Pfd.GKalaID;
                    PFormulaDetail.KalaName = Pfd.KalaName;
                    PFormulaDetail.KalaNo = Pfd.KalaNo;
                    PFormulaDetail.SecUnitName = Pfd.SecUnitName;
                    PFormulaDetail.SecUnitQuantity = Pfd.SecUnitQuantity;
                    PFormulaDetail.GKalaSecUnitID = Pfd.GKalaSecUnitID;
                    PFormulaDetail.Vahed1 = Pfd.Vahed1;
                    PFormulaDetail.GPinpProductID = m_PinpProductId;
                    PFormulaDetail.OverheadPrice = Pfd.OverheadPrice;
                    PFormulaDetail.PaymentPrice = Pfd.PaymentPrice;
                    PFormulaDetail.IngredientsPrice = Pfd.IngredientsPrice;
                    // Each row's share is a percentage of the formula amount. For example,
                    // KalaPercent 40 with m_Amount 250 gives 100. Amount and IngAmount are copied
                    // unscaled; the header amount equals the formula amount here, so
                    // btnCalcAgain_Click's factor would be 1.
                    PFormulaDetail.PinpProductAmount = Pfd.KalaPercent * m_Amount / 100;
                    PFormulaDetail.LstPinpProductIng = new List<PinpProductIngModel>();
                    foreach (PinpFormulaIngModel Pfi in Pfd.LstPinpFormulaIng)
                    {
                        PinpProductIngModel PFormulaIng = new PinpProductIngModel();
                        PFormulaIng.FaniNo = Pfi.FaniNo;
                        PFormulaIng.GInvID = Pfi.GInvID;
                        PFormulaIng.GKalaID = Pfi.GKalaID;
                        PFormulaIng.GSecUnitId = Pfi.GSecUnitId;
                        PFormulaIng.IngAmount = Pfi.IngAmount;
                        PFormulaIng.InvCode = Pfi.InvCode;
                        PFormulaIng.InvName = Pfi.InvName;
                        PFormulaIng.KalaName = Pfi.KalaName;
                        PFormulaIng.KalaNo = Pfi.KalaNo;
                        PFormulaIng.SecUnitName = Pfi.SecUnitName;
                        PFormulaIng.SecUnitQuantity = Pfi.SecUnitQuantity;
                        PFormulaIng.UnitPrice = Pfi.UnitPrice;
                        PFormulaIng.Vahed1 = Pfi.Vahed1;
                        PFormulaDetail.LstPinpProductIng.Add(PFormulaIng);
                    }
                    PinpProductDetailBS.Add(PFormulaDetail);
                }
                // Refetch shows the new rows. The direct PositionChanged call then loads the
                // ingredients of the current detail into the lower grid.
                GrdPinpProductDetail.Refetch();
                txtAmount.Focus();
                PinpProductDetailBS_PositionChanged(null, null);
            }
        }

        private void txtFormulaCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnFormula_Click(null, null);
        }

        /// <summary>
        /// Rebuilds every detail row from the stored formula, scaled to the amount now in
        /// txtAmount. Hand edits, serial lists and ingredient changes on the old rows are lost. If
        /// no formula is chosen, it returns at once, because InsertInitForm seeds the Tag with the
        /// empty Guid.
        /// </summary>
        private void btnCalcAgain_Click(object sender, EventArgs e)
        {

            if (new Guid(txtFormulaCode.Tag.ToString()) == new Guid())
                return;
            Guid FormulaCode = new Guid(txtFormulaCode.Tag.ToString());
            PinpFormulaModel PinpFormula = PinpFormulaDAL.Select(FormulaCode);
            // The header amount is parsed from text, so the box must hold a number.
            decimal PinpFormulaAmount = decimal.Parse(txtAmount.Text);
            // The scale factor is the entered amount divided by the formula amount, and a formula
            // amount of 0 is treated as 1. For example, formula amount 200 and entered amount 500
            // give F = 2.5, so a detail Amount of 40 becomes 100 and an ingredient of 8 becomes
            // 20.
            decimal F = PinpFormulaAmount / (PinpFormula.Amount == 0 ? 1 : PinpFormula.Amount);
            PinpProductDetailBS.Clear();
            List<PinpFormulaDetailModel> lstPfd = PinpFormulaDetailDAL.SelectAll(PinpFormula.GPinpFormulaID);
            List<PinpFormulaIngModel> lstPfi = PinpFormulaIngDAL.SelectAllByPinpFormulaID(PinpFormula.GPinpFormulaID);

            foreach (var item in lstPfd)
            {
                item.LstPinpFormulaIng = lstPfi.Where(p => p.GPinpFormulaDetailID == item.GPinpFormulaDetailID).ToList();
            }
            foreach (PinpFormulaDetailModel Pfd in lstPfd)
            {
                PinpProductDetailModel PFormulaDetail = new PinpProductDetailModel();
                PFormulaDetail.Amount = Pfd.Amount * F;
                PFormulaDetail.GInvID = Pfd.GInvID;
                PFormulaDetail.InvName = Pfd.InvName;
                PFormulaDetail.GKalaID = Pfd.GKalaID;
                PFormulaDetail.KalaName = Pfd.KalaName;
                PFormulaDetail.KalaNo = Pfd.KalaNo;
                PFormulaDetail.SecUnitName = Pfd.SecUnitName;
                PFormulaDetail.SecUnitQuantity = Pfd.SecUnitQuantity;
                PFormulaDetail.GKalaSecUnitID = Pfd.GKalaSecUnitID;
                PFormulaDetail.Vahed1 = Pfd.Vahed1;
                PFormulaDetail.GPinpProductID = m_PinpProductId;
                PFormulaDetail.OverheadPrice = Pfd.OverheadPrice;
                PFormulaDetail.PaymentPrice = Pfd.PaymentPrice;
                PFormulaDetail.IngredientsPrice = Pfd.IngredientsPrice;
                // The share is a percentage of the entered amount and is not multiplied by F. For
                // example, KalaPercent 30 with 500 entered gives 150. This keeps the grid total
                // equal to the header amount when the percentages add up to 100.
                PFormulaDetail.PinpProductAmount = Pfd.KalaPercent * PinpFormulaAmount / 100;
                PFormulaDetail.LstPinpProductIng = new List<PinpProductIngModel>();
                foreach (PinpFormulaIngModel Pfi in Pfd.LstPinpFormulaIng)
                {
                    PinpProductIngModel PFormulaIng = new PinpProductIngModel();
                    PFormulaIng.FaniNo = Pfi.FaniNo;
                    PFormulaIng.GInvID = Pfi.GInvID;
                    PFormulaIng.GKalaID = Pfi.GKalaID;
                    PFormulaIng.GSecUnitId = Pfi.GSecUnitId;
                    PFormulaIng.IngAmount = Pfi.IngAmount * F;
                    PFormulaIng.InvCode = Pfi.InvCode;
                    PFormulaIng.InvName = Pfi.InvName;
                    PFormulaIng.KalaName = Pfi.KalaName;
                    PFormulaIng.KalaNo = Pfi.KalaNo;
                    PFormulaIng.SecUnitName = Pfi.SecUnitName;
                    PFormulaIng.SecUnitQuantity = Pfi.SecUnitQuantity;
                    PFormulaIng.UnitPrice = Pfi.UnitPrice;
                    PFormulaIng.Vahed1 = Pfi.Vahed1;
                    PFormulaDetail.LstPinpProductIng.Add(PFormulaIng);
                }
                PinpProductDetailBS.Add(PFormulaDetail);
            }
            GrdPinpProductDetail.Refetch();
        }

        /// <summary>
        /// The designer attaches this handler to the amount, secondary quantity and serial count
        /// boxes. Leaving any of them rebuilds the detail rows through btnCalcAgain_Click.
        /// </summary>
        private void txtAmount_Validating(object sender, CancelEventArgs e)
        {
            btnCalcAgain_Click(null, null);
        }

        /// <summary>
        /// A secondary unit needs a chosen product. Its Guid goes into the Tag, which btnOk_Click
        /// and btnKalaSerial_Click parse.
        /// </summary>
        private void btnSecUnit_Click(object sender, EventArgs e)
        {
            if (txtKalaNo.Text == "")
                return;

            FormkalaUnit dlg = new FormkalaUnit(new Guid(txtKalaNo.Tag.ToString()));
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtSecUnitName.Text = dlg.SecondaryUnit.SecUnitName;
                txtSecUnitName.Tag = dlg.SecondaryUnit.GSecUnitID;
            }

        }

        private void txtSecUnitName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnSecUnit_Click(null, null);
        }

        /// <summary>
        /// Unchecking clears the contractor and resets the Tag to Guid.Empty. The Tag must always
        /// hold a Guid string, because btnOk_Click and the warehouse column of the detail grid
        /// parse it.
        /// </summary>
        private void ChkPeymankar_CheckedChanged(object sender, EventArgs e)
        {
            if (ChkPeymankar.Checked)
                btnPeymankar.Enabled = true;
            else
            {
                btnPeymankar.Enabled = false;
                txtPeymankarCode.Text = txtPeymankarName.Text = ""; txtPeymankarCode.Tag = new Guid();
            }
        }

        private void btnPeymankar_Click(object sender, EventArgs e)
        {
            // The customer list is limited to the Peymankar kind.
            BuyAndSale.FormCustomerList dlg = new BuyAndSale.FormCustomerList(CustomerKind.Peymankar, false, "");
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                txtPeymankarCode.Text = dlg.CustomerSelect.CustNo;
                txtPeymankarCode.Tag = dlg.CustomerSelect.GCustomerID;
                txtPeymankarName.Text = dlg.CustomerSelect.CustName;
            }
        }

        /// <summary>
        /// Edits the serials of the header product. It builds a KalaModel from the header controls
        /// and opens FormSerial with the current serial list and an empty reference list. On OK it
        /// replaces the list and writes the serial count, the sum of Varede and the secondary
        /// quantity back into the header boxes.
        /// </summary>
        private void btnKalaSerial_Click(object sender, EventArgs e)
        {
            if (txtKalaNo.Text == string.Empty)
                return;

            KalaModel Kala = new KalaModel();
            Kala.GKalaID = new Guid(txtKalaNo.Tag.ToString());
            Kala.KalaNo = txtKalaNo.Text;
            Kala.KalaName = txtKalaName.Text;
            Kala.vahed1 = txtKalaUnitName.Text;
            Guid GSecUnitId = new Guid(txtSecUnitName.Tag.ToString());
            string SecUnitName = txtSecUnitName.Text;
            string SefareshNo = txtSefareshNo.Text;
            string RadyabiNo = txtRadyabiNo.Text;
            List<KalaSerialModel> LstSerial = new List<KalaSerialModel>();
            ConfigEntity saleConfig = SaleConfigDAL.Select("SaleFactor", CGolobalValue.GUCode);

            // The serial dialog opens read-only when the form is in View mode, and in Insert mode
            // otherwise.
            InventoryWin.FormMode fm = InventoryWin.FormMode.Insert;
            InventoryWin.CSBType _csbType = InventoryWin.CSBType.Facto;
            if (FMode == DORSANEX.IndustrialAcc.FormMode.View)
                fm = InventoryWin.FormMode.View;
            InvModel Inv = InvDAL.Select(new Guid(txtInv.Tag.ToString()));
            // The header serials use operation kind 151, the same kind used by the stock entries
            // and by UpdateInitForm's serial query.
            FormSerial FormSerial = new FormSerial(Kala, Inv, GSecUnitId, SecUnitName, SefareshNo, RadyabiNo, CurrentPinpProduct.LstKalaSerials, LstSerial, fm, 151, txtDate.Text,
                new Guid(), _csbType);
            if (FormSerial.ShowDialog() == DialogResult.OK)
            {
                // The list is rebuilt, not appended to. Each serial is copied, with year,
                // warehouse and date taken from the form.
                CurrentPinpProduct.LstKalaSerials = new List<KalaSerialModel>();
                decimal Amount = 0; decimal secunit = 0;
                foreach (KalaSerialModel item in FormSerial.LstSerial)
                {
                    KalaSerialModel ks = new KalaSerialModel();
                    ks.Description = item.Description;
                    ks.FinancialYear = CGolobalValue.year;
                    ks.GInvID = new Guid(txtInv.Tag.ToString());
                    ks.GKalaID = item.GKalaID;
                    ks.GOperID = item.GOperID;
                    ks.GSecUnitID = item.GSecUnitID;
                    ks.SecUnitQuantity = item.SecUnitQuantity;
                    ks.GKalaSerialID = item.GKalaSerialID;
                    ks.SerialDate = txtDate.Text;
                    ks.Sadere = item.Sadere;
                    ks.Varede = item.Varede;
                    ks.SerialNo = item.SerialNo;
                    ks.vahed1 = item.vahed1;
                    ks.CreatedByName = item.CreatedByName;
                    ks.CreatedDate = item.CreatedDate;
                    ks.ExpDate = item.ExpDate;
                    ks.GCreatedBy = item.GCreatedBy;
                    ks.WarrantyDate = item.WarrantyDate;
                    // The header amount is the sum of Varede over the chosen serials. For example,
                    // three serials of 2, 3 and 5 give an amount of 10 and a count of 3.
                    Amount += item.Varede;
                    secunit += item.SecUnitQuantity;
                    
                    CurrentPinpProduct.LstKalaSerials.Add(ks);
                }
                txtKalaSerial.Text = CurrentPinpProduct.LstKalaSerials.Count.ToString();
                // Setting the text does not fire Validating, so the detail rows are not
                // recalculated until the amount box loses focus.
                txtAmount.Text = Amount.ToString();
                txtSecUnitQuantity.Text = secunit.ToString();
            }

        }

        #region Methods
        /// <summary>
        /// Runs once from the constructor. It loads the shifts and fills the time boxes from the
        /// first shift, sets contractor defaults, hides controls by software type and contractor
        /// mode, then loads or seeds the record according to FMode.
        /// </summary>
        private void InitForm()
        {
            WorkShiftBS.DataSource = WorkShiftDAL.SelectAll();
            // The handler is subscribed after DataSource is set, so the direct call puts the first
            // shift's hours into the time boxes.
            WorkShiftBS.PositionChanged += new EventHandler(WorkShiftBS_PositionChanged);
            WorkShiftBS_PositionChanged(null, null);
            
           // Gives the contractor Tag a Guid before anything parses it.
           txtPeymankarCode.Tag = new Guid();
            
            // The shift combo and its label stay visible only for Amargar and Sorena.
            if (m_SoftwareType != SoftwareType.Amargar && m_SoftwareType != SoftwareType.Sorena)
            {
                CmbWorkShift.Visible = label30.Visible= false;
            }
            // Called directly to set btnPeymankar's initial enabled state to match the checkbox.
            ChkPeymankar_CheckedChanged(null, null);
            if (HavePaymankar)
            {
                this.Text += " توسط پیمانکار";
                ChkPeymankar.Enabled = false;
                // Setting Checked to true fires ChkPeymankar_CheckedChanged, which enables the
                // contractor button even though the checkbox is locked.
                ChkPeymankar.Checked = true;
                label7.Visible = label8.Visible = label9.Visible = label12.Visible = txtToMM.Visible = txtFromMM.Visible = txtToHH.Visible = txtFromHH.Visible = false;
                // With the time boxes hidden, the saved start and end times become "00:00".
                txtFromHH.Value = txtToHH.Value = txtFromMM.Value = txtToMM.Value = 0;
            }
            else
            {
                ChkPeymankar.Visible = btnPeymankar.Visible = txtPeymankarCode.Visible = txtPeymankarName.Visible = label36.Visible = false;
                // Without contractor controls, the description box moves up into their row and
                // grows taller.
                txtpDesc.Top = 188; txtpDesc.Height = 54;
            }
            // Every mode except Insert loads the saved record first. Delete and View then lock
            // parts of the form, and an unknown mode is treated as Insert. UpdateInitForm
            // overwrites the shift times set above with the saved ones.
            switch (FMode)
            {
                case FormMode.Insert:
                    InsertInitForm();
                    break;
                case FormMode.Update:
                    UpdateInitForm();
                    break;
                case FormMode.AutoEdit:
                    UpdateInitForm();
                    break;
                case FormMode.Delete:
                    UpdateInitForm();
                    DeleteInitForm();
                    break;
                case FormMode.View:
                    UpdateInitForm();
                    ViewInitForm();
                    break;
                default:
                    InsertInitForm();
                    break;
            }
            
        }
        /// <summary>
        /// The header and detail groups are disabled. Cancel takes Save's place and its label
        /// changes, and Save is hidden.
        /// </summary>
        private void ViewInitForm()
        {
            groupBox1.Enabled = false;
            groupBox3.Enabled = false;
            btnCancel.Text = "خروج";
            btnCancel.Left = btnOk.Left;
            btnOk.Visible = false;
        }

        /// <summary>
        /// Only the header group is disabled. The OK button is relabelled and still triggers the
        /// delete through btnOk_Click and Save.
        /// </summary>
        private void DeleteInitForm()
        {
            groupBox1.Enabled = false;
            btnOk.Text = "حذف";
        }

        /// <summary>
        /// Loads the full record through PinpProductBLL, using CurrentPinpProduct as the key. It
        /// fills every control and Tag, then attaches serials and ingredients to the loaded detail
        /// rows.
        /// </summary>
        private void UpdateInitForm()
        {
            PinpProductBLL PinpProductB = new PinpProductBLL();
            PinpProductModel PinpProduct = PinpProductB.Select(CurrentPinpProduct);
            txtAmount.Text = PinpProduct.Amount.ToString();
            txtKalaName.Text = PinpProduct.KalaName;
            txtKalaNo.Text = PinpProduct.KalaNo;
            txtKalaNo.Tag = PinpProduct.GPinpKalaID;
            txtKalaUnitName.Text = PinpProduct.Vahed1;
            txtPinpProductNo.Text = PinpProduct.PinpProductNo;
            txtAtf.Text = PinpProduct.AtfNo;
            txtDate.Text = PinpProduct.PinpProductDate;
            txtInv.Tag = PinpProduct.GInvID;
            txtInv.Text = PinpProduct.InvName;
            txtpDesc.Text = PinpProduct.pDesc;
            txtSecUnitName.Tag = PinpProduct.GKalaSecUnitID;
            txtSecUnitName.Text = PinpProduct.SecUnitName;
            txtSecUnitQuantity.Text = PinpProduct.SecUnitQuantity.ToString();
            txtFormulaCode.Text = PinpProduct.FormulaCode;
            txtFormulaName.Text = PinpProduct.FormulaName;
            txtFormulaCode.Tag = PinpProduct.GPinpFormulaId;
            txtSefareshNo.Text = PinpProduct.SefareshNo;
            txtRadyabiNo.Text = PinpProduct.RadyabiNo;
            // The checkbox is set before the contractor fields, because unchecking it clears their
            // text and Tag.
            ChkPeymankar.Checked = PinpProduct.HavePeymankar;
            txtPeymankarCode.Text = PinpProduct.CustNo;
            txtPeymankarCode.Tag = PinpProduct.GCustomerID;
            txtPeymankarName.Text = PinpProduct.CustName;
            // Saved times are read as "HH:MM". For example, "07:30" gives 7 and 30.
            txtFromHH.Value = decimal.Parse(PinpProduct.StartTime.Substring(0, 2));
            txtFromMM.Value = decimal.Parse(PinpProduct.StartTime.Substring(3, 2));
            txtToHH.Value = decimal.Parse(PinpProduct.EndTime.Substring(0, 2));
            txtToMM.Value = decimal.Parse(PinpProduct.EndTime.Substring(3, 2));
            txtOrderNo.Text = PinpProduct.OrderNo;
            txtOrderDate.Text = PinpProduct.OrderDate;
            txtOrderNo.Tag = PinpProduct.GProductionOrderId;
            txtOrderCustNo.Text = PinpProduct.OrderCustNo;
            txtOrderCustName.Text = PinpProduct.OrderCustName;
            // All serials for this operation, warehouse, year and kind 151 are read once. The
            // header list keeps those of the passed-in record's product.
            List<KalaSerialModel> lstKs = KalaSerialDAL.SelectAllByOperation(CurrentPinpProduct.GPinpProductID, CurrentPinpProduct.GInvID, CGolobalValue.year, 151);
            PinpProduct.LstKalaSerials = lstKs.Where(p => p.GKalaID == CurrentPinpProduct.GPinpKalaID).ToList();
            CurrentPinpProduct.LstKalaSerials = PinpProduct.LstKalaSerials;
            txtKalaSerial.Text = PinpProduct.KalaSerialCount.ToString();
            List<PinpProductIngModel> llstPpi = PinpProductIngDAL.SelectAllByPinpProductID(CurrentPinpProduct.GPinpProductID);
            // Replaces the detail rows set in the constructor with the record's own rows.
            PinpProductDetailBS.DataSource = PinpProductDetailDAL.SelectByGPinpProductID(CurrentPinpProduct.GPinpProductID);

            foreach (PinpProductDetailModel item in PinpProductDetailBS)
            {
                // Each detail row gets the serials that match its goods and warehouse, and the
                // ingredients whose GPinpProductDetailID matches its id.
                item.LstKalaSerials = lstKs.Where(p => p.GKalaID == item.GKalaID && p.GInvID == item.GInvID).ToList();
                item.LstPinpProductIng = llstPpi.Where(p => p.GPinpProductDetailID == item.GPinpProductDetailID).ToList();
            }
        }

        /// <summary>
        /// A new record gets the next code for the year and today's date in Shamsi form. The
        /// secondary unit, formula and order Tags are seeded with Guid.Empty so later Guid parses
        /// succeed when nothing is chosen.
        /// </summary>
        private void InsertInitForm()
        {
            txtPinpProductNo.Text = PinpProductDAL.SelectNewCode(CGolobalValue.year);
            txtDate.Text = AHelper.ToShamsi(DateTime.Now);
            txtSecUnitName.Tag = new Guid();
            txtFormulaCode.Tag = new Guid();
            txtOrderNo.Tag = new Guid();
        }

      
     
        /// <summary>
        /// Sends the model to the BLL according to FMode. Insert also stores the returned id on the
        /// model. View and any other mode change nothing. The same model instance is returned.
        /// </summary>
        private PinpProductModel Save(PinpProductModel PinpProduct)
        {
            PinpProductBLL PinpProductB = new PinpProductBLL();
            switch (FMode)
            {
                case FormMode.Insert:
                    PinpProduct.GPinpProductID = PinpProductB.Insert(PinpProduct);
                    break;
                case FormMode.Update:
                    PinpProductB.Update(PinpProduct);
                    break;
                case FormMode.Delete:
                    PinpProductB.Delete(PinpProduct);
                    break;
                case FormMode.View:
                    break;
            }
            return PinpProduct;
        }
        #endregion

        #region Validations
        /// <summary>
        /// Checks run in order, and the first failure shows an error and returns false. An empty
        /// reference number is not an error; it is filled with "-". The shift is required unless
        /// the software type is Sama. The final step is the stock check.
        /// </summary>
        private bool IsInputDataValid()
        {
            if (txtPinpProductNo.Text == string.Empty)
            {
                FMessageBox.Show("کد وارد شده معتبر نمیباشد", "اخطار",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (txtAtf.Text == string.Empty)
                txtAtf.Text = "-";
            if (txtInv.Text == string.Empty)
            {
                FMessageBox.Show("انبار وارد شده معتبر نمیباشد", "اخطار",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error
                    );
                return false;
            }
            else if (txtKalaNo.Text == string.Empty)
            {
                FMessageBox.Show("محصول وارد شده معتبر نمیباشد", "اخطار", MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                return false;
            }
            else if (txtAmount.Text == string.Empty)
            {
                FMessageBox.Show("مقدار وارد شده معتبر نمیباشد", "اخطار",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else if (CmbWorkShift.Text == string.Empty && m_SoftwareType!=SoftwareType.Sama)
            {
                FMessageBox.Show("شیفت انتخاب شده معتبر نمیباشد", "اخطار",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
             if (ChkPeymankar.Checked && txtPeymankarCode.Text == string.Empty)
            {
                FMessageBox.Show("پیمانکار را انتخاب نمائید.", "اخطار", MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                return false;
            }
             // The grid's total of PinpProductAmount must equal the header amount. For example, a
             // header of 500 with rows of 300 and 150 totals 450 and is rejected.
             if (decimal.Parse(GrdPinpProductDetail.GetTotalRow().Cells["PinpProductAmount"].Value.ToString()) != decimal.Parse(txtAmount.Value.ToString()))
             {
                 FMessageBox.Show("مقدار اعلام شده محصول نیمه ساخته (خام) مصرفی باید با مجموع مقادیر مصرف شده برای محصولات تکمیل شده برابر باشد.", "اخطار",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                 return false;
             }
             if (ChkPeymankar.Checked && txtPeymankarCode.Text == string.Empty)
             {
                 FMessageBox.Show("پیمانکار را انتخاب نمائید.", "اخطار", MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                 return false;
             }
            // Kind 1 is passed through to CheckVirtualMojoodi. This is the only call shown.
            return CheckMojodiKala(1);
        }
        #endregion
     

        /// <summary>
        /// Builds the stock entries this operation would post: one outgoing entry for the header
        /// product in the header warehouse, and one incoming entry per detail row in that row's
        /// warehouse. It then asks CheckVirtualMojoodi about them, together with the entries
        /// captured at load. Shortages block the save; negative-balance warnings are shown, and the
        /// save is still allowed.
        /// </summary>
        private bool CheckMojodiKala(int kind)
        {
            List<SanadKalaEntity> LstSanadKalaVirtual = new List<SanadKalaEntity>();
            SanadKalaEntity sanadk = new SanadKalaEntity();
            sanadk.FinancialYear = CGolobalValue.year;
            sanadk.GKalaID = new Guid(txtKalaNo.Tag.ToString());
            sanadk.GInvID = new Guid(this.txtInv.Tag.ToString());
            sanadk.GOperID = m_PinpProductId;
            sanadk.OperKind = 151;
            sanadk.OperDate = txtDate.Text;
            sanadk.RadyabiNo = txtRadyabiNo.Text;
            sanadk.SefareshNo = txtSefareshNo.Text;
            sanadk.Varede = 0;
            // The header product leaves stock by the full header amount. For example, a header of
            // 500 gives Sadere 500, and detail rows of 300 and 200 add entries with Varede 300 and
            // 200.
            sanadk.Sadere = decimal.Parse(txtAmount.Text);
            LstSanadKalaVirtual.Add(sanadk);
            foreach (PinpProductDetailModel item in PinpProductDetailBS)
            {
                sanadk = new SanadKalaEntity();
                sanadk.FinancialYear = CGolobalValue.year;
                sanadk.GKalaID = item.GKalaID;
                sanadk.GInvID = item.GInvID;
                sanadk.GOperID = m_PinpProductId;
                sanadk.OperKind = 151;
                sanadk.OperDate = txtDate.Text;
                sanadk.RadyabiNo = "";
                sanadk.SefareshNo = "";
                sanadk.Sadere = 0;
                sanadk.Varede = item.Amount;
                LstSanadKalaVirtual.Add(sanadk);
            }

            Inventory.Business.Kala ds = new Inventory.Business.Kala();
            List<ErrorEntity> LstErr2 = new List<ErrorEntity>();
            // The out parameter replaces the list created above.
            var dsCollection = ds.CheckVirtualMojoodi(LstDeleteSanadKala, LstSanadKalaVirtual, CGolobalValue.year, m_PinpProductId, 151, kind, out LstErr2);
            if (dsCollection.Count > 0)
            {
                FMessageBox.Show("موجودی کالاهای ذیل برای انجام این عملیات کافی نمیباشد", "کمبود موجودی کالا", MessageBoxIcon.Error, dsCollection, true);
                return false;
            }
            else
            {
                if (LstErr2.Count > 0)
                    FMessageBox.Show("موجودی کالاهای ذیل بعد از انجام این عملیات منفی میشود", "کمبود موجودی کالا", MessageBoxIcon.Warning, LstErr2, true);
                return true;
            }
        }

        /// <summary>
        /// Captures the record's stock entries as loaded, in the same shape CheckMojodiKala builds.
        /// In Insert mode no header entry is added, because nothing has been posted yet.
        /// </summary>
        private void FillSanadKala_Old()
        {

            LstDeleteSanadKala = new List<SanadKalaEntity>();
            SanadKalaEntity sanadk = new SanadKalaEntity();
            if (FMode != FormMode.Insert)
            {
                sanadk.FinancialYear = CGolobalValue.year;
                sanadk.GKalaID = new Guid(txtKalaNo.Tag.ToString());
                sanadk.GInvID = new Guid(this.txtInv.Tag.ToString());
                sanadk.GOperID = m_PinpProductId;
                sanadk.OperKind = 151;
                sanadk.OperDate = txtDate.Text;
                sanadk.RadyabiNo = txtRadyabiNo.Text;
                sanadk.SefareshNo = txtSefareshNo.Text;
                sanadk.Varede = 0;
                // txtAmount here still holds the amount that UpdateInitForm loaded.
                sanadk.Sadere = decimal.Parse(txtAmount.Text);
                LstDeleteSanadKala.Add(sanadk);
            }
            foreach (PinpProductDetailModel item in PinpProductDetailBS)
            {
                sanadk = new SanadKalaEntity();
                sanadk.FinancialYear = CGolobalValue.year;
                sanadk.GKalaID = item.GKalaID;
                sanadk.GInvID = item.GInvID;
                sanadk.GOperID = m_PinpProductId;
                sanadk.OperKind = 151;
                sanadk.OperDate = txtDate.Text;
                sanadk.RadyabiNo = "";
                sanadk.SefareshNo = "";
                sanadk.Sadere = 0;
                sanadk.Varede = item.Amount;
                LstDeleteSanadKala.Add(sanadk);
            }
        }

        /// <summary>
        /// Copies the current shift's "HH:MM" hours into the time boxes. For example, FromHour
        /// "22:00" gives 22 and 0. The combo is bound to this binding source, so picking a shift
        /// overwrites any times typed by hand.
        /// </summary>
        private void WorkShiftBS_PositionChanged(object sender, EventArgs e)
        {
            if (WorkShiftBS.Count == 0)
                return;
            WorkShiftModel srcd = WorkShiftBS.Current as WorkShiftModel;
            txtFromHH.Value = decimal.Parse(srcd.FromHour.Substring(0, 2));
            txtFromMM.Value = decimal.Parse(srcd.FromHour.Substring(3, 2));
            txtToHH.Value = decimal.Parse(srcd.ToHour.Substring(0, 2));
            txtToMM.Value = decimal.Parse(srcd.ToHour.Substring(3, 2));
          
        }

        /// <summary>
        /// The warehouse can be changed only in Insert and Update. Its name goes into the text and
        /// its Guid into the Tag.
        /// </summary>
        private void btnInv_Click(object sender, EventArgs e)
        {
            if (FMode != FormMode.Insert && FMode != FormMode.Update)
                return;
            FormInvLookup Dlg = new FormInvLookup();
            if (Dlg.ShowDialog() != DialogResult.OK)
                return;
            txtInv.Text = Dlg.CurrentInv.InvName;
            txtInv.Tag = Dlg.CurrentInv.GInvID;
        }

        private void txtInv_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnInv_Click(null, null);
        }

        private void txtDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key filtering for the date box is handed to CFormTools.ChekDate, which receives the
            // sender and arguments by reference.
            Commponet.MRM.CFormTools.ChekDate(ref sender, ref e);
        }

        /// <summary>
        /// Fills the production order fields. btnOk_Click saves the order's Guid from
        /// txtOrderNo.Tag and only the text of the customer fields.
        /// </summary>
        private void btnOrder_Click(object sender, EventArgs e)
        {
            FormProductionOrderLOV dlg = new FormProductionOrderLOV(false);
            if(dlg.ShowDialog() == DialogResult.OK)
            {
                txtOrderNo.Text = dlg.ProductionOrder.OrderNo;
				txtOrderDate.Text = dlg.ProductionOrder.OrderDate;
				txtOrderNo.Tag = dlg.ProductionOrder.GProductionOrderId;
				txtOrderCustNo.Text = dlg.ProductionOrder.CustNo;
                txtOrderCustName.Text = dlg.ProductionOrder.CustName;
                txtOrderCustNo.Tag = dlg.ProductionOrder.GCustomerID;
            }
        }

        /// <summary>
        /// The KalaNo column of the detail grid is edited in txtKalaIng, a box shared with the
        /// ingredient grid. If editing starts by typing, the box starts with that character and the
        /// caret at the end; otherwise it shows the current value fully selected. Other columns
        /// keep the grid's own editor.
        /// </summary>
        private void GrdPinpProductDetail_InitCustomEdit(object sender, Janus.Windows.GridEX.InitCustomEditEventArgs e)
        {

            if (e.Column.DataMember == "KalaNo")
            {
                if (e.EditChar != 0 && !txtKalaIng.ReadOnly)
                {
                    txtKalaIng.Text = e.EditChar.ToString();
                    txtKalaIng.SelectionStart = txtKalaIng.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtKalaIng.Text = string.Empty;
                    else
                        txtKalaIng.Text = e.Value.ToString();
                    txtKalaIng.SelectionLength = txtKalaIng.Text.Length;
                }
                e.EditControl = txtKalaIng;
            }
           
            
        }

        /// <summary>
        /// When the typed code differs from the cell value, it looks the code up in the row's
        /// warehouse and fills the goods Guid, name and unit. A null value with an empty box means
        /// nothing was typed, so it returns.
        /// </summary>
        private void GrdPinpProductDetail_EndCustomEdit(object sender, Janus.Windows.GridEX.EndCustomEditEventArgs e)
        {
           
            if (e.Value == null)
            {
                if (txtKalaIng.Text != string.Empty)
                    e.Value = string.Empty;
                else
                    return;
            }
          
            if (txtKalaIng.Text.CompareTo(e.Value.ToString()) != 0)
            {
                // If the row has no warehouse, the edit ends with a warning. e.DataChanged stays
                // unset, so the cell keeps its old value.
                if (GrdPinpProductDetail.GetValue("GInvId") == null || new Guid(GrdPinpProductDetail.GetValue("GInvId").ToString()) == new Guid())
                {
                    FMessageBox.Show("انبار را انتخاب نمایید", "اخطار",
                                                                       MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                Guid GInvID = new Guid(GrdPinpProductDetail.GetValue("GInvId").ToString());
                // Setting DataChanged makes the grid take e.Value, the text typed in the box.
                e.DataChanged = true;
                e.Value = txtKalaIng.Text;
                KalaBLL kb = new KalaBLL();

                // The lookup is keyed by code, warehouse, year and GuCode, so the same code in
                // another warehouse is not matched.
                KalaModel kmodel = kb.SelectByKalaNoAndInv(txtKalaIng.Text, GInvID, CGolobalValue.year, AHelper.GuCode);
                if (kmodel != new KalaModel())
                {
                    e.Row.Cells["GKalaId"].Value = kmodel.GKalaID;
                    e.Row.Cells["KalaName"].Value = kmodel.KalaName;
                    e.Row.Cells["Vahed1"].Value = kmodel.vahed1;
                }
                else
                {
                    // An unknown code clears the code and puts a notice in the name column. The
                    // Guid column gets the empty Guid, which IsPinpProductDetail_DataValid refuses.
                    e.Row.Cells["GKalaId"].Value = Guid.Empty;
                    e.Row.Cells["KalaName"].Value = "این کالا موجود نمیباشد";
                    txtKalaIng.Text = string.Empty;
                    e.Row.Cells["KalaNo"].Value = string.Empty;

                }
            }
        }

        /// <summary>
        /// Dispatches on the grid's current column rather than on e, so
        /// GrdPinpProductDetail_KeyDown can call it with null arguments for F3. Each branch writes
        /// the grid cells and, on real record rows, the bound model too.
        /// </summary>
        private void GrdPinpProductDetail_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            if (GrdPinpProductDetail.CurrentColumn.DataMember == "KalaNo")
            {
                if (GrdPinpProductDetail.GetValue("GInvId") == null || new Guid(GrdPinpProductDetail.GetValue("GInvId").ToString()) == new Guid())
                {

                    FMessageBox.Show("انبار را انتخاب نمایید", "اخطار",
                                                                       MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                Guid GKalaID = new Guid();
                Guid GInvID = new Guid(GrdPinpProductDetail.GetValue("GInvId").ToString());
                bool pind = false; string search = ""; int starttab = 0;
                Guid gCust = new Guid(); Guid gSaleBack = new Guid();
                FormKalaList frmKala = new FormKalaList(GKalaID, GInvID, pind, search, starttab, gCust, gSaleBack, "", false);

                if (frmKala.ShowDialog() == DialogResult.OK)
                {
                    txtKalaIng.Text = frmKala.KalaSelect.KalaNo;
                    GrdPinpProductDetail.SetValue("GKalaId", frmKala.KalaSelect.GKalaID);
                    GrdPinpProductDetail.SetValue("KalaName", frmKala.KalaSelect.KalaName);
                    GrdPinpProductDetail.SetValue("Vahed1", frmKala.KalaSelect.vahed1);
                    
                    if (GrdPinpProductDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        (PinpProductDetailBS.Current as PinpProductDetailModel).GKalaID = frmKala.KalaSelect.GKalaID;
                        (PinpProductDetailBS.Current as PinpProductDetailModel).KalaName = frmKala.KalaSelect.KalaName;
                        (PinpProductDetailBS.Current as PinpProductDetailModel).Vahed1 = frmKala.KalaSelect.vahed1;
                        (PinpProductDetailBS.Current as PinpProductDetailModel).KalaNo = frmKala.KalaSelect.KalaNo;
                        GrdPinpProductDetail.Refetch();
                    }
                }
            }
            else if (GrdPinpProductDetail.CurrentColumn.DataMember == "InvName")
            {
                // When the contractor checkbox is on, a contractor must be chosen before the
                // warehouse lookup, because the lookup is given the contractor's Guid from the
                // Tag.
                if (ChkPeymankar.Checked && txtPeymankarCode.Text == string.Empty)
                {
                    FMessageBox.Show("پیمانکار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                Guid gcust = new Guid(txtPeymankarCode.Tag.ToString());
                FormInvLookup ffi = new FormInvLookup(gcust);
                if (ffi.ShowDialog() == DialogResult.OK)
                {
                    GrdPinpProductDetail.CurrentRow.Cells["InvName"].Value = ffi.CurrentInv.InvName;

                    GrdPinpProductDetail.SetValue("GInvId", ffi.CurrentInv.GInvID);

                    if (GrdPinpProductDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        (PinpProductDetailBS.Current as PinpProductDetailModel).GInvID = ffi.CurrentInv.GInvID;
                        (PinpProductDetailBS.Current as PinpProductDetailModel).InvName = ffi.CurrentInv.InvName;
                        GrdPinpProductDetail.Refetch();
                    }
                    // After a warehouse change, the goods picker opens at once for that warehouse.
                    AutoOpenKalaListDetail(ffi.CurrentInv.GInvID);
                }
            }
            else if (GrdPinpProductDetail.CurrentColumn.DataMember == "SecUnitName")
            {
                // A secondary unit can be chosen only once the row has goods.
                if (GrdPinpProductDetail.GetValue("GKalaID") == null || GrdPinpProductDetail.GetValue("GKalaID").ToString() == new Guid().ToString())
                    return;

                FormkalaUnit dlg = new FormkalaUnit(new Guid(GrdPinpProductDetail.GetValue("GKalaID").ToString()));
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    GrdPinpProductDetail.SetValue("SecUnitName", dlg.SecondaryUnit.SecUnitName);
                    GrdPinpProductDetail.SetValue("GKalaSecUnitID", dlg.SecondaryUnit.GSecUnitID);
                    if (GrdPinpProductDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        (PinpProductDetailBS.Current as PinpProductDetailModel).SecUnitName = dlg.SecondaryUnit.SecUnitName;
                        (PinpProductDetailBS.Current as PinpProductDetailModel).GKalaSecUnitID = dlg.SecondaryUnit.GSecUnitID;
                        GrdPinpProductDetail.Refetch();
                    }
                }
            }
            else if (GrdPinpProductDetail.CurrentColumn.DataMember == "KalaSerialCount")
            {
                if (GrdPinpProductDetail.GetValue("GKalaID") == null || GrdPinpProductDetail.GetValue("GKalaID").ToString() == "00000000-0000-0000-0000-000000000000")
                    return;
                if (GrdPinpProductDetail.GetValue("GInvID") == null || GrdPinpProductDetail.GetValue("GInvID").ToString() == "00000000-0000-0000-0000-000000000000")
                    return;
                Guid GInvid = new Guid(GrdPinpProductDetail.GetValue("GInvID").ToString());
                KalaModel Kala = new KalaModel();
                Kala.GKalaID = new Guid(GrdPinpProductDetail.GetValue("GKalaID").ToString());
                Kala.KalaNo = GrdPinpProductDetail.GetValue("KalaNo").ToString();
                Kala.KalaName = GrdPinpProductDetail.GetValue("KalaName").ToString();
                Kala.vahed1 = GrdPinpProductDetail.GetValue("Vahed1").ToString();
                Guid GSecUnitId = new Guid();
                string SecUnitName = "";
                string SefareshNo = txtSefareshNo.Text;
                string RadyabiNo = txtRadyabiNo.Text;

                // For the new-record row an unbound detail model is kept, or a new one is made,
                // because the row has no bound model yet.
                if (GrdPinpProductDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.NewRecord)
                {
                    if (PinpProductDetail == null || PinpProductDetailBS.Contains(PinpProductDetail))
                        PinpProductDetail = new PinpProductDetailModel();
                }
                else
                    PinpProductDetail = PinpProductDetailBS.Current as PinpProductDetailModel;

                // Collects the serials of every other detail row and passes them to the dialog as
                // its reference list. The empty branch skips the row being edited, compared by
                // reference.
                List<KalaSerialModel> LstRefrenceSerial = new List<KalaSerialModel>();
                foreach (PinpProductDetailModel item in PinpProductDetailBS)
                {
                    if (PinpProductDetail == item)
                    {
                    }
                    else
                        LstRefrenceSerial.AddRange(item.LstKalaSerials);
                }

                InventoryWin.FormMode fm = InventoryWin.FormMode.Insert;
                if (FMode == DORSANEX.IndustrialAcc.FormMode.View)
                    fm = InventoryWin.FormMode.View;
                InvModel Inv = InvDAL.Select(GInvid);
                // Detail serials use operation kind 134 and CSBType.Sanad, whereas the header
                // serials use 151 and Facto.
                FormSerial FormSerial = new FormSerial(Kala, Inv, GSecUnitId, SecUnitName, SefareshNo, RadyabiNo, PinpProductDetail.LstKalaSerials, LstRefrenceSerial, fm, 134, txtDate.Text,
                    new Guid(), InventoryWin.CSBType.Sanad);
                if (FormSerial.ShowDialog() == DialogResult.OK)
                {
                    PinpProductDetail.LstKalaSerials = new List<KalaSerialModel>();
                    decimal Amount = 0; decimal secunit = 0;
                    foreach (KalaSerialModel item in FormSerial.LstSerial)
                    {
                        KalaSerialModel ks = new KalaSerialModel();
                        ks.Description = item.Description;
                        ks.FinancialYear = CGolobalValue.year;
                        ks.GInvID = GInvid;
                        ks.GKalaID = item.GKalaID;
                        ks.GOperID = item.GOperID;
                        ks.GSecUnitID = item.GSecUnitID;
                        ks.SecUnitQuantity = item.SecUnitQuantity;
                        ks.GKalaSerialID = item.GKalaSerialID;
                        ks.SerialDate = txtDate.Text;
                        ks.Sadere = item.Sadere;
                        ks.Varede = item.Varede;
                        ks.SerialNo = item.SerialNo;
                        ks.vahed1 = item.vahed1;
                        ks.CreatedByName = item.CreatedByName;
                        ks.CreatedDate = item.CreatedDate;
                        ks.ExpDate = item.ExpDate;
                        ks.GCreatedBy = item.GCreatedBy;
                        ks.WarrantyDate = item.WarrantyDate;
                        // A detail row's amount is the sum of Sadere over its serials. For
                        // example, serials of 4 and 6 give KalaSerialCount 2 and Amount 10 on a
                        // real record row.
                        Amount += item.Sadere;
                        secunit += item.SecUnitQuantity;
                        PinpProductDetail.LstKalaSerials.Add(ks);
                    }
                    GrdPinpProductDetail.SetValue("KalaSerialCount", PinpProductDetail.LstKalaSerials.Count);
                    GrdPinpProductDetail.SetValue("Quantity", Amount);
                    if (GrdPinpProductDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        (PinpProductDetailBS.Current as PinpProductDetailModel).LstKalaSerials = PinpProductDetail.LstKalaSerials;
                        (PinpProductDetailBS.Current as PinpProductDetailModel).KalaSerialCount = PinpProductDetail.LstKalaSerials.Count;
                        (PinpProductDetailBS.Current as PinpProductDetailModel).Amount = Amount;
                    }
                }
            }
   
        }

        /// <summary>
        /// An invalid new row is rejected, so it never reaches PinpProductDetailBS.
        /// </summary>
        private void GrdPinpProductDetail_AddingRecord(object sender, CancelEventArgs e)
        {
            if (!IsPinpProductDetail_DataValid())
                e.Cancel = true;
        }

        private void GrdPinpProductDetail_UpdatingRecord(object sender, CancelEventArgs e)
        {
            if (!IsPinpProductDetail_DataValid())
                e.Cancel = true;
        }

        /// <summary>
        /// A row needs goods, a warehouse and a non-zero amount. The amount is compared by value,
        /// so "0.00" also counts as zero.
        /// </summary>
        private bool IsPinpProductDetail_DataValid()
        {
            Guid GKalaId = new Guid(GrdPinpProductDetail.GetValue("GKalaId").ToString());
            if (GKalaId== new Guid())
                return false;

            if (GrdPinpProductDetail.GetValue("GInvId") != null)
            {
                Guid GInvId = new Guid(GrdPinpProductDetail.GetValue("GInvId").ToString());
                if (GInvId == new Guid())
                    return false;
            }
            else
                return false;
            if (GrdPinpProductDetail.GetValue("Amount").ToString() == string.Empty || Convert.ToDecimal(GrdPinpProductDetail.GetValue("Amount")) == 0)
                return false;
            return true;
        }

        /// <summary>
        /// The user must confirm with Yes, or the delete is cancelled.
        /// </summary>
        private void GrdPinpProductDetail_DeletingRecords(object sender, CancelEventArgs e)
        {
            if (FMessageBox.Show("آیا از حذف این رکورد مطمئن هستید", "حذف", MessageBoxButtons.YesNo,
                                                                         MessageBoxIcon.Question) != DialogResult.Yes)
                e.Cancel = true;
        }

        private void GrdPinpProductDetail_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 behaves like clicking the current column's button.
            if (e.KeyCode == Keys.F3)
            {
                GrdPinpProductDetail_ColumnButtonClick(null, null);
            }
        }

        private void GrdPinpProductDetail_RecordsDeleted(object sender, EventArgs e)
        {
            GrdPinpProductDetail.Refetch();
        }

        /// <summary>
        /// Gives the row just committed the serial list that PositionChanged kept in
        /// PpdListKalaSerials. If another row already holds that same list object, the new row gets
        /// an empty list, so no two rows share one list.
        /// </summary>
        private void GrdPinpProductDetail_RecordAdded(object sender, EventArgs e)
        {
            m_PinpProductDetail = PinpProductDetailBS.Current as PinpProductDetailModel;
            bool shared = PinpProductDetailBS.Cast<PinpProductDetailModel>().Any(p => p != m_PinpProductDetail && p.LstKalaSerials == this.PpdListKalaSerials);
            m_PinpProductDetail.LstKalaSerials = shared ? new List<KalaSerialModel>() : this.PpdListKalaSerials;
        }

        /// <summary>
        /// Same shared-box editing as the detail grid. It does nothing while there are no detail
        /// rows, because ingredients belong to the current detail.
        /// </summary>
        private void GrdPinpProductIng_InitCustomEdit(object sender, Janus.Windows.GridEX.InitCustomEditEventArgs e)
        {
            if (PinpProductDetailBS.Count == 0)
                return;

            if (e.Column.DataMember == "KalaNo")
            {
                if (e.EditChar != 0 && !txtKalaIng.ReadOnly)
                {
                    txtKalaIng.Text = e.EditChar.ToString();
                    txtKalaIng.SelectionStart = txtKalaIng.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtKalaIng.Text = string.Empty;
                    else
                        txtKalaIng.Text = e.Value.ToString();
                    txtKalaIng.SelectionLength = txtKalaIng.Text.Length;
                }
                e.EditControl = txtKalaIng;
            }
            
        }

        /// <summary>
        /// Only the KalaNo column is handled. An unknown code gets the same treatment as in the
        /// detail grid: the Guid is cleared, a notice goes in the name, and the code is blanked.
        /// </summary>
        private void GrdPinpProductIng_EndCustomEdit(object sender, Janus.Windows.GridEX.EndCustomEditEventArgs e)
        {
            if (PinpProductDetailBS.Count == 0)
                return;

            if (e.Value == null)
            {
                if (txtKalaIng.Text != string.Empty)
                    e.Value = string.Empty;
                else
                    return;
            }

            if (e.Column.DataMember == "KalaNo")
            {
                if (txtKalaIng.Text.CompareTo(e.Value.ToString()) != 0)
                {

                    if (GrdPinpProductIng.GetValue("GInvId") == null || new Guid(GrdPinpProductIng.GetValue("GInvId").ToString()) == new Guid())
                    {
                        FMessageBox.Show("انبار را انتخاب نمایید", "اخطار",
                                                                           MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    Guid GInvID = new Guid(GrdPinpProductIng.GetValue("GInvId").ToString());
                    e.DataChanged = true;
                    e.Value = txtKalaIng.Text;
                    KalaBLL kb = new KalaBLL();

                    KalaModel kmodel = kb.SelectByKalaNoAndInv(txtKalaIng.Text, GInvID, CGolobalValue.year, AHelper.GuCode);
                    if (kmodel != new KalaModel())
                    {
                        e.Row.Cells["GKalaId"].Value = kmodel.GKalaID;
                        e.Row.Cells["KalaName"].Value = kmodel.KalaName;
                        e.Row.Cells["Vahed1"].Value = kmodel.vahed1;
                    }
                    else
                    {
                        e.Row.Cells["GKalaId"].Value = Guid.Empty;
                        e.Row.Cells["KalaName"].Value = "این کالا موجود نمیباشد";
                        txtKalaIng.Text = string.Empty;
                        e.Row.Cells["KalaNo"].Value = string.Empty;

                    }
                }
            }
        }

        /// <summary>
        /// Works like the detail grid's button handler, with three differences. The warehouse
        /// lookup takes no contractor, GInvId is stored as a string, and the unit Guid goes into
        /// GSecUnitId.
        /// </summary>
        private void GrdPinpProductIng_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            if (PinpProductDetailBS.Count == 0)
                return;

            if (GrdPinpProductIng.CurrentColumn.DataMember == "InvName")
            {
                FormInvLookup ffi = new FormInvLookup();
                if (ffi.ShowDialog() == DialogResult.OK)
                {

                    GrdPinpProductIng.CurrentRow.Cells["InvName"].Value = ffi.CurrentInv.InvName;
                    GrdPinpProductIng.SetValue("GInvId", ffi.CurrentInv.GInvID.ToString());

                    if (GrdPinpProductIng.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        (PinpProductIngBS.Current as PinpProductIngModel).GInvID = ffi.CurrentInv.GInvID;
                        (PinpProductIngBS.Current as PinpProductIngModel).InvName = ffi.CurrentInv.InvName;
                        GrdPinpProductIng.Refetch();
                    }
                    AutoOpenKalaListIng(ffi.CurrentInv.GInvID);
                }
            }
            else if (GrdPinpProductIng.CurrentColumn.DataMember == "KalaNo")
            {
                // A warehouse value that is null, empty or "0" counts as missing.
                if (GrdPinpProductIng.GetValue("GInvId") == null || GrdPinpProductIng.GetValue("GInvId").ToString() == string.Empty || GrdPinpProductIng.GetValue("GInvId").ToString() == "0")
                {
                    FMessageBox.Show("انبار را انتخاب نمایید", "اخطار",
                                                                       MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                Guid GKalaID = new Guid();
                Guid GInvID = new Guid(GrdPinpProductIng.GetValue("GInvId").ToString());
                FormKalaList frmKala = new FormKalaList(GKalaID, GInvID, false, "", 0, new Guid(), new Guid(), "", false);
                if (frmKala.ShowDialog() == DialogResult.OK)
                {
                    txtKalaIng.Text = frmKala.KalaSelect.KalaNo;
                    GrdPinpProductIng.SetValue("KalaNo", frmKala.KalaSelect.KalaNo);
                    GrdPinpProductIng.SetValue("GKalaId", frmKala.KalaSelect.GKalaID);
                    GrdPinpProductIng.SetValue("KalaName", frmKala.KalaSelect.KalaName);
                    GrdPinpProductIng.SetValue("Vahed1", frmKala.KalaSelect.vahed1);
                    if (GrdPinpProductIng.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        (PinpProductIngBS.Current as PinpProductIngModel).GKalaID = frmKala.KalaSelect.GKalaID;
                        (PinpProductIngBS.Current as PinpProductIngModel).KalaName = frmKala.KalaSelect.KalaName;
                        (PinpProductIngBS.Current as PinpProductIngModel).Vahed1 = frmKala.KalaSelect.vahed1;
                        (PinpProductIngBS.Current as PinpProductIngModel).KalaNo = frmKala.KalaSelect.KalaNo;
                        GrdPinpProductIng.Refetch();
                    }
                }
            }
            else if (GrdPinpProductIng.CurrentColumn.DataMember == "SecUnitName")
            {
                if (GrdPinpProductIng.GetValue("GKalaID") == null || GrdPinpProductIng.GetValue("GKalaID").ToString() == new Guid().ToString())
                    return;

                FormkalaUnit dlg = new FormkalaUnit(new Guid(GrdPinpProductIng.GetValue("GKalaID").ToString()));
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    GrdPinpProductIng.SetValue("SecUnitName", dlg.SecondaryUnit.SecUnitName);
                    GrdPinpProductIng.SetValue("GSecUnitId", dlg.SecondaryUnit.GSecUnitID);
                    if (GrdPinpProductIng.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        (PinpProductIngBS.Current as PinpProductIngModel).SecUnitName = dlg.SecondaryUnit.SecUnitName;
                        (PinpProductIngBS.Current as PinpProductIngModel).GSecUnitId = dlg.SecondaryUnit.GSecUnitID;
                        GrdPinpProductIng.Refetch();
                    }
                }
            }
        }

        /// <summary>
        /// Same as AutoOpenKalaListDetail, for the current ingredient row, and guarded against an
        /// empty detail list.
        /// </summary>
        private  void AutoOpenKalaListIng(Guid GInvID)
        {
            if (PinpProductDetailBS.Count == 0)
                return;

            txtKalaIng.Text = "";
            GrdPinpProductIng.SetValue("KalaNo", "");
            GrdPinpProductIng.SetValue("GKalaId", new Guid());
            GrdPinpProductIng.SetValue("KalaName", "");
            GrdPinpProductIng.SetValue("Vahed1", "");

            if (GrdPinpProductIng.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
            {
                (PinpProductIngBS.Current as PinpProductIngModel).GKalaID = new Guid();
                (PinpProductIngBS.Current as PinpProductIngModel).KalaName = "";
                (PinpProductIngBS.Current as PinpProductIngModel).Vahed1 = "";
                (PinpProductIngBS.Current as PinpProductIngModel).KalaNo = "";
            }

            FormKalaList kalaclist = new FormKalaList(new Guid(), GInvID, false, "", 0, new Guid(), new Guid(), "", false);

            if (kalaclist.ShowDialog() == DialogResult.OK)
            {

                txtKalaIng.Text = kalaclist.KalaSelect.KalaNo;
                GrdPinpProductIng.SetValue("KalaNo", kalaclist.KalaSelect.KalaNo);
                GrdPinpProductIng.SetValue("GKalaId", kalaclist.KalaSelect.GKalaID);
                GrdPinpProductIng.SetValue("KalaName", kalaclist.KalaSelect.KalaName);
                GrdPinpProductIng.SetValue("Vahed1", kalaclist.KalaSelect.vahed1);

                if (GrdPinpProductIng.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                {
                    (PinpProductIngBS.Current as PinpProductIngModel).GKalaID = kalaclist.KalaSelect.GKalaID;
                    (PinpProductIngBS.Current as PinpProductIngModel).KalaName = kalaclist.KalaSelect.KalaName;
                    (PinpProductIngBS.Current as PinpProductIngModel).Vahed1 = kalaclist.KalaSelect.vahed1;
                    (PinpProductIngBS.Current as PinpProductIngModel).KalaNo = kalaclist.KalaSelect.KalaNo;
                    GrdPinpProductIng.Refetch();
                }
            }
        }

        private void GrdPinpProductIng_AddingRecord(object sender, CancelEventArgs e)
        {
            if (!GrdPinpProductIng_DataValid())
                e.Cancel = true;
        }

        /// <summary>
        /// Rebuilds the current detail's ingredient list from the grid's binding, so adds and
        /// deletes in the lower grid reach the model that btnOk_Click saves. It runs after every
        /// add, update and delete.
        /// </summary>
        private void RefreshIngData()
        {
            (PinpProductDetailBS.Current as PinpProductDetailModel).LstPinpProductIng.Clear();
            foreach (PinpProductIngModel item in PinpProductIngBS)
            {
                (PinpProductDetailBS.Current as PinpProductDetailModel).LstPinpProductIng.Add(item);
            }
        }

        /// <summary>
        /// An ingredient row needs a detail row to belong to, goods, a warehouse and an amount.
        /// IngAmount is compared as text with "0", so a value whose text is "0.00" is accepted.
        /// </summary>
        private bool GrdPinpProductIng_DataValid()
        {
            if (PinpProductDetailBS.Count == 0)
                return false;

            Guid GKalaId = new Guid(GrdPinpProductIng.GetValue("GKalaId").ToString());
            if (GKalaId == new Guid())
                return false;

            if (GrdPinpProductIng.GetValue("GInvId") != null)
            {
                Guid GInvId = new Guid(GrdPinpProductIng.GetValue("GInvId").ToString());
                if (GInvId == new Guid())
                    return false;
            }
            else
                return false;
            if (GrdPinpProductIng.GetValue("IngAmount").ToString() == string.Empty || GrdPinpProductIng.GetValue("IngAmount").ToString() == "0")
                return false;
            return true;
        }

        private void GrdPinpProductIng_DeletingRecord(object sender, Janus.Windows.GridEX.RowActionCancelEventArgs e)
        {
            if (FMessageBox.Show("آیا از حذف این رکورد مطمئن هستید", "حذف", MessageBoxButtons.YesNo,
                                                                         MessageBoxIcon.Question) != DialogResult.Yes)
                e.Cancel = true;
        }

        private void GrdPinpProductIng_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                GrdPinpProductIng_ColumnButtonClick(null, null);
            }
        }

        /// <summary>
        /// Refetch runs first, then the detail's list is rebuilt without the deleted rows.
        /// </summary>
        private void GrdPinpProductIng_RecordsDeleted(object sender, EventArgs e)
        {
            GrdPinpProductIng.Refetch();
            RefreshIngData();
        }

        private void GrdPinpProductIng_RecordAdded(object sender, EventArgs e)
        {
            RefreshIngData();
        }

        private void GrdPinpProductIng_RecordUpdated(object sender, EventArgs e)
        {
            RefreshIngData();
        }

        private void GrdPinpProductIng_UpdatingRecord(object sender, CancelEventArgs e)
        {
            if (!GrdPinpProductIng_DataValid())
                e.Cancel = true;
        }
        #endregion
    }
}
