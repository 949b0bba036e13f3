/*
 * Edits one production order header and its item lines, working directly on the
 * ProductionOrderModel handed in by the caller. The constructor fills the create-type, FPC and
 * warehouse lookups, then InitForm loads the controls according to FormMode, and CheckSaleRequest
 * decides whether the item grid may change. Header pickers put the display code in a text box and
 * the record id in that box's Tag. Grid cells are edited through the hidden txtKalaNo and
 * txtTahvilDate boxes: GrdDetail_InitCustomEdit fills them and GrdDetail_EndCustomEdit reads them
 * back to look up items and production records. On save, btnSave_Click validates, copies every
 * control and the shared header values into the model and its lines, then Save inserts, updates or
 * deletes through ProductionOrderBLL according to the mode.
 */
using System;
using System.Windows.Forms;
using DORSANEX.IndustrialAccModel;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccBLL;
using Janus.Windows.GridEX;
using DORSANEX.CommonLibrary;
using Inventory.Entity;
using BuyAndSale.Entity;
using System.Drawing;
using ArgessAccWin;
using InventoryWin;

namespace DORSANEX.IndustrialAcc
{
    public partial class FormProductionOrder : frmBase
    {
        #region Properties & Constructor
        /// <summary>
        /// Mode chosen by the caller. It selects the InitForm branch and the Save action, and it
        /// decides whether F5, the takmil dialogs and CheckSaleRequest allow changes.
        /// </summary>
        FormMode _showFormMode;
        /// <summary>
        /// The grid line whose takmil detail the status-column button edits.
        /// ProductionOrderDetailBS_PositionChanged points it at the current line, and the item
        /// pickers reset it to a fresh empty model.
        /// </summary>
        ProductionOrderDetailModel ProductionOrderDetail;
        /// <summary>
        /// Takmil detail carried over from the line that was current before a position change.
        /// GrdDetail_RecordAdded hands it to a row newly added through the grid.
        /// </summary>
        private BuyAndSale.Entity.TakmilDetailModel TakmilDetail;
        /// <summary>
        /// Header-level takmil detail. It is empty in Insert mode and loaded by UpdateInitForm in
        /// the other modes. btnTakmili_Click replaces it, and btnSave_Click marks it as Master
        /// before saving.
        /// </summary>
        private BuyAndSale.Entity.TakmilDetailModel MasterTakmilDetail;

        /// <summary>
        /// The order being edited. btnSave_Click writes every form value into this same object and
        /// Save stores the resulting id in it, so the caller can read it back after
        /// DialogResult.OK.
        /// </summary>
        public ProductionOrderModel ProductionOrder { get; set; }

        public FormProductionOrder(FormMode mode, ProductionOrderModel productionOrder)
        {
            InitializeComponent();
            _showFormMode = mode;
            ProductionOrder = productionOrder;

            // The lookup sources are bound before InitForm runs, so that UpdateInitForm's
            // SelectedValue assignments on cmbCreateType and cmbInv can match existing items.
            this.CreateTypeBS.DataSource = CreateTypeDAL.SelectAll();
            this.FPCMasterBS.DataSource = DORSANEX.IndustrialAccDAL.FPCMasterDAL.SelectAll();
            // Warehouses are listed for the user code held in CGolobalValue.GUCode.
            this.InvBS.DataSource = Inventory.Data.InvDAL.SelectAll(CGolobalValue.GUCode);

            InitForm();
        }
        #endregion

