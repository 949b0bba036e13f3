/*
 * Event handlers and helpers for a production entry form. Lookup dialogs fill code and name text
 * boxes and put the chosen record's identifier in the code box's Tag. The matching clear buttons
 * reset that Tag to an empty Guid. Kardex rows are gathered in ProductionKardexBS, and
 * CalculateKardex compares their totals with the planned amounts to suggest the next entry.
 * btnRefreshFrmul_Click rebuilds the ingredient, loss-product, work-station and center-base lists
 * from a formula scaled to the entered amount, can then replace the center-base rows from a
 * KartSefaresh record, and finishes with CalcStandardByScale. LoadAllTemplate turns saved grid
 * layouts into drop-down menu items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using ArgessAccWin;
using UserAccess;
using ArgessAccData;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccBLL;
using BuyAndSale;
using Inventory.Business;
using InventoryWin;
using Inventory.Data;
using Commponet.MRM;
using UserAccessModel;

namespace DORSANEX.IndustrialAcc
{
    public partial class FormProduction : frmBase
    {
        /// <summary>
        /// Resolves the typed sub-detail code against the account held in txtAccCode.Tag. When
        /// txtAccCode has text, its Tag must hold a Guid string, or new Guid throws
        /// FormatException. When no account is chosen the method returns and leaves the box as
        /// typed.
        /// </summary>
        private void txtTafzil6Code_Leave(object sender, EventArgs e)
        {
            if (txtAccCode.Text == "")
                return;
             
            Guid _accId = new Guid(txtAccCode.Tag.ToString());

            // The search uses the typed code, the account id and CGolobalValue.GUCode together, so
            // the same code can resolve to different records under different accounts.
            ArgessAccModel.SubDetailGroupModel _subDetail = ArgessAccData.SubDetailGroupDAL.SelectByCodeRecord(txtTafzil6Code.Text, _accId, CGolobalValue.GUCode);
            if (_subDetail == null)
            {
                // An unknown code is not kept. The Tag becomes the empty Guid, which other
                // handlers here also use to mean nothing is selected, and the name box shows
                // "(NULL)" so the miss is visible.
                txtTafzil6Code.Tag = new Guid();
                txtTafzil6Code.Text = "";
                txtTafzil6Name.Text = "(NULL)";
            
            }
            else
            {
                txtTafzil6Code.Tag = _subDetail.GSubDetailID;
                txtTafzil6Code.Text = _subDetail.SubDetailCode;
                txtTafzil6Name.Text = _subDetail.SubDetailName;
            }
        }

        /// <summary>
        /// Opens the sub-detail lookup at level 4 for the current account and fills txtTafzilCode
        /// and txtTafzilName. btnTafzil5_Click and btnTafzil6_Click repeat this with levels 5 and 6
        /// and their own boxes. All three show a warning and stop when no account code is set.
        /// </summary>
        private void btnTafzil_Click(object sender, EventArgs e)
        {
            if (txtAccCode.Text == "")
            {
                FMessageBox.Show("کد حساب را تعیین نمائید.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Guid _accId = new Guid(txtAccCode.Tag.ToString());
            FormLookUpDetailGroup _FormLookUpDetailGroup = new FormLookUpDetailGroup(_accId, 4);
            if (_FormLookUpDetailGroup.ShowDialog() == DialogResult.OK)
            {
                txtTafzilCode.Text = _FormLookUpDetailGroup.drvDtlGroup["SubDetailCode"].ToString();
                txtTafzilName.Text = _FormLookUpDetailGroup.drvDtlGroup["SubDetailName"].ToString();
                // The Tag gets a Guid parsed from the selected row's GSubDetailID column, so it
                // holds a Guid even though the lookup row holds it as text.
                txtTafzilCode.Tag = new Guid(_FormLookUpDetailGroup.drvDtlGroup["GSubDetailID"].ToString());
            }
        }

        private void btnTafzil5_Click(object sender, EventArgs e)
        {
            if (txtAccCode.Text == "")
            {
                FMessageBox.Show("کد حساب را تعیین نمائید.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Guid _accId = new Guid(txtAccCode.Tag.ToString());
            // Level 5 selects the sub-detail level the dialog lists; the result goes to the
            // txtTafzil5 boxes.
            FormLookUpDetailGroup _FormLookUpDetailGroup = new FormLookUpDetailGroup(_accId, 5);
            if (_FormLookUpDetailGroup.ShowDialog() == DialogResult.OK)
            {
                txtTafzil5Code.Text = _FormLookUpDetailGroup.drvDtlGroup["SubDetailCode"].ToString();
                txtTafzil5Name.Text = _FormLookUpDetailGroup.drvDtlGroup["SubDetailName"].ToString();
                txtTafzil5Code.Tag = new Guid(_FormLookUpDetailGroup.drvDtlGroup["GSubDetailID"].ToString());
            }

        }

        private void btnTafzil6_Click(object sender, EventArgs e)
        {
            if (txtAccCode.Text == "")
            {
                FMessageBox.Show("کد حساب را تعیین نمائید.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Guid _accId = new Guid(txtAccCode.Tag.ToString());
            // Level 6 selects the sub-detail level the dialog lists; the result goes to the
            // txtTafzil6 boxes, the same boxes that txtTafzil6Code_Leave fills from typed input.
            FormLookUpDetailGroup _FormLookUpDetailGroup = new FormLookUpDetailGroup(_accId, 6);
            if (_FormLookUpDetailGroup.ShowDialog() == DialogResult.OK)
            {
                txtTafzil6Code.Text = _FormLookUpDetailGroup.drvDtlGroup["SubDetailCode"].ToString();
                txtTafzil6Name.Text = _FormLookUpDetailGroup.drvDtlGroup["SubDetailName"].ToString();
                txtTafzil6Code.Tag = new Guid(_FormLookUpDetailGroup.drvDtlGroup["GSubDetailID"].ToString());
            }
        }

        /// <summary>
        /// Copies the header SefareshNo onto every ingredient and loss-product row, overwriting any
        /// per-row value. The models are changed directly, not through the grids, so both grids are
        /// refetched to show the new values.
        /// </summary>
        private void lblSefaresh_Click(object sender, EventArgs e)
        {
            foreach (ProductionIngredientsModel _ProductionIngredientsModel in ProductionIngredientsBS)
            {
                _ProductionIngredientsModel.SefareshNo = txtSefareshNo.Text;
            }

            foreach (ProductionLossProductModel _ProductionLossProductModel in ProductionLossProductBS)
            {
                _ProductionLossProductModel.SefareshNo = txtSefareshNo.Text;
            } 

            GrdProductionIngredients.Refetch();
            grdProductionLossProduct.Refetch();
        }

        /// <summary>
        /// Same as lblSefaresh_Click, but copies the header RadyabiNo onto every ingredient and
        /// loss-product row, then refetches both grids.
        /// </summary>
        private void lblRadyabi_Click(object sender, EventArgs e)
        {
            foreach (ProductionIngredientsModel _ProductionIngredientsModel in ProductionIngredientsBS)
            {
                _ProductionIngredientsModel.RadyabiNo = txtRadyabiNo.Text;
            }

            foreach (ProductionLossProductModel _ProductionLossProductModel in ProductionLossProductBS)
            {
                _ProductionLossProductModel.RadyabiNo = txtRadyabiNo.Text;
            }

            GrdProductionIngredients.Refetch();
            grdProductionLossProduct.Refetch();
        }

        private void grdProductionLossProduct_DeletingRecord(object sender, Janus.Windows.GridEX.RowActionCancelEventArgs e)
        {
            // If the user answers No, e.Cancel keeps the loss-product row. Any other answer lets
            // the grid delete it.
            if (FMessageBox.Show("آیا از حذف این رکورد مطمئن هستید", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                e.Cancel = true;

        }

        /// <summary>
        /// Computes the standard quantity from the scale values of the effective rows: (sum of
        /// ingredient Scale minus sum of loss Scale) divided by the product's SCALE, and the gap to
        /// the entered amount. Example: ingredient scales 10 and 5, loss scale 3, SCALE 2 and
        /// txtAmount 5 give 12 / 2 = 6 in txtStAmount and 6 - 5 = 1 in txtDifference.
        /// </summary>
        private void CalcStandardByScale()
        {
            // Both outputs are zeroed first, so each early return below leaves 0 rather than a
            // stale result.
            this.txtStAmount.Text = "0";
            this.txtDifference.Text = "0";

            if (txtKalaNo.Text == string.Empty)
                return;

            Inventory.Entity.KalaModel _KalaModel;
            // txtKalaNo.Tag must hold a Guid string whenever txtKalaNo has text.
            _KalaModel = Inventory.Data.KalaDAL.Select(new Guid(txtKalaNo.Tag.ToString()));
            // A SCALE of zero returns before any division, so the method never divides by zero and
            // the outputs stay 0.
            if (_KalaModel.SCALE == 0)
                return;

            decimal _inAmount; _inAmount = 0;
            // Rows whose Effective flag is false add nothing, on both the ingredient side and the
            // loss side.
            foreach (ProductionIngredientsModel _ProductionIngredientsModel in ProductionIngredientsBS)
                if (_ProductionIngredientsModel.Effective)
                    _inAmount = _inAmount + _ProductionIngredientsModel.Scale;

            decimal _outAmount; _outAmount = 0;
            foreach (ProductionLossProductModel _ProductionLossProductModel in ProductionLossProductBS)
                if (_ProductionLossProductModel.Effective)
                    _outAmount = _outAmount + _ProductionLossProductModel.Scale;

            decimal _diffAmount = _inAmount - _outAmount;

            this.txtStAmount.Value = _diffAmount / _KalaModel.SCALE;
            // A positive difference means the effective inputs support more than the amount
            // entered; a negative one means less.
            this.txtDifference.Value = (_diffAmount / _KalaModel.SCALE) - Decimal.Parse(this.txtAmount.Value.ToString());
        }


        #region--Kardex--

        /// <summary>
        /// Moves to the kardex tab and recalculates, so the suggested next entry matches the
        /// current rows and amounts.
        /// </summary>
        private void btnKardex_Click(object sender, EventArgs e)
        {
            this.TabMain.SelectedTab = this.tbKardex;
            CalculateKardex();
        }

        private void txtDate_TextChanged(object sender, EventArgs e)
        {
            // Keeps the kardex entry date in step with the header date. A new kardex row takes its
            // date from txtKardexDate.
            txtKardexDate.Text = txtDate.Text;
        }

        #endregion

        #region--FuelAmount--

        private void txtSecUnitName_TextChanged(object sender, EventArgs e)
        {
            // The label beside the kardex secondary-unit amount shows the unit name chosen in the
            // header.
            lblSecUnitName.Text = txtSecUnitName.Text;
        }

        private void txtKardexSecUnitAmount_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the secondary-unit amount box adds the row, as the OK button does.
            // Passing nulls works because btnKardexOk_Click never reads its arguments.
            if (e.KeyCode == Keys.Return)
                btnKardexOk_Click(null, null);
        }
      
        #endregion

        #region--Kardex--

        /// <summary>
        /// Adds one kardex row built from the kardex entry boxes. Nothing is added when
        /// CGolobalValue.CheckYearDate rejects the header date or the amount is negative. A zero
        /// amount is accepted. The secondary-unit amount is not range-checked here.
        /// </summary>
        private void btnKardexOk_Click(object sender, EventArgs e)
        {
            if (CGolobalValue.CheckYearDate(this.txtDate.Text) == false)
                return;

            if (Decimal.Parse(this.txtKardexAmount.Value.ToString()) < 0)
                return;

            ProductionKardexModel _Row = new ProductionKardexModel();

            _Row.Amount = Decimal.Parse(this.txtKardexAmount.Value.ToString());
            _Row.SecUnitAmount = Decimal.Parse(this.txtKardexSecUnitAmount.Value.ToString());
            _Row.KardexDate = this.txtKardexDate.Text;
            _Row.KardexDesc = this.txtKardexDesc.Text;
            // RadyabiNo and SefareshNo come from the kardex boxes, which mirror the header boxes.
            // CheckSefRadKardexInfo later compares them against the header.
            _Row.RadyabiNo = this.txtKardexRadyabiNo.Text;
            _Row.SefareshNo = this.txtKardexSefareshNo.Text;

            // Adding through the binding source lets the grid show the row, and the recalculation
            // moves the suggested amounts on to what is still left.
            ProductionKardexBS.Add(_Row);

            CalculateKardex();
        }

        /// <summary>
        /// Sums Amount and SecUnitAmount over all kardex rows, shows the main-unit total as the
        /// real amount, and fills the entry boxes with the remaining quantities, never below zero.
        /// Example: planned 100 with rows 30 and 50 gives real 80 and suggests 20. Rows totalling
        /// 120 would suggest 0.
        /// </summary>
        private void CalculateKardex()
        {
            decimal _RealAmount;
            _RealAmount = 0;

            decimal _RealSecAmount;
            _RealSecAmount = 0;

            foreach (ProductionKardexModel kardexRow in ProductionKardexBS)
            {
                _RealAmount += kardexRow.Amount;
                _RealSecAmount += kardexRow.SecUnitAmount;
            }

            // Setting this text fires txtRealAmount_TextChanged, which shows ImgKardex when the
            // real and planned amounts differ.
            this.txtRealAmount.Text = _RealAmount.ToString();

            decimal _AmountDiff;
            _AmountDiff = Decimal.Parse(this.txtAmount.Value.ToString()) - _RealAmount;

            decimal _SecAmountDiff;
            // The secondary-unit remainder is measured against txtSecUnitQuantity, not against the
            // main amount.
            _SecAmountDiff = Decimal.Parse(this.txtSecUnitQuantity.Value.ToString()) - _RealSecAmount;

            txtKardexAmount.Text = (_AmountDiff > 0 ? _AmountDiff : 0).ToString();
            txtKardexSecUnitAmount.Text = (_SecAmountDiff > 0 ? _SecAmountDiff : 0).ToString();

        }

        private void GrdKardex_RecordAdded(object sender, EventArgs e)
        {
            // Adding a row through the grid also refreshes the totals and suggestions.
            CalculateKardex();
        }

        private void GrdKardex_RecordsDeleted(object sender, EventArgs e)
        {
            // Runs after rows are actually removed, so the totals leave out the deleted rows.
            CalculateKardex();
        }

        private void GrdKardex_DeletingRecord(object sender, Janus.Windows.GridEX.RowActionCancelEventArgs e)
        {           
            // Because this event can still be cancelled, the row is still in ProductionKardexBS
            // when CalculateKardex runs here. GrdKardex_RecordsDeleted recalculates again after a
            // confirmed removal.
            if (FMessageBox.Show("سطر انتخاب شده حذف گردد؟", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                e.Cancel = true;

            CalculateKardex();
        }

        #endregion

        #region--Radyab&Sefaresh--

        private void txtSefareshNo_TextChanged(object sender, EventArgs e)
        {
            // Mirrors the header SefareshNo into the kardex entry box, so new kardex rows carry
            // the header value.
            txtKardexSefareshNo.Text = txtSefareshNo.Text;
        }

        private void txtRadyabiNo_TextChanged(object sender, EventArgs e)
        {
            // Mirrors the header RadyabiNo into the kardex entry box for the same reason.
            txtKardexRadyabiNo.Text = txtRadyabiNo.Text;
        }

        /// <summary>
        /// Passes a list of the current operator entries to FormLovOperator. On OK, the binding
        /// source is emptied and refilled from the dialog's LstOperator. On any other result the
        /// existing operators stay as they were.
        /// </summary>
        private void btnOperator_Click(object sender, EventArgs e)
        {
            List<ProductionToOperatorEntity> lstOperator = new List<ProductionToOperatorEntity>();

            foreach (ProductionToOperatorEntity _ProductionToOperatorEntity in this.ProductionToOperatorBS)
                lstOperator.Add(_ProductionToOperatorEntity);
                     

            FormLovOperator _FormLovOperator= new FormLovOperator(lstOperator);
            if(_FormLovOperator.ShowDialog()== DialogResult.OK)
            {
                this.ProductionToOperatorBS.Clear();
                foreach (ProductionToOperatorEntity _ProductionToOperatorEntity in _FormLovOperator.LstOperator)
                {
                    // Each returned operator is added as a new entity with only GEmployID,
                    // EmpCode, EmpName and ProductQuantity copied. Other properties keep the
                    // defaults of a new ProductionToOperatorEntity.
                    ProductionToOperatorEntity _ProductionToOperatorEntity1 = new ProductionToOperatorEntity();
                    _ProductionToOperatorEntity1.GEmployID = _ProductionToOperatorEntity.GEmployID;
                    _ProductionToOperatorEntity1.EmpCode= _ProductionToOperatorEntity.EmpCode;
                    _ProductionToOperatorEntity1.EmpName= _ProductionToOperatorEntity.EmpName;
                    _ProductionToOperatorEntity1.ProductQuantity = _ProductionToOperatorEntity.ProductQuantity;
                    this.ProductionToOperatorBS.Add(_ProductionToOperatorEntity1);
                    
                }
            }
        }

        private void txtRadyabiNo_Leave(object sender, EventArgs e)
        {
            // Leaving either header box checks that the kardex rows still match the header.
            CheckSefRadKardexInfo();
        }

        private void txtSefareshNo_Leave(object sender, EventArgs e)
        {
            CheckSefRadKardexInfo();
        }

        /// <summary>
        /// When kardex rows exist, compares the trimmed header SefareshNo and RadyabiNo with those
        /// of the Current kardex row only. If either differs, every kardex row is removed, because
        /// the entries belong to another order or tracking number.
        /// </summary>
        private void CheckSefRadKardexInfo()
        {
            if (ProductionKardexBS.Count > 0)
                if ((this.txtSefareshNo.Text.Trim() != ((ProductionKardexModel)ProductionKardexBS.Current).SefareshNo) || (this.txtRadyabiNo.Text.Trim() != ((ProductionKardexModel)ProductionKardexBS.Current).RadyabiNo))
                    ProductionKardexBS.Clear();
        }

        #endregion


        private void btnProductionOrderNo_Click(object sender, EventArgs e)
        {
            // On OK, the production order's OrderNo is shown and its GProductionOrderId goes into
            // the Tag. On cancel, both stay unchanged.
            FormProductionOrderLOV _FormProductionOrderLOV = new FormProductionOrderLOV(false);
            if (_FormProductionOrderLOV.ShowDialog() == DialogResult.OK)
            {
                this.txtProductionOrderNo.Text = _FormProductionOrderLOV.ProductionOrder.OrderNo;
                this.txtProductionOrderNo.Tag = _FormProductionOrderLOV.ProductionOrder.GProductionOrderId;
            }
            
        }

        /// <summary>
        /// Stores the chosen sale request: number as text, GSaleRequestMasterID in the Tag,
        /// customer name beside it.
        /// </summary>
        private void btnSaleReq_Click(object sender, EventArgs e)
        {
            BuyAndSale.frmSelectSaleRequest frm;
            frm = new BuyAndSale.frmSelectSaleRequest(false);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                txtSaleReqNo.Text = frm.SaleRequestMaster.SaleRequestNo;
                txtSaleReqNo.Tag = frm.SaleRequestMaster.GSaleRequestMasterID;
                txtSaleReqName.Text = frm.SaleRequestMaster.CustomerName;
            }

        }

        private void btnDelSaleReq_Click(object sender, EventArgs e)
        {
            // Clears the sale request. The empty Guid in the Tag is the value used here for no
            // selection.
            txtSaleReqNo.Text = "";
            txtSaleReqNo.Tag = new Guid();
            txtSaleReqName.Text = "";
        }

        /// <summary>
        /// Fills center/project slot 1 from the lookup, with GID in the Tag and SubDetailCode and
        /// SubDetailName in the text boxes. btnVcp2_Click does the same for slot 2.
        /// </summary>
        private void btnVcp1_Click(object sender, EventArgs e)
        {
            FormLovCenterProject frmLovCP = new FormLovCenterProject();
            if (frmLovCP.ShowDialog() == DialogResult.OK)
            {
                this.txtVcpCode1.Tag = frmLovCP.CurrentCenterProject.GID;
                this.txtVcpCode1.Text = frmLovCP.CurrentCenterProject.SubDetailCode;
                this.txtVcpName1.Text = frmLovCP.CurrentCenterProject.SubDetailName;
            }
        }

        private void btnDelVcp1_Click(object sender, EventArgs e)
        {
            // Resets slot 1 to no selection: empty Guid in the Tag and both texts blank.
            this.txtVcpCode1.Tag = new Guid();
            this.txtVcpCode1.Text = "";
            this.txtVcpName1.Text = "";
        }

        private void btnVcp2_Click(object sender, EventArgs e)
        {
            // Same lookup as btnVcp1_Click, writing to the second center/project slot.
            FormLovCenterProject frmLovCP = new FormLovCenterProject();
            if (frmLovCP.ShowDialog() == DialogResult.OK)
            {
                this.txtVcpCode2.Tag = frmLovCP.CurrentCenterProject.GID;
                this.txtVcpCode2.Text = frmLovCP.CurrentCenterProject.SubDetailCode;
                this.txtVcpName2.Text = frmLovCP.CurrentCenterProject.SubDetailName;
            }
        }

        private void btnDelVcp2_Click(object sender, EventArgs e)
        {
            // Resets slot 2 to no selection, matching btnDelVcp1_Click.
            this.txtVcpCode2.Tag = new Guid();
            this.txtVcpCode2.Text = "";
            this.txtVcpName2.Text = "";
        }

        private void btnMasrafUnit_Click(object sender, EventArgs e)
        {
            // Opens the MasrafUnit form in Lov mode for AHelper.SystemType. On OK, the chosen
            // unit's id, code and name are copied in.
            FormMasrafUnitMain _FormMasrafUnitMain = new FormMasrafUnitMain(AHelper.SystemType, InventoryWin.FormMode.Lov);
            if (_FormMasrafUnitMain.ShowDialog() == DialogResult.OK)
            {
                this.txtMasrafUnitCode.Tag = _FormMasrafUnitMain.MasrafUnit.MasrafUnitId;
                this.txtMasrafUnitCode.Text = _FormMasrafUnitMain.MasrafUnit.MasrafUnitCode;
                this.txtMasrafUnitName.Text = _FormMasrafUnitMain.MasrafUnit.MasrafUnitName;
            }
        }

        private void btnDelMasrafUnit_Click(object sender, EventArgs e)
        {
            // Resets the MasrafUnit selection to the empty Guid and blank texts.
            this.txtMasrafUnitCode.Tag = new Guid();
            this.txtMasrafUnitName.Text = "";
            this.txtMasrafUnitCode.Text = "";
        }

        /// <summary>
        /// Converts the secondary-unit quantity to the main unit and overwrites txtAmount with the
        /// result. With no secondary unit chosen, the quantity is forced to 0 and txtAmount is left
        /// alone.
        /// </summary>
        private void txtSecUnitQuantity_Leave(object sender, EventArgs e)
        {
            if ((this.txtSecUnitName.Text == ""))
            {
                this.txtSecUnitQuantity.Text = "0";
                return;
            }

            BuyAndSale.Entity.TblSecondaryUnitsModel _TblSecondaryUnitsModel = BuyAndSale.Data.TblSecondaryUnitsDAL.Select(new Guid(this.txtSecUnitName.Tag.ToString()));
            Decimal _QSecondaryUnit = Decimal.Parse(this.txtSecUnitQuantity.Value.ToString());
            // Main quantity = MainUnitAmt × secondary quantity / SecUnitAmt. Example: MainUnitAmt
            // 12, SecUnitAmt 1 and 3 secondary units give 36.
            Decimal _QMainUnit = (_TblSecondaryUnitsModel.MainUnitAmt * _QSecondaryUnit) / _TblSecondaryUnitsModel.SecUnitAmt;
            this.txtAmount.Text = _QMainUnit.ToString();
        }

        #region--FrmPeymankarStock--

        /// <summary>
        /// Copies the account and all three sub-detail selections (base, 5 and 6) from the Current
        /// service row onto every service row, then refetches the grid. An empty list does nothing.
        /// </summary>
        private void btnCopyPrService_Click(object sender, EventArgs e)
        {
            if (ProductionServiceBS.Count == 0)
                return;

            ProductionServiceModel _Row = (ProductionServiceModel)ProductionServiceBS.Current;

            // The Current row is in the loop too. Copying its own values back onto it changes
            // nothing.
            foreach (ProductionServiceModel row in ProductionServiceBS)
            {
                row.AccCode = _Row.AccCode;
                row.AccName = _Row.AccName;
                row.GDebitAccID = _Row.GDebitAccID;
                row.GSubDetailID = _Row.GSubDetailID;
                row.SubDetailCode = _Row.SubDetailCode;

                row.GSubDetailID5 = _Row.GSubDetailID5;
                row.SubDetailCode5 = _Row.SubDetailCode5;

                row.GSubDetailID6 = _Row.GSubDetailID6;
                row.SubDetailCode6 = _Row.SubDetailCode6;
            }

            this.GrdOtherCostStock.Refetch();
        }

        #endregion

        private void TbOtherCost_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The copy button is hidden first and shown again only while the TbPeymankar tab is
            // selected.
            btnCopyPrService.Visible = false;
            if (TbOtherCost.SelectedTab == this.TbPeymankar)
                btnCopyPrService.Visible = true;
        }

        private void txtProductionNo_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Passes each key press to CFormTools.ChekInteger, which receives both the sender and
            // the event arguments by reference.
            Commponet.MRM.CFormTools.ChekInteger(ref sender, ref e);
        }

        private void txtRealAmount_TextChanged(object sender, EventArgs e)
        {
            // ImgKardex is visible only while the kardex total differs from the planned amount.
            // Both Value properties are cast straight to decimal.
            ImgKardex.Visible = false;

            if ((decimal)this.txtAmount.Value != (decimal)this.txtRealAmount.Value)
                ImgKardex.Visible = true;
        }


        /// <summary>
        /// Rebuilds the production detail lists. The formula part runs when txtFormulaCode.Tag
        /// holds a non-empty Guid. The KartSefaresh part runs when txtKartSefareshNo has text and
        /// replaces the center-base rows. CalcStandardByScale runs last unless the KartSefaresh
        /// part returns early.
        /// </summary>
        private void btnRefreshFrmul_Click(object sender, EventArgs e)
        {
            if (new Guid(txtFormulaCode.Tag.ToString()) != new Guid())
            {
                Guid _FormulaId = new Guid(txtFormulaCode.Tag.ToString());
                FormulaModel _FormulaModel = FormulaDAL.Select(_FormulaId);

                decimal _amount = Decimal.Parse(txtAmount.Text);
                // Every formula quantity is scaled by entered amount / formula amount. Example:
                // entered 200 and formula amount 50 give a ratio of 4. A formula amount of 0 is
                // replaced by 1, so the ratio then equals the entered amount.
                decimal _ratio = _amount / ((_FormulaModel.Amount == 0) ? 1 : _FormulaModel.Amount);
                //--ProductionIngredientsBS--
                ProductionIngredientsBS.Clear();
                // Ingredient rows are rebuilt, not merged, after the list is cleared. Amount and
                // Charge1 are scaled, while Scale and Effective are copied unchanged, so
                // CalcStandardByScale is not affected by the ratio.
                IngredientsBLL _IngredientsBLL = new IngredientsBLL();
                List<IngredientsModel> _ListIngredientsModel = _IngredientsBLL.SelectAllByFormulaId(_FormulaId);
                foreach (IngredientsModel _IngredientsModel in _ListIngredientsModel)
                {
                    ProductionIngredientsModel _ProductionIngredientsModel = new ProductionIngredientsModel();
                    _ProductionIngredientsModel.Amount = _IngredientsModel.Amount * _ratio;
                    _ProductionIngredientsModel.Charge1 = _IngredientsModel.Amount * _ratio;
                    _ProductionIngredientsModel.GInvID = _IngredientsModel.GInvID;
                    _ProductionIngredientsModel.InvName = _IngredientsModel.InvName;
                    _ProductionIngredientsModel.GKalaId = _IngredientsModel.GKalaId;
                    _ProductionIngredientsModel.KalaName = _IngredientsModel.KalaName;
                    _ProductionIngredientsModel.Scale = _IngredientsModel.Scale;
                    _ProductionIngredientsModel.Effective = _IngredientsModel.Effective;
                    _ProductionIngredientsModel.KalaNo = _IngredientsModel.KalaNo;
                    _ProductionIngredientsModel.KalaUnitName = _IngredientsModel.KalaUnitName;
                    _ProductionIngredientsModel.UsingUnit = _IngredientsModel.UsingUnit;
                    _ProductionIngredientsModel.SefareshNo = _IngredientsModel.SefareshNo;
                    _ProductionIngredientsModel.RadyabiNo = _IngredientsModel.RadyabiNo;
                    // Each new row is tied to the production being edited through m_ProductionId.
                    _ProductionIngredientsModel.GProductionId = this.m_ProductionId;
                    ProductionIngredientsBS.Add(_ProductionIngredientsModel);
                }
                GrdProductionIngredients.Refetch();

                //--ProductionLossProductBS--
                ProductionLossProductBS.Clear();
                // Loss-product rows are rebuilt the same way, scaling Amount and Cost.
                LossProductBLL _LossProductBLL = new LossProductBLL();
                List<LossProductModel> _ListLossProductModel = _LossProductBLL.SelectAllByFormulaId(_FormulaId);
                foreach (LossProductModel _LossProductModel in _ListLossProductModel)
                {
                    ProductionLossProductModel _ProductionLossProductModel = new ProductionLossProductModel();
                    _ProductionLossProductModel.Amount = _LossProductModel.Amount * _ratio;
                    _ProductionLossProductModel.Cost = _LossProductModel.Cost * _ratio;
                    _ProductionLossProductModel.GInvID = _LossProductModel.GInvID;
                    _ProductionLossProductModel.InvName = _LossProductModel.InvName;
                    _ProductionLossProductModel.GKalaId = _LossProductModel.GKalaId;
                    _ProductionLossProductModel.KalaName = _LossProductModel.KalaName;
                    _ProductionLossProductModel.KalaNo = _LossProductModel.KalaNo;
                    _ProductionLossProductModel.Scale = _LossProductModel.Scale;
                    _ProductionLossProductModel.Effective = _LossProductModel.Effective;
                    _ProductionLossProductModel.KalaUnitName = _LossProductModel.KalaUnitName;
                    _ProductionLossProductModel.GProductionId = this.m_ProductionId;
                    ProductionLossProductBS.Add(_ProductionLossProductModel);
                }
                grdProductionLossProduct.Refetch();

                //--ProductionToWorkStationBS--
                List<FormulaToWorkStationModel> _LstWStation = IndustrialAccDAL.FormulaToWorkStationDAL.SelectAllByFormulaId(_FormulaId);
                // Work-station rows are replaced. Time strings are parsed, scaled by the ratio and
                // written back in the same layout.
                this.ProductionToWorkStationBS.Clear();
                foreach (FormulaToWorkStationModel _row in _LstWStation)
                {
                    ProductionToWorkStationModel _newRow = new ProductionToWorkStationModel();
                    _newRow.GWorkStationId = _row.GWorkStationId;
                    _newRow.GServiceID = _row.GServiceID;
                    _newRow.ServiceCode = _row.ServiceCode;
                    _newRow.ServiceName = _row.ServiceName;
                    _newRow.vahed1 = _row.vahed1;
                    _newRow.MachineName = _row.MachineName;
                    _newRow.GMachineId = _row.GMachineId;
                    _newRow.FromTime = _row.FromTime;
                    _newRow.ToTime = _row.ToTime;
                    _newRow.StandardAmount = _row.StandardAmount;
                    _newRow.WorkStationCode = _row.WorkStationCode;
                    _newRow.WorkStationName = _row.WorkStationName;
                    // wFunction is read as "HHHH:MM:SS": hours at positions 0-3, minutes at 5-6,
                    // seconds at 8-9. Example: "0002:30:15" is 9015 seconds. A ratio of 2 gives
                    // 18030 seconds, written as "0005:00:30".
                    decimal _wf = ((decimal.Parse(_row.wFunction.Substring(8, 2)) + (decimal.Parse(_row.wFunction.Substring(5, 2)) * 60) + ((decimal.Parse(_row.wFunction.Substring(0, 4))) * 60 * 60)));
                    decimal _WfAmount = _wf * _ratio;
                    decimal m = _WfAmount % 3600;
                    // SetupTime is read as "HHHH:MM" and counted in minutes. Example: "0001:30" is
                    // 90 minutes. A ratio of 1.5 gives 135, written as "0002:15".
                    decimal _su = ((decimal.Parse(_row.SetupTime.Substring(5, 2)) + ((decimal.Parse(_row.SetupTime.Substring(0, 4))) * 60)));
                    decimal _SuAmount = _su * _ratio;
                    // The int casts drop fractional seconds or minutes. PadLeft only pads, so more
                    // than 9999 hours prints more digits.
                    _newRow.wFunction = ((int)(_WfAmount / 3600)).ToString().PadLeft(4, '0') + ":" + ((int)(m / 60)).ToString().PadLeft(2, '0') + ":" + ((int)(m % 60)).ToString().PadLeft(2, '0');
                    _newRow.SetupTime = ((int)(_SuAmount / 60)).ToString().PadLeft(4, '0') + ":" + ((int)(_SuAmount % 60)).ToString().PadLeft(2, '0');
                    ProductionToWorkStationBS.Add(_newRow);
                }
                GrdWorkStation.Refetch();

                //--ProductionToCenterBaseBS--
                List<FormulaToCenterBaseModel> _LstCB = IndustrialAccDAL.FormulaToCenterBaseDAL.SelectAllByFormulaId(_FormulaId);
                // Center-base rows get machine and personnel times scaled the same way as
                // wFunction. The hour field is padded to six digits.
                this.ProductionToCenterBaseBS.Clear();
                foreach (FormulaToCenterBaseModel _row in _LstCB)
                {
                    ProductionToCenterBaseModel _newRow = new ProductionToCenterBaseModel();
                    _newRow.GCbId = _row.GCbId;
                    _newRow.CbCode = _row.CbCode;
                    _newRow.CbName = _row.CbName;

                    decimal _MF = ((decimal.Parse(_row.MachineFunction.Substring(8, 2)) + (decimal.Parse(_row.MachineFunction.Substring(5, 2)) * 60) + ((decimal.Parse(_row.MachineFunction.Substring(0, 4))) * 60 * 60)));
                    decimal _MFAmount = _MF * _ratio;
                    // _MFSecond holds the whole hours, _MFMinute the minutes and _MFHour the
                    // leftover seconds. The output is still hours:minutes:seconds.
                    decimal _MFSecond = Math.Truncate(_MFAmount / 3600);
                    decimal m = _MFAmount % 3600;
                    decimal _MFMinute = Math.Truncate(m / 60);
                    decimal _MFHour = Math.Truncate(m % 60);
                    _newRow.MachineFunction = _MFSecond.ToString().PadLeft(6, '0') + ":" + _MFMinute.ToString().PadLeft(2, '0') + ":" + _MFHour.ToString().PadLeft(2, '0');

                    // PersonelFunction repeats the same parse, scaling and formatting, reusing
                    // _MF, _MFAmount and m.
                    _MF = ((decimal.Parse(_row.PersonelFunction.Substring(8, 2)) + (decimal.Parse(_row.PersonelFunction.Substring(5, 2)) * 60) + ((decimal.Parse(_row.PersonelFunction.Substring(0, 4))) * 60 * 60)));
                    _MFAmount = _MF * _ratio;
                    decimal _PFSecond = Math.Truncate(_MFAmount / 3600);
                    m = _MFAmount % 3600;
                    decimal _PFMinute = Math.Truncate(m / 60);
                    decimal _PFHour = Math.Truncate(m % 60);
                    _newRow.PersonelFunction = _PFSecond.ToString().PadLeft(6, '0') + ":" + _PFMinute.ToString().PadLeft(2, '0') + ":" + _PFHour.ToString().PadLeft(2, '0');

                    ProductionToCenterBaseBS.Add(_newRow);
                }
                GrdProductionToCenterBase.Refetch();
            }

            // The KartSefaresh branch does not depend on the formula branch. When both run, its
            // center-base rows replace those just built from the formula.
            if (txtKartSefareshNo.Text != string.Empty)
            {

                // Returning here skips CalcStandardByScale, so the standard amount is not
                // recalculated for this click.
                if (txtKalaNo.Tag == null)
                    return;

                this.ProductionToCenterBaseBS.Clear();

                // txtKartSefareshNo.Tag and txtKalaNo.Tag must hold Guid strings, and txtAmount's
                // value is taken as the quantity to produce.
                Guid _KartSefareshId = new Guid(this.txtKartSefareshNo.Tag.ToString());
                Guid _KalaId = new Guid(this.txtKalaNo.Tag.ToString());
                Decimal _Quantity = Decimal.Parse(this.txtAmount.Value.ToString());

                List<KartSefareshToCenterBaseModel> lstResult = IndustrialAccDAL.KartSefareshToCenterBaseDAL.SelectByKala_GheteId(_KartSefareshId, _KalaId);
                foreach (KartSefareshToCenterBaseModel row in lstResult)
                {
                    ProductionToCenterBaseModel newRow = new ProductionToCenterBaseModel();
                    newRow.CbCode = row.CbCode;
                    newRow.CbName = row.CbName;
                    newRow.GCbId = row.GCbId;

                    // Seconds = quantity × MFSecound / ServiceQuantity, cut to an int and split
                    // into hours, minutes and seconds. Example: quantity 10, MFSecound 450 and
                    // ServiceQuantity 2 give 2250 seconds, "000000:37:30". A ServiceQuantity of
                    // zero throws DivideByZeroException.
                    int MF = (int)(_Quantity * row.MFSecound / row.ServiceQuantity);
                    int H = MF / 3600;
                    int M = (MF - (H * 3600)) / 60;
                    int S = MF - (H*3600) - (M * 60);

                    newRow.MachineFunction = H.ToString().PadLeft(6, '0') + ":" +  M.ToString().PadLeft(2, '0') + ":" + S.ToString().PadLeft(2, '0');

                    // Personnel time uses PFSecound with the same formula and layout, reusing H, M
                    // and S.
                    int PF = (int)(_Quantity * row.PFSecound / row.ServiceQuantity);
                    H = PF / 3600;
                    M = (PF - (H * 3600)) / 60;
                    S = PF - (H * 3600) - (M * 60);

                    newRow.PersonelFunction = H.ToString().PadLeft(6, '0') + ":" + M.ToString().PadLeft(2, '0') + ":" + S.ToString().PadLeft(2, '0');
                    ProductionToCenterBaseBS.Add(newRow);
                }
            }
            // Recomputes the standard amount from the ingredient and loss rows as they now stand.
            CalcStandardByScale();
        }

        private void btnTanzimJadval_Click(object sender, EventArgs e)
        {
            // Hands the grid settings request to MakePanelSetting.
            MakePanelSetting();
        }

        /// <summary>
        /// Adds one menu item under btnGridSetting for each saved grid template of this form
        /// (NameSpace, Name and AHelper.GuCode). Each item's Tag holds its TemplateID. Each call
        /// adds items without removing earlier ones. With no templates the method returns before
        /// ReadGridExPropertiesDefualt, so the default layout is read only when a template exists.
        /// </summary>
        protected void LoadAllTemplate()
        {
            List<ArgessAccModel.FormPropertyTemplatesModel> lstResult = new List<ArgessAccModel.FormPropertyTemplatesModel>();
            lstResult = ArgessAccData.FormGridPropertiesDAL.SelectAllTemplate(this.NameSpace, this.Name, AHelper.GuCode);
            if (lstResult.Count == 0)
                return;

            foreach (ArgessAccModel.FormPropertyTemplatesModel ent in lstResult)
            {
                ToolStripMenuItem tlbtnLoadSetting = new ToolStripMenuItem();
                tlbtnLoadSetting.Name = "btnLoadSetting" + ent.TemplateID.ToString();
                tlbtnLoadSetting.Size = new Size(80, 36);
                tlbtnLoadSetting.Text = ent.TemplateName;
                tlbtnLoadSetting.ToolTipText = ent.TemplateName;
                tlbtnLoadSetting.Tag = ent.TemplateID;
                tlbtnLoadSetting.Click += new EventHandler(LoadGridSettingClick);
                btnGridSetting.DropDownItems.Add(tlbtnLoadSetting);
            }

            ReadGridExPropertiesDefualt(this.NameSpace, this.Name, AHelper.GuCode);
        }

        private void LoadGridSettingClick(object sender, EventArgs e)
        {
            // Turns the clicked item's Tag back into the template Guid and applies that layout
            // through ReadGridExProperties.
            ReadGridExProperties(new Guid(((ToolStripMenuItem)sender).Tag.ToString()));
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // The base class cleanup runs on every call, whether or not disposing is true.
            base.Dispose(disposing);
        }
    }
}