        #region Validation
        /// <summary>
        /// The checks run in a fixed order and stop at the first failure, showing one error each
        /// time: empty number, duplicate number, empty date, then no lines. The duplicate check
        /// passes the trimmed number together with the order's own GProductionOrderId. Delete mode
        /// runs the same checks before it deletes.
        /// </summary>
        private bool IsInputValidData()
        {
            if (txtOrderNo.Text == string.Empty)
            {
                FMessageBox.Show("لطفا شماره سفارش را وارد کنید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            else if (ProductionOrderDAL.IsDuplicate(txtOrderNo.Text.Trim(), this.ProductionOrder.GProductionOrderId))
            {
                FMessageBox.Show("شماره سفارش تکراری می باشد", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            else if (txtOrderDate.Text == string.Empty)
            {
                FMessageBox.Show("لطفا تاریخ را وارد نمایید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else if (this.ProductionOrderDetailBS.Count == 0)
            {
                FMessageBox.Show("ثبت سفارش بدون کالا امکان پذیر نیست", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        #endregion

        #region Initialize

        private void InitForm()
        {
            // A fresh master takmil object is created first so that Insert mode has one to hand to
            // btnTakmili_Click. The Update-based branches replace it with the stored one.
            this.MasterTakmilDetail = new TakmilDetailModel();
            switch (this._showFormMode)
            {
                case FormMode.Insert: InsertInitForm(); break;
                case FormMode.Update: UpdateInitForm(); break;
                // Delete and View reuse UpdateInitForm to show the stored values, then lock the
                // form on top of that.
                case FormMode.Delete: UpdateInitForm(); DeleteInitForm(); break;
                case FormMode.View: UpdateInitForm(); ViewInitForm(); break;
            }
            // This runs after the mode branch because the grid lock depends on the sale request
            // Tag and on the line count, both of which UpdateInitForm may have just set.
            CheckSaleRequest();
        }

        private void ViewInitForm()
        {
            // Disabling groupBox2 disables every header field and picker button inside it. The
            // grid and the save and cancel buttons lie outside it.
            this.groupBox2.Enabled = false;
            this.btnSave.Visible = false;
        }

        private void InsertInitForm()
        {
            // A new order takes the next number from ProductionOrderDAL and today's date in Shamsi
            // form. It also copies that number into txtAtfNo and selects the first order type.
            this.txtOrderNo.Text = ProductionOrderDAL.GetNextCode();
            this.txtOrderDate.Text = AHelper.ToShamsi(DateTime.Now);
            txtAtfNo.Text = txtOrderNo.Text;
            CmbOrderType.SelectedIndex = 0;
        }

        private void UpdateInitForm()
        {            
            this.txtDescription.Text = ProductionOrder.OrderDescription;
            this.txtOrderNo.Text = ProductionOrder.OrderNo;
            this.txtOrderNo.Tag = ProductionOrder.GProductionOrderId;
            this.txtOrderDate.Text = ProductionOrder.OrderDate;
            this.txtAtfNo.Text = ProductionOrder.AtfNo;
            this.txtSaleOrderNo.Text = ProductionOrder.SaleRequestNo;
            this.txtSaleOrderNo.Tag = ProductionOrder.GSaleRequestID;
            this.txtSaleReqName.Text = ProductionOrder.SaleReqCustName;
            // An order already tied to a sale request keeps that link: the number box and both of
            // its buttons are disabled. txtSaleOrderNo_KeyDown checks btnSaleRequest.Enabled, so
            // F3 cannot reopen the picker either.
            if (txtSaleOrderNo.Text != string.Empty)
            {
                txtSaleOrderNo.Enabled = false;
                btnSaleRequest.Enabled = false;
                btnDelSaleReq.Enabled = false;
            }

            // Each picker pair keeps the record id in the code box's Tag and the display code in
            // its Text. btnSave_Click parses the Tag back into a Guid.
            txtMasrafUnitCode.Tag = ProductionOrder.MasrafUnitId;
            txtMasrafUnitCode.Text = ProductionOrder.MasrafUnitCode;
            txtMasrafUnitName.Text = ProductionOrder.MasrafUnitName;
            txtVcpCode1.Tag = ProductionOrder.CenterProjectId1;
            txtVcpCode1.Text = ProductionOrder.VcpCode1;
            txtVcpName1.Text = ProductionOrder.VcpName1;
            txtVcpCode2.Tag = ProductionOrder.CenterProjectId2;
            txtVcpCode2.Text = ProductionOrder.VcpCode2;
            txtVcpName2.Text = ProductionOrder.VcpName2;
            txtCustNo.Text = ProductionOrder.CustNo;
            txtCustNo.Tag = ProductionOrder.GCustomerID;
            txtCustName.Text = ProductionOrder.CustName;
            cmbCreateType.SelectedValue = ProductionOrder.OrderCreateTypeCode;
            txtFPCNo.Text = ProductionOrder.FPCMasterNo;
            txtFPCName.Text = ProductionOrder.FPCMasterName;
            txtFPCNo.Tag = ProductionOrder.GFPCMasterID;
            cmbInv.SelectedValue = ProductionOrder.GInvID;
            txtTahvilGirandeName.Text = ProductionOrder.GirandeName;
            txtTahvilGirandePhone.Text = ProductionOrder.GirandePhone;
            txtTahvilGirandeAddress.Text = ProductionOrder.GirandeAddress;
            // OrderTypeCode is used directly as the CmbOrderType index, except 255, which is shown
            // as index 0. For example, a code of 1 selects the second item and 255 selects the
            // first.
            CmbOrderType.SelectedIndex = ProductionOrder.OrderTypeCode == 255 ? 0 : ProductionOrder.OrderTypeCode;

            // The header's takmil detail is keyed by the order id, while each line's detail is
            // keyed by that line's own id.
            this.MasterTakmilDetail = BuyAndSale.Data.TakmilDetailDAL.SelectByGOperID(ProductionOrder.GProductionOrderId);

            // Lines are loaded after the header so the loop below can attach to each line its own
            // takmil detail, found by GProductionOrderDetailID.
            this.ProductionOrderDetailBS.DataSource = ProductionOrderDetailDAL.SelectByGProductionOrderId(ProductionOrder.GProductionOrderId);
            foreach (ProductionOrderDetailModel item in this.ProductionOrderDetailBS)
            {
                item.TakmilDetail = BuyAndSale.Data.TakmilDetailDAL.SelectByGOperID(item.GProductionOrderDetailID);
            }
        }

        private void DeleteInitForm()
        {
            // Row deletion is not switched off here. The save button keeps its click handler, and
            // Save takes the Delete branch because of the mode.
            this.groupBox2.Enabled = false;
            this.GrdDetail.AllowAddNew = InheritableBoolean.False;
            this.GrdDetail.AllowEdit = InheritableBoolean.False;
            this.btnSave.Text = "حذف";
        }

        #endregion

        #region Button Event
        private void btnSaleRequest_Click(object sender, EventArgs e)
        {
            // The selected sale request replaces the sale request, customer and create type fields
            // and appends lines to the grid.
            BuyAndSale.frmSelectSaleRequest f = new BuyAndSale.frmSelectSaleRequest(false);
            if (f.ShowDialog() == DialogResult.OK)
            {
                // Only sale requests with status code 1 or 8 are accepted. Any other code shows an
                // error and leaves the form as it was.
                if (f.SaleRequestMaster.SaleRequestStatusCode != 1 && f.SaleRequestMaster.SaleRequestStatusCode != 8)
                {
                    FMessageBox.Show("درخواست فروش انتخاب شده، قابلیت ارسال به تولید را ندارد.", "درخواست فروش", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                txtSaleOrderNo.Text = f.SaleRequestMaster.SaleRequestNo;
                txtSaleOrderNo.Tag = f.SaleRequestMaster.GSaleRequestMasterID;
                txtSaleReqName.Text = f.SaleRequestMaster.CustomerName;
                txtCustName.Text = f.SaleRequestMaster.CustomerName;
                txtCustNo.Tag = f.SaleRequestMaster.GCustomerID;
                txtCustNo.Text = f.SaleRequestMaster.CustomerNo;
                // Choosing a sale request forces the create type to the SaleRequest kind.
                cmbCreateType.SelectedValue = (byte)CreateTypeKind.SaleRequest;

                // Lines are appended to whatever the grid already holds. btnDelSaleReq_Click is
                // the place where the grid can be emptied.
                foreach (var item in f.SaleRequestMaster.LstSaleRequestDetail)
                {
                    // When the system type is Argess, only request lines in the approved status are
                    // copied. Other system types copy every line.
                    if(AHelper.SystemType == Aplus.Argess && item.SaleRequestDetailStatusCode != (byte)BuyAndSale.RequestStatus.TaeedDarkhast)
                    {
                        continue;
                    }
                    // A request line with a non-zero GroupId adds a line for its item, and one
                    // with a non-zero AwGroupId adds another line for its award item. One request
                    // line therefore yields zero, one or two production lines.
                    if (item.GroupId != 0)
                    {
                        ProductionOrderDetailModel l = new ProductionOrderDetailModel();
                        l.GKalaID = item.GKalaID;
                        l.KalaName = item.KalaName;
                        l.KalaNo = item.KalaNo;
                        l.OrderAmount = item.Quantity;
                        l.OrderDetailDesc = item.Descript;
                        // Copied lines start with the Shode status code, the same status
                        // btnSave_Click gives the header.
                        l.ProductionOrderStatusCode = (byte)Orderstatus.Shode;
                        l.Vahed1 = item.vahed1;
                        this.ProductionOrderDetailBS.Add(l);
                    }
                    if (item.AwGroupId != 0)
                    {
                        ProductionOrderDetailModel l = new ProductionOrderDetailModel();
                        l.GKalaID = item.GAwardKalaID;
                        l.KalaName = item.AwardKalaName;
                        l.KalaNo = item.AwardKalaNo;
                        l.OrderAmount = item.AwardAmount;
                        l.OrderDetailDesc = item.Descript;
                        l.ProductionOrderStatusCode = (byte)Orderstatus.Shode;
                        l.Vahed1 = item.AwardVahed1;
                        this.ProductionOrderDetailBS.Add(l);
                    }
                }
                txtCustNo.Focus();
                // Now that the request Tag is set and lines may have been added, CheckSaleRequest
                // can lock the grid.
                CheckSaleRequest();
            }
        }
        private void CheckSaleRequest()
        {
            // The grid lock below applies only when AHelper.SystemType is Argess. Other system types
            // keep whatever the designer and DeleteInitForm set. Delete and View modes are not
            // opened here, only locked below.
            if (AHelper.SystemType != Aplus.Argess) return;
            if (_showFormMode != FormMode.Delete && _showFormMode != FormMode.View)
            {
                // Add, delete, edit and the KalaNo ellipsis editor are reopened first, so removing
                // a sale request unlocks the grid again.
                this.GrdDetail.AllowAddNew = InheritableBoolean.True;
                this.GrdDetail.AllowDelete = InheritableBoolean.True;
                this.GrdDetail.AllowEdit = InheritableBoolean.True;
                this.GrdDetail.RootTable.Columns["KalaNo"].ButtonStyle = ButtonStyle.Ellipsis;
                this.GrdDetail.RootTable.Columns["KalaNo"].EditType = EditType.Custom;
            }
            // The Tag is parsed as a Guid. A Guid.Empty Tag, as set by btnDelSaleReq_Click, or an
            // empty grid leaves the grid open. For example, a request that brought in three lines
            // locks the grid, while a request that copied none leaves it open.
            if (txtSaleOrderNo.Tag != null && new Guid(txtSaleOrderNo.Tag.ToString()) != Guid.Empty && ProductionOrderDetailBS.Count>0)
            {
                this.GrdDetail.AllowAddNew = InheritableBoolean.False;
                this.GrdDetail.AllowDelete = InheritableBoolean.False;
                this.GrdDetail.AllowEdit = InheritableBoolean.False;
                this.GrdDetail.RootTable.Columns["KalaNo"].ButtonStyle = ButtonStyle.NoButton;
                this.GrdDetail.RootTable.Columns["KalaNo"].EditType = EditType.NoEdit;
            }

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without setting DialogResult.OK. Only btnSave_Click copies values into
            // ProductionOrder.
            Close();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // If validation fails, nothing is written to the model or the database.
            if (!IsInputValidData()) return;
            BuyAndSale.Data.SaleRequestMasterDAL.UpdateStatus(ProductionOrder.GSaleRequestID, 1, Guid.Empty, "");
            ProductionOrder.AtfNo = txtAtfNo.Text;
            ProductionOrder.CustName = txtCustName.Text;
            ProductionOrder.CustNo = txtCustNo.Text;
            ProductionOrder.FPCMasterName = txtFPCName.Text;
            ProductionOrder.FPCMasterNo = txtFPCNo.Text;
            // The customer and FPC ids are parsed from the Tag only when the matching code box
            // shows text. The Tag then holds the Guid stored by a picker or by UpdateInitForm.
            if (txtCustNo.Text != string.Empty)
                ProductionOrder.GCustomerID = new Guid(txtCustNo.Tag.ToString());
            if (txtFPCNo.Text != string.Empty)
                ProductionOrder.GFPCMasterID = new Guid(txtFPCNo.Tag.ToString());
            // The warehouse id is parsed from cmbInv.SelectedValue, which is the GInvId of the
            // bound InvModel.
            ProductionOrder.GInvID = new Guid(cmbInv.SelectedValue.ToString());
            ProductionOrder.GProductionOrderId = ProductionOrder.GProductionOrderId;
            ProductionOrder.InvName = cmbInv.Text;
            // CreateTypeCode comes through SelectedValue and is parsed as a byte.
            ProductionOrder.OrderCreateTypeCode = byte.Parse(cmbCreateType.SelectedValue.ToString());
            ProductionOrder.OrderCreateTypeName = cmbCreateType.Text;
            ProductionOrder.OrderDate = txtOrderDate.Text;
            ProductionOrder.OrderDescription = txtDescription.Text;
            ProductionOrder.OrderNo = txtOrderNo.Text;
            ProductionOrder.GirandeName = this.txtTahvilGirandeName.Text;
            ProductionOrder.GirandePhone = this.txtTahvilGirandePhone.Text;
            ProductionOrder.GirandeAddress = this.txtTahvilGirandeAddress.Text;
            // Every save marks the order with the Shode status and its display name, whatever the
            // mode.
            ProductionOrder.OrderStatusCode = (byte)Orderstatus.Shode;
            ProductionOrder.OrderStatusName = "ثبت شده";
            // The CmbOrderType index is stored as the type code, the reverse of the mapping in
            // UpdateInitForm.
            ProductionOrder.OrderTypeCode = (byte)CmbOrderType.SelectedIndex;
            if (txtSaleOrderNo.Text != string.Empty)
                ProductionOrder.GSaleRequestID = new Guid(txtSaleOrderNo.Tag.ToString());
            ProductionOrder.SaleRequestNo = txtSaleOrderNo.Text;
            ProductionOrder.SaleReqCustName = txtSaleReqName.Text;
            // The picker Tags are null until a picker or UpdateInitForm sets them. A cleared
            // picker holds Guid.Empty, which is written through as an empty id.
            if (txtMasrafUnitCode.Tag != null)
                ProductionOrder.MasrafUnitId = new Guid(txtMasrafUnitCode.Tag.ToString());
            ProductionOrder.MasrafUnitCode = txtMasrafUnitCode.Text;
            ProductionOrder.MasrafUnitName = txtMasrafUnitName.Text;
            if (txtVcpCode1.Tag != null)
                ProductionOrder.CenterProjectId1 = new Guid(txtVcpCode1.Tag.ToString());
            ProductionOrder.VcpCode1 = txtVcpCode1.Text;
            ProductionOrder.VcpName1 = txtVcpName1.Text;
            if (txtVcpCode2.Tag != null)
                ProductionOrder.CenterProjectId2 = new Guid(txtVcpCode2.Tag.ToString());
            ProductionOrder.VcpCode2 = txtVcpCode2.Text;
            ProductionOrder.VcpName2 = txtVcpName2.Text;

            
            // A new list replaces any earlier one. It is built from the lines currently in the
            // binding source.
            ProductionOrder.LstProductionOrderDetail = new System.Collections.Generic.List<ProductionOrderDetailModel>();
            foreach (ProductionOrderDetailModel item in this.ProductionOrderDetailBS)
            {
                // A null line description is stored as an empty string.
                if (item.OrderDetailDesc == null)
                    item.OrderDetailDesc = "";
                // Each line receives the header's center/project, consumption unit and sale
                // request values, so at save time every line matches the header.
                item.CenterProjectId1 = ProductionOrder.CenterProjectId1;
                item.CenterProjectId2 = ProductionOrder.CenterProjectId2;
                item.GSaleRequestID = ProductionOrder.GSaleRequestID;
                item.MasrafUnitId = ProductionOrder.MasrafUnitId;
                item.VcpCode1 = ProductionOrder.VcpCode1;
                item.VcpCode2 = ProductionOrder.VcpCode2;
                item.VcpName1 = ProductionOrder.VcpName1;
                item.VcpName2 = ProductionOrder.VcpName2;
                item.SaleRequestNo = ProductionOrder.SaleRequestNo;
                item.SaleReqCustName = ProductionOrder.SaleReqCustName;
                item.MasrafUnitCode = ProductionOrder.MasrafUnitCode;
                item.MasrafUnitName = ProductionOrder.MasrafUnitName;

                // Line takmil details are marked Detail with the production-order operation kind.
                // This dereferences item.TakmilDetail, so every line is expected to carry one.
                item.TakmilDetail.MasterDetailKind = (int)BuyAndSale.TakmilDetailMasterDetailKind.Detail;
                item.TakmilDetail.OperKindCode = (int)BuyAndSale.TakmilDetailOperKindCode.ProductionOrder;

                ProductionOrder.LstProductionOrderDetail.Add(item);
            }
            
            
            // The header takmil detail gets the Master kind and the same operation kind before it
            // is attached to the order.
            this.MasterTakmilDetail.MasterDetailKind = (int)BuyAndSale.TakmilDetailMasterDetailKind.Master;
            this.MasterTakmilDetail.OperKindCode = (int)BuyAndSale.TakmilDetailOperKindCode.ProductionOrder;

            ProductionOrder.MasterTakmilDetail =  this.MasterTakmilDetail;

            // Save returns the new id for Insert and the existing id in the other modes.
            ProductionOrder.GProductionOrderId = Save(ProductionOrder);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Sets the audit fields for the mode, then calls ProductionOrderBLL. View mode does
        /// nothing and returns the id unchanged.
        /// </summary>
        private Guid Save(ProductionOrderModel productionOrder)
        {
            ProductionOrderBLL productionOrderBLL = new ProductionOrderBLL();
            switch (this._showFormMode)
            {
                case FormMode.Insert:
                    // Insert records the creator and the creation date and blanks the update and
                    // approval dates, then takes the id returned by Insert.
                    productionOrder.GCreatedBy = CGolobalValue.GUCode;
                    productionOrder.CreatedDate = AHelper.ToShamsi(DateTime.Now);
                    productionOrder.LastUpdateDate = "";
                    productionOrder.OkDate = "";
                    productionOrder.ReturnOkDate = "";
                    productionOrder.GProductionOrderId = productionOrderBLL.Insert(productionOrder);
                    break;
                case FormMode.Update:
                    // Update records the editor and the update date and blanks both approval
                    // dates.
                    productionOrder.GLastUpdatedBy = CGolobalValue.GUCode;
                    productionOrder.LastUpdateDate = AHelper.ToShamsi(DateTime.Now);
                    productionOrder.OkDate = "";
                    productionOrder.ReturnOkDate = "";
                    productionOrderBLL.Update(productionOrder);
                    break;
                case FormMode.Delete: productionOrderBLL.Delete(productionOrder); break;
                case FormMode.View: break;
            }
            return productionOrder.GProductionOrderId;
        }
        #endregion

        #region Key Events
        private void FormProductionOrder_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the form. F5 saves through the button's own handler, which in Delete
            // mode deletes, but F5 is ignored in View mode, where the save button is hidden.
            switch (e.KeyCode)
            {
                case Keys.Escape: btnCancel_Click(null, null); break;
                case Keys.F5:
                    if (_showFormMode != FormMode.View) btnSave_Click(null, null);
                    break;
            }
        }

        private void btnCustomer_Click(object sender, EventArgs e)
        {
            // Customer picker opened for the Hagighi kind. Its result fills the customer number,
            // id and name.
            BuyAndSale.FormCustomerList f = new BuyAndSale.FormCustomerList(BuyAndSale.CustomerKind.Hagighi, false, "");
            if (f.ShowDialog() == DialogResult.OK)
            {
                txtCustNo.Text = f.CustomerSelect.CustNo;
                txtCustNo.Tag = f.CustomerSelect.GCustomerID;
                txtCustName.Text = f.CustomerSelect.CustName;
            }
        }

        private void btnFPC_Click(object sender, EventArgs e)
        {

            // FPC master list opened in View mode. DiagramNo becomes the displayed number,
            // GFPCMasterID goes into the Tag and Title becomes the name.
            FormFPCMasterMain f = new FormFPCMasterMain(FormMode.View);
            if (f.ShowDialog() == DialogResult.OK)
            {
                txtFPCNo.Text = f.CurrentFPCMaster.DiagramNo;
                txtFPCNo.Tag = f.CurrentFPCMaster.GFPCMasterID;
                txtFPCName.Text = f.CurrentFPCMaster.Title;
            }
        }

        private void txtSaleOrderNo_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 opens the picker only while its button is enabled, so it also respects the
            // buttons locked by UpdateInitForm or by a disabled groupBox2.
            if (e.KeyCode == Keys.F3 && btnSaleRequest.Enabled)
                btnSaleRequest_Click(null, null);
        }
        private void txtCustNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3 && btnCustomer.Enabled)
                btnCustomer_Click(null, null);
        }
        /// <summary>
        /// This handler is also wired to the three receiver text boxes, so F3 in any of them opens
        /// the FPC picker as well.
        /// </summary>
        private void txtFPCNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3 && btnFPC.Enabled)
                btnFPC_Click(null, null);
        }
        #endregion

        #region GridEX
        /// <summary>
        /// Cancelling AddingRecord keeps the grid's new row uncommitted until IsValidDetail passes.
        /// </summary>
        private void GrdDetail_AddingRecord(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!IsValidDetail())
                e.Cancel = true;

        }

        /// <summary>
        /// Reads cells from the current grid row. A row needs an item id other than Guid.Empty, an
        /// order amount whose text is not "0", and a delivery date whose text is not "0". A null
        /// cell fails the same way.
        /// </summary>
        private bool IsValidDetail()
        {
            if (GrdDetail.GetValue("GKalaID") == null || GrdDetail.GetValue("GKalaID").ToString() == Guid.Empty.ToString())
                return false;
            else if (GrdDetail.GetValue("OrderAmount") == null || GrdDetail.GetValue("OrderAmount").ToString() == "0")
                return false;
            else if (GrdDetail.GetValue("OrderTahvilDate") == null || GrdDetail.GetValue("OrderTahvilDate").ToString() == "0")
                return false;
            return true;

        }

        private void GrdDetail_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            // Every column button first requires a warehouse, because the item picker is filtered
            // by it.
            if (cmbInv.Text == "")
            {
                DORSANEX.CommonLibrary.FMessageBox.Show("انبار مشخص نشده است", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (GrdDetail.CurrentColumn.DataMember == "KalaNo")//کالا
            {
                // The item list is limited to the warehouse selected in cmbInv.
                BuyAndSale.FormKalaList f = new BuyAndSale.FormKalaList(Guid.Empty, new Guid(cmbInv.SelectedValue.ToString()), false, "", 0, Guid.Empty, Guid.Empty, "", false);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    System.Collections.Generic.List<SecondaryUnitsModel> LstSec = Inventory.Data.SecondaryUnitsDAL.SelectByGKalaID(f.KalaSelect.GKalaID);
                    SecondaryUnitsModel Sec = new SecondaryUnitsModel();
                    if (LstSec.Count > 0) Sec = LstSec[0];
                    // Keeps txtKalaNo, the custom editor for this column, in step with the chosen
                    // item number.
                    txtKalaNo.Text = f.KalaSelect.KalaNo;

                    // Cell values are set on the grid for both new and committed rows. The amount
                    // is reset to 0, so IsValidDetail rejects the row until an amount is entered.
                    GrdDetail.SetValue("GKalaID", f.KalaSelect.GKalaID);
                    GrdDetail.SetValue("KalaNo", f.KalaSelect.KalaNo);
                    GrdDetail.SetValue("KalaName", f.KalaSelect.KalaName);
                    GrdDetail.SetValue("Vahed1", f.KalaSelect.vahed1);
                    GrdDetail.SetValue("OrderAmount", 0);

                    // For a committed row, the bound model is also written directly and the grid
                    // is refetched so it shows the model's values.
                    if (GrdDetail.CurrentRow.RowType == RowType.Record)
                    {
                        ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).GKalaID = f.KalaSelect.GKalaID;
                        ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).KalaName = f.KalaSelect.KalaName;
                        ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).Vahed1 = f.KalaSelect.vahed1;
                        ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).KalaNo = f.KalaSelect.KalaNo;
                        ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).OrderAmount = 0;
                        GrdDetail.Refetch();
                    }
                    // ProductionOrderDetail becomes an empty model. A following takmil edit on a
                    // committed row then starts from that model's TakmilDetail rather than the
                    // row's own detail.
                    ProductionOrderDetail = new ProductionOrderDetailModel();
                }
            }
            else if (GrdDetail.CurrentColumn.DataMember == "ProductionNo")//تولید
            {
                // Production picker opened with m_SoftwareType. A new row gets the values as
                // cells; a committed row gets them on its bound model, followed by a refetch.
                FormLovProduction f = new FormLovProduction(m_SoftwareType, false);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    if (GrdDetail.CurrentRow.RowType == RowType.NewRecord)
                    {
                        txtKalaNo.Text = f.Production.ProductionNo;

                        GrdDetail.SetValue("GProductionID", f.Production.GProductionId);
                        GrdDetail.SetValue("ProductionNo", f.Production.ProductionNo);
                        GrdDetail.SetValue("ProductionDate", f.Production.ShamsiProductionDate);
                    }
                    else
                    {
                        ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).GProductionID = f.Production.GProductionId;
                        ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).ProductionNo = f.Production.ProductionNo;
                        ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).ProductionDate = f.Production.ShamsiProductionDate;
                        GrdDetail.Refetch();

                    }
                }
            }
            else if (GrdDetail.CurrentColumn.DataMember == "ProductionOrderStatusCode")
            {
                // A takmil edit needs an item id on the row first.
                if (GrdDetail.GetValue("GKalaID") == null || new Guid(GrdDetail.GetValue("GKalaID").ToString()) == Guid.Empty)
                    return;
                string KalaNo = GrdDetail.GetValue("KalaNo").ToString();
                string KalaName = GrdDetail.GetValue("KalaName").ToString();
                // The dialog opens in Insert mode unless this form is in View mode.
                BuyAndSale.FormMode mode = BuyAndSale.FormMode.Insert;

                if (_showFormMode == FormMode.View)
                    mode = BuyAndSale.FormMode.View;
                // For a committed row, the ProductionOrderDetail field is used as set by
                // PositionChanged or reset by an item pick. For the new row, the binding source's
                // current object is used.
                if (GrdDetail.CurrentRow.RowType == RowType.Record)
                {
                    if (ProductionOrderDetail == null)
                        ProductionOrderDetail = new ProductionOrderDetailModel();
                }
                else
                    ProductionOrderDetail = ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current);

                BuyAndSale.FormTakmilDetail f = new BuyAndSale.FormTakmilDetail(KalaNo, KalaName, ProductionOrderDetail.TakmilDetail, mode, (int)BuyAndSale.TakmilDetailOperKindCode.ProductionOrder);
                if (f.ShowDialog() == DialogResult.OK)
                {
                    // A fresh object receives C0001 through C0026 from the dialog's result and is
                    // then marked Detail.
                    ProductionOrderDetail.TakmilDetail = new BuyAndSale.Entity.TakmilDetailModel();

                    ProductionOrderDetail.TakmilDetail.C0001 = f.m_TakmilDetails.C0001;
                    ProductionOrderDetail.TakmilDetail.C0002 = f.m_TakmilDetails.C0002;
                    ProductionOrderDetail.TakmilDetail.C0003 = f.m_TakmilDetails.C0003;
                    ProductionOrderDetail.TakmilDetail.C0004 = f.m_TakmilDetails.C0004;
                    ProductionOrderDetail.TakmilDetail.C0005 = f.m_TakmilDetails.C0005;
                    ProductionOrderDetail.TakmilDetail.C0006 = f.m_TakmilDetails.C0006;
                    ProductionOrderDetail.TakmilDetail.C0007 = f.m_TakmilDetails.C0007;
                    ProductionOrderDetail.TakmilDetail.C0008 = f.m_TakmilDetails.C0008;
                    ProductionOrderDetail.TakmilDetail.C0009 = f.m_TakmilDetails.C0009;
                    ProductionOrderDetail.TakmilDetail.C0010 = f.m_TakmilDetails.C0010;
                    ProductionOrderDetail.TakmilDetail.C0011 = f.m_TakmilDetails.C0011;
                    ProductionOrderDetail.TakmilDetail.C0012 = f.m_TakmilDetails.C0012;
                    ProductionOrderDetail.TakmilDetail.C0013 = f.m_TakmilDetails.C0013;
                    ProductionOrderDetail.TakmilDetail.C0014 = f.m_TakmilDetails.C0014;
                    ProductionOrderDetail.TakmilDetail.C0015 = f.m_TakmilDetails.C0015;
                    ProductionOrderDetail.TakmilDetail.C0016 = f.m_TakmilDetails.C0016;
                    ProductionOrderDetail.TakmilDetail.C0017 = f.m_TakmilDetails.C0017;
                    ProductionOrderDetail.TakmilDetail.C0018 = f.m_TakmilDetails.C0018;
                    ProductionOrderDetail.TakmilDetail.C0019 = f.m_TakmilDetails.C0019;
                    ProductionOrderDetail.TakmilDetail.C0020 = f.m_TakmilDetails.C0020;
                    ProductionOrderDetail.TakmilDetail.C0021 = f.m_TakmilDetails.C0021;
                    ProductionOrderDetail.TakmilDetail.C0022 = f.m_TakmilDetails.C0022;
                    ProductionOrderDetail.TakmilDetail.C0023 = f.m_TakmilDetails.C0023;
                    ProductionOrderDetail.TakmilDetail.C0024 = f.m_TakmilDetails.C0024;
                    ProductionOrderDetail.TakmilDetail.C0025 = f.m_TakmilDetails.C0025;
                    ProductionOrderDetail.TakmilDetail.C0026 = f.m_TakmilDetails.C0026;
                    ProductionOrderDetail.TakmilDetail.MasterDetailKind = (byte)BuyAndSale.TakmilDetailMasterDetailKind.Detail;



                    // Only committed rows write the new detail onto the current bound model. For
                    // the new row, ProductionOrderDetail is already that current object.
                    if (GrdDetail.CurrentRow.RowType == RowType.Record)
                        ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).TakmilDetail = ProductionOrderDetail.TakmilDetail;
                }
            }
        }

        /// <summary>
        /// Runs when a custom edit closes. It compares the hidden box's text with the cell value
        /// and acts only when they differ; with no warehouse selected it only shows the warning.
        /// </summary>
        private void GrdDetail_EndCustomEdit(object sender, EndCustomEditEventArgs e)
        {

            if (cmbInv.Text == "")
            {
                DORSANEX.CommonLibrary.FMessageBox.Show("انبار مشخص نشده است", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (e.Column.DataMember == "KalaNo")
            {
                // A null cell while txtKalaNo has text counts as empty, so the comparison below
                // sees a change. A null cell with an empty box means nothing was entered, and the
                // method returns.
                if (e.Value == null)
                    if (txtKalaNo.Text != string.Empty)
                        e.Value = string.Empty;
                    else
                        return;
                // Example: an empty cell and a typed "A12" differ, so the cell takes "A12" and the
                // item is looked up by that trimmed number within AHelper.GuCode.
                if (txtKalaNo.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    e.DataChanged = true;
                    e.Value = txtKalaNo.Text;
                    KalaModel kalaModel = Inventory.Data.KalaDAL.SelectByKalaNo(txtKalaNo.Text.Trim(), AHelper.GuCode);
                    // For an unknown number, the id is cleared to Guid.Empty so IsValidDetail
                    // rejects the row, and the name cell shows a not-found message.
                    if (kalaModel == null)
                    {
                        e.Row.Cells["GKalaID"].Value = Guid.Empty;
                        e.Row.Cells["KalaName"].Value = "کالا پیدا نشد"; ;
                        e.Row.Cells["Vahed1"].Value = "";

                    }
                    else
                    {
                        System.Collections.Generic.List<SecondaryUnitsModel> LstSec = Inventory.Data.SecondaryUnitsDAL.SelectByGKalaID(kalaModel.GKalaID);
                        SecondaryUnitsModel Sec = new SecondaryUnitsModel();
                        if (LstSec.Count > 0) Sec = LstSec[0];
                        e.Row.Cells["GKalaID"].Value = kalaModel.GKalaID;
                        e.Row.Cells["KalaNo"].Value = kalaModel.KalaNo;
                        e.Row.Cells["KalaName"].Value = kalaModel.KalaName;
                        e.Row.Cells["Vahed1"].Value = kalaModel.vahed1;
                        // A found item resets the amount to 0. For a committed row, the same
                        // values are mirrored onto the bound model.
                        e.Row.Cells["OrderAmount"].Value = 0;
                        if (GrdDetail.CurrentRow.RowType == RowType.Record)
                        {
                            ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).GKalaID = kalaModel.GKalaID;
                            ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).KalaNo = kalaModel.KalaNo;
                            ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).KalaName = kalaModel.KalaName;
                            ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).Vahed1 = kalaModel.vahed1;
                            ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).OrderAmount = 0;

                        }
                        ProductionOrderDetail = new ProductionOrderDetailModel();
                    }
                }
            }
            else if (e.Column.DataMember == "ProductionNo")
            {
                // Same null handling as the KalaNo branch, again using txtKalaNo, which serves
                // both columns.
                if (e.Value == null)
                    if (txtKalaNo.Text != string.Empty)
                        e.Value = string.Empty;
                    else
                        return;
                if (txtKalaNo.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    e.DataChanged = true;
                    e.Value = txtKalaNo.Text;
                    // The production is looked up by number within CGolobalValue.year. If it is
                    // not found, the id, number and date are cleared on the cells and, for a
                    // committed row, on the model.
                    ProductionModel production = ProductionDAL.SelectByProductionNo(txtKalaNo.Text.Trim(), CGolobalValue.year);
                    if (production == null)
                    {
                        e.Row.Cells["GProductionID"].Value = Guid.Empty;
                        e.Row.Cells["ProductionNo"].Value = "";
                        e.Row.Cells["ProductionDate"].Value = "";
                        if (GrdDetail.CurrentRow.RowType == RowType.Record)
                        {
                            ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).GProductionID = Guid.Empty;
                            ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).ProductionNo = "";
                            ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).ProductionDate = "";
                        }

                    }
                    else
                    {
                        e.Row.Cells["GProductionID"].Value = production.GProductionId;
                        e.Row.Cells["ProductionNo"].Value = production.ProductionNo;
                        e.Row.Cells["ProductionDate"].Value = production.ShamsiProductionDate;
                        if (GrdDetail.CurrentRow.RowType == RowType.Record)
                        {
                            ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).GProductionID = production.GProductionId;
                            ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).ProductionNo = production.ProductionNo;
                            ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).ProductionDate = production.ShamsiProductionDate;
                        }
                    }
                }
            }

            else
            {
                // Every other column passes through the txtTahvilDate null check, but only
                // OrderTahvilDate copies text back into the cell.
                if (e.Value == null)
                    if (txtTahvilDate.Text != string.Empty)
                        e.Value = string.Empty;
                    else
                        return;
                if (e.Column.DataMember == "OrderTahvilDate")
                {
                    // The typed date replaces the cell value only when it differs.
                    if (txtTahvilDate.Text.CompareTo(e.Value.ToString()) != 0)
                    {
                        e.DataChanged = true;
                        e.Value = txtTahvilDate.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Supplies a hidden text box as the editor for three columns: txtKalaNo for KalaNo and
        /// ProductionNo, and txtTahvilDate for OrderTahvilDate.
        /// </summary>
        private void GrdDetail_InitCustomEdit(object sender, InitCustomEditEventArgs e)
        {
            if (e.Column.DataMember == "KalaNo")
            {
                // If a keystroke opened the editor, the text becomes that character with the caret
                // after it. Otherwise the cell's current value is loaded and fully selected.
                if (e.EditChar != 0 && !txtKalaNo.ReadOnly)
                {
                    txtKalaNo.Text = e.EditChar.ToString();
                    txtKalaNo.SelectionStart = txtKalaNo.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtKalaNo.Text = string.Empty;
                    else
                        txtKalaNo.Text = e.Value.ToString();
                    txtKalaNo.SelectionLength = txtKalaNo.Text.Length;
                }

                e.EditControl = txtKalaNo;
            }
            if (e.Column.DataMember == "ProductionNo")
            {
                if (e.EditChar != 0 && !txtKalaNo.ReadOnly)
                {
                    txtKalaNo.Text = e.EditChar.ToString();
                    txtKalaNo.SelectionStart = txtKalaNo.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtKalaNo.Text = string.Empty;
                    else
                        txtKalaNo.Text = e.Value.ToString();
                    txtKalaNo.SelectionLength = txtKalaNo.Text.Length;
                }

                e.EditControl = txtKalaNo;
            }
            if (e.Column.DataMember == "OrderTahvilDate")
            {
                if (e.EditChar != 0 && !txtTahvilDate.ReadOnly)
                {
                    txtTahvilDate.Text = e.EditChar.ToString();
                    txtTahvilDate.SelectionStart = txtTahvilDate.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtTahvilDate.Text = string.Empty;
                    else
                        txtTahvilDate.Text = e.Value.ToString();
                    txtTahvilDate.SelectionLength = txtTahvilDate.Text.Length;
                }

                e.EditControl = txtTahvilDate;
            }
        }

        private void GrdDetail_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 in the grid acts like the current column's button. The handler takes its column
            // from GrdDetail.CurrentColumn, so passing null arguments is enough.
            if (e.KeyCode == Keys.F3)
                GrdDetail_ColumnButtonClick(null, null);
        }


        private void txtOrderDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Keystroke filtering is left to CFormTools.ChekDate, which receives sender and e by
            // reference.
            Commponet.MRM.CFormTools.ChekDate(ref sender, ref e);

        }

        private void txtTahvilDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            Commponet.MRM.CFormTools.ChekDate(ref sender, ref e);
        }

        private void btnTakmili_Click(object sender, EventArgs e)
        {
            // Header takmil editing uses Insert mode unless the form is in View mode.
            BuyAndSale.FormMode mode = BuyAndSale.FormMode.Insert;

            if (_showFormMode == FormMode.View)
                mode = BuyAndSale.FormMode.View;
            
            // The order number and customer name are passed as captions, together with the current
            // MasterTakmilDetail.
            BuyAndSale.FormTakmilDetail f = new BuyAndSale.FormTakmilDetail(txtOrderNo.Text, txtCustName.Text, this.MasterTakmilDetail, mode, (int)BuyAndSale.TakmilDetailOperKindCode.ProductionOrder);
            if (f.ShowDialog() == DialogResult.OK)
            {
                // The dialog's result object replaces the master detail, which btnSave_Click marks
                // as Master when saving.
                this.MasterTakmilDetail = f.m_TakmilDetails;
            }
        }

        private void FormProductionOrder_Load(object sender, EventArgs e)
        {
            // The form is placed at the top-left corner and sized to the primary screen's working
            // area.
            Location = new Point(0, 0);
            this.Size = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;
            // TakmilDetail starts as an empty model, so a row added before any line was current
            // still gets a non-null detail.
            this.TakmilDetail = new BuyAndSale.Entity.TakmilDetailModel();
            // The handler is subscribed here, after InitForm has loaded the lines. The direct call
            // then points ProductionOrderDetail at the current line.
            ProductionOrderDetailBS.PositionChanged += new System.EventHandler(ProductionOrderDetailBS_PositionChanged);
            ProductionOrderDetailBS_PositionChanged(null, null);
        }

        /// <summary>
        /// When the current line changes, the takmil detail of the line that was current is kept in
        /// TakmilDetail. ProductionOrderDetail then moves to the new current line, or to an empty
        /// model if there are no lines.
        /// </summary>
        void ProductionOrderDetailBS_PositionChanged(object sender, EventArgs e)
        {
            if (ProductionOrderDetail != null)
            {
                TakmilDetail = ProductionOrderDetail.TakmilDetail;
            }
            ProductionOrderDetail = new ProductionOrderDetailModel();

            if (ProductionOrderDetailBS.Count == 0)
                return;

            ProductionOrderDetail = ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current);

        }
        #endregion 

        /// <summary>
        /// A new grid row takes over TakmilDetail, the detail of the line that was current before
        /// it, so btnSave_Click finds a detail on it.
        /// </summary>
        private void GrdDetail_RecordAdded(object sender, EventArgs e)
        {
            ((ProductionOrderDetailModel)ProductionOrderDetailBS.Current).TakmilDetail = this.TakmilDetail;
        }

        private void GrdDetail_RecordsDeleted(object sender, EventArgs e)
        {
            // Refetch redraws the grid from the binding source after rows are removed.
            GrdDetail.Refetch();
        }

        /// <summary>
        /// Unlinking sets the Tag to Guid.Empty rather than null, so btnSave_Click writes an empty
        /// sale request id. Lines are cleared only if the user answers yes.
        /// </summary>
        private void btnDelSaleReq_Click(object sender, EventArgs e)
        {
            txtSaleOrderNo.Text = "";
            txtSaleOrderNo.Tag = Guid.Empty;
            txtSaleReqName.Text = "";
            if (ProductionOrderDetailBS.Count>0)
            if (FMessageBox.Show("جدول کالاها خالی شود؟", "سوال", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                ProductionOrderDetailBS.Clear();
            // Because the Tag is now Guid.Empty, CheckSaleRequest does not lock the grid, and
            // under Argess it reopens it.
            CheckSaleRequest();
        }

        private void btnVcp1_Click(object sender, EventArgs e)
        {
            // The chosen center/project's GID goes into the Tag, with its sub-detail code and name
            // shown.
            FormLovCenterProject f = new FormLovCenterProject();
            if (f.ShowDialog() == DialogResult.OK)
            {
                txtVcpCode1.Tag = f.CurrentCenterProject.GID;
                txtVcpCode1.Text = f.CurrentCenterProject.SubDetailCode;
                txtVcpName1.Text = f.CurrentCenterProject.SubDetailName;
            }
        }

        private void btnVcp2_Click(object sender, EventArgs e)
        {

            FormLovCenterProject f = new FormLovCenterProject();
            if (f.ShowDialog() == DialogResult.OK)
            {
                txtVcpCode2.Tag = f.CurrentCenterProject.GID;
                txtVcpCode2.Text = f.CurrentCenterProject.SubDetailCode;
                txtVcpName2.Text = f.CurrentCenterProject.SubDetailName;
            }
        }

        private void btnMasrafUnit_Click(object sender, EventArgs e)
        {

            // Consumption-unit list opened in View mode with the current system type. Its id, code
            // and name fill the picker fields.
            FormMasrafUnitMain f = new FormMasrafUnitMain(AHelper.SystemType, InventoryWin.FormMode.View);
            if (f.ShowDialog() == DialogResult.OK)
            {
                txtMasrafUnitCode.Tag = f.MasrafUnit.MasrafUnitId;
                txtMasrafUnitCode.Text = f.MasrafUnit.MasrafUnitCode;
                txtMasrafUnitName.Text = f.MasrafUnit.MasrafUnitName;
            }
        }

        /// <summary>
        /// Clearing sets the Tag to Guid.Empty rather than null, so btnSave_Click writes Guid.Empty
        /// into CenterProjectId1 and onto every line.
        /// </summary>
        private void btnDelVcp1_Click(object sender, EventArgs e)
        {
            txtVcpCode1.Tag = Guid.Empty;
            txtVcpCode1.Text = "";
            txtVcpName1.Text = "";
        }

        /// <summary>
        /// Same as the first center/project, for CenterProjectId2.
        /// </summary>
        private void btnDelVcp2_Click(object sender, EventArgs e)
        {
            txtVcpCode2.Tag = Guid.Empty;
            txtVcpCode2.Text = "";
            txtVcpName2.Text = "";
        }

        /// <summary>
        /// The Guid.Empty Tag makes btnSave_Click store an empty MasrafUnitId for the header and
        /// all lines.
        /// </summary>
        private void btnDelMasrafUnit_Click(object sender, EventArgs e)
        {
         
            txtMasrafUnitCode.Tag = Guid.Empty;
            txtMasrafUnitName.Text = "";
            txtMasrafUnitCode.Text = "";
        }

        /// <summary>
        /// With txtFPCNo empty, btnSave_Click skips the id parse and stores only the empty number
        /// and name.
        /// </summary>
        private void btnDelFPC_Click(object sender, EventArgs e)
        {
            txtFPCNo.Text = "";
            txtFPCNo.Tag = Guid.Empty;
            txtFPCName.Text = "";
        }

    }
}
