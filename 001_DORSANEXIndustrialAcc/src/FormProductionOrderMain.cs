/*
 * Lists production orders in an upper grid and the lines of the selected order in a lower grid,
 * and runs the toolbar actions on them. btnVakeshi_Click loads the whole order list from
 * ProductionOrderDAL, and each move of ProductionOrderBS reloads ProductionOrderDetailBS for the
 * current order. Add, edit, delete and view open FormProductionOrder in the matching FormMode,
 * while approve, btnEbtal and return change OrderStatusCode here and then reload the list. Edit,
 * delete, print, attach and the three status actions first re-read the order by
 * GProductionOrderId, so checks and output use stored data rather than the grid's copy. Status
 * moves from Shode to 2 on approval, from Shode to 3 through btnEbtal_Click, and from 2 back to
 * Shode on return.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BuyAndSale;
using BuyAndSale.Data;
using DORSANEX.CommonLibrary;
using DORSANEX.FastReports;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using Janus.Windows.GridEX;

#endregion

namespace DORSANEX.IndustrialAcc
{
    public partial class FormProductionOrderMain : frmBase
    {
        /// <summary>
        /// Controls and binding sources created and laid out by InitializeComponent in the designer
        /// part; grdProductionOrder binds to ProductionOrderBS and GrdProductionDetail to
        /// ProductionOrderDetailBS.
        /// </summary>
        private GridEX grdProductionOrder;
        private ToolStrip toolStrip1;
        private ToolStripButton btnAdd;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btnEdit;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btnDelete;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btnCancel;
        private BindingSource ProductionOrderBS;
        private ToolStripButton btnVakeshi;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripButton btnShow;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton btnPrint;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton btnExcel;
        private ToolStripSeparator toolStripSeparator8;
        private GridEX GrdProductionDetail;
        private BindingSource ProductionOrderDetailBS;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripButton1;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripDropDownButton btnOperation;
        private ToolStripMenuItem btnOk;
        private ToolStripMenuItem btnEbtal;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem btnReturnOK;
        private ToolStripButton btnHelp;
        private ToolStripSeparator toolStripSeparator11;

        public ProductionOrderModel CurrentProductionOrder { get; set; }

        /// <summary>
        /// The first load runs before PositionChanged is subscribed, so the direct handler call
        /// inside btnVakeshi_Click is what fills the detail grid for the first order; later reloads
        /// may also raise the subscribed handler.
        /// </summary>
        public FormProductionOrderMain()
        {
            InitializeComponent();
            btnVakeshi_Click(null, null);
            ProductionOrderBS.PositionChanged += ProductionOrderBS_PositionChanged;

        }
        /// <summary>
        /// Keeps the detail grid in step with the selected order: it fetches that order's lines by
        /// GProductionOrderId and calls Refetch so the grid redraws from the new list. It is also
        /// called directly with null arguments, which it never reads.
        /// </summary>
        void ProductionOrderBS_PositionChanged(object sender, EventArgs e)
        {
            // The details are cleared before the empty check, so an empty order list also leaves
            // the detail grid empty rather than showing the previous order's lines (nor is Current
            // read while Mono binds a new list, at position -1).
            ProductionOrderDetailBS.Clear();
            if (ProductionOrderBS.Count == 0 || ProductionOrderBS.Position < 0)
                return;
            ProductionOrderModel model = (ProductionOrderModel) ProductionOrderBS.Current;
            ProductionOrderDetailBS.DataSource=ProductionOrderDetailDAL.SelectByGProductionOrderId(model.GProductionOrderId);
            GrdProductionDetail.Refetch();
        }

        /// <summary>
        /// Requires Add access. The order is appended to the list only when the dialog returns OK,
        /// and the object appended is the dialog's ProductionOrder, not the empty model passed in.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Add))
                return;
            FormProductionOrder frm = new FormProductionOrder(FormMode.Insert, new ProductionOrderModel());
            if (frm.ShowDialog()==DialogResult.OK)
            {
                ProductionOrderBS.Add(frm.ProductionOrder);
            }
        }

        /// <summary>
        /// Requires Edit access and a non-empty list. The grid row's model is used only for its id;
        /// the order is re-read through ProductionOrderDAL.Select so the status check sees the
        /// stored value.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit))
                return;
            if (ProductionOrderBS.Count == 0)
                return;
            ProductionOrderModel model = (ProductionOrderModel) ProductionOrderBS.Current;
            model = ProductionOrderDAL.Select(model.GProductionOrderId);
            // Only an order with status Shode can be edited. The same rule holds for delete, approve
            // and cancel. Return from approval needs status 2.
            if (model.OrderStatusCode != (byte)Orderstatus.Shode)
            {
                FMessageBox.Show("این سفارش قابل ویرایش نمی باشد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;

            }
            FormProductionOrder frm = new FormProductionOrder(FormMode.Update, model);
            // After OK, each field of the dialog's result is copied onto the object already in the
            // list instead of replacing it, so the row keeps its place in ProductionOrderBS;
            // Refetch then redraws the grid from the changed object.
            if (frm.ShowDialog()==DialogResult.OK)
            {
                ((ProductionOrderModel) ProductionOrderBS.Current).AtfNo = frm.ProductionOrder.AtfNo;
                ((ProductionOrderModel) ProductionOrderBS.Current).CustName = frm.ProductionOrder.CustName;
                ((ProductionOrderModel) ProductionOrderBS.Current).CustNo = frm.ProductionOrder.CustNo;
                ((ProductionOrderModel) ProductionOrderBS.Current).FPCMasterNo = frm.ProductionOrder.FPCMasterNo;
                ((ProductionOrderModel) ProductionOrderBS.Current).GCustomerID = frm.ProductionOrder.GCustomerID;
                ((ProductionOrderModel) ProductionOrderBS.Current).GFPCMasterID = frm.ProductionOrder.GFPCMasterID;
                ((ProductionOrderModel) ProductionOrderBS.Current).GInvID = frm.ProductionOrder.GInvID;
                ((ProductionOrderModel) ProductionOrderBS.Current).GProductionOrderId = frm.ProductionOrder.GProductionOrderId;
                ((ProductionOrderModel) ProductionOrderBS.Current).GSaleRequestID = frm.ProductionOrder.GSaleRequestID;
                ((ProductionOrderModel) ProductionOrderBS.Current).InvName = frm.ProductionOrder.InvName;
                ((ProductionOrderModel) ProductionOrderBS.Current).OrderCreateTypeCode = frm.ProductionOrder.OrderCreateTypeCode;
                ((ProductionOrderModel) ProductionOrderBS.Current).OrderCreateTypeName = frm.ProductionOrder.OrderCreateTypeName;
                ((ProductionOrderModel) ProductionOrderBS.Current).GInvID = frm.ProductionOrder.GInvID;
                ((ProductionOrderModel) ProductionOrderBS.Current).InvName = frm.ProductionOrder.InvName;
                ((ProductionOrderModel) ProductionOrderBS.Current).OrderDate = frm.ProductionOrder.OrderDate;
                ((ProductionOrderModel) ProductionOrderBS.Current).OrderDescription = frm.ProductionOrder.OrderDescription;
                ((ProductionOrderModel) ProductionOrderBS.Current).OrderNo = frm.ProductionOrder.OrderNo;
                ((ProductionOrderModel) ProductionOrderBS.Current).ProductionOrderId = frm.ProductionOrder.ProductionOrderId;
                ((ProductionOrderModel) ProductionOrderBS.Current).SaleRequestNo = frm.ProductionOrder.SaleRequestNo;
                ((ProductionOrderModel) ProductionOrderBS.Current).CreatedByName = frm.ProductionOrder.CreatedByName;
                ((ProductionOrderModel) ProductionOrderBS.Current).CreatedDate = frm.ProductionOrder.CreatedDate;
                ((ProductionOrderModel) ProductionOrderBS.Current).GCreatedBy = frm.ProductionOrder.GCreatedBy;
                ((ProductionOrderModel) ProductionOrderBS.Current).GirandeAddress = frm.ProductionOrder.GirandeAddress;
                ((ProductionOrderModel) ProductionOrderBS.Current).GirandeName = frm.ProductionOrder.GirandeName;
                ((ProductionOrderModel) ProductionOrderBS.Current).GirandePhone = frm.ProductionOrder.GirandePhone;

                ((ProductionOrderModel) ProductionOrderBS.Current).GLastUpdatedBy = frm.ProductionOrder.GLastUpdatedBy;
                ((ProductionOrderModel) ProductionOrderBS.Current).GOkBy = frm.ProductionOrder.GOkBy;
                ((ProductionOrderModel) ProductionOrderBS.Current).GReturnOkBy = frm.ProductionOrder.GReturnOkBy;
                ((ProductionOrderModel) ProductionOrderBS.Current).LastUpdateDate = frm.ProductionOrder.LastUpdateDate;
                ((ProductionOrderModel) ProductionOrderBS.Current).LastUpdatedByName = frm.ProductionOrder.LastUpdatedByName;
                ((ProductionOrderModel) ProductionOrderBS.Current).OkByName = frm.ProductionOrder.OkByName;
                ((ProductionOrderModel) ProductionOrderBS.Current).OkDate = frm.ProductionOrder.OkDate;
                ((ProductionOrderModel) ProductionOrderBS.Current).OrderStatusCode = frm.ProductionOrder.OrderStatusCode;
                ((ProductionOrderModel) ProductionOrderBS.Current).OrderStatusName = frm.ProductionOrder.OrderStatusName;
                ((ProductionOrderModel) ProductionOrderBS.Current).OrderTypeCode = frm.ProductionOrder.OrderTypeCode;
                ((ProductionOrderModel) ProductionOrderBS.Current).OrderTypeName = frm.ProductionOrder.OrderTypeName;
                ((ProductionOrderModel) ProductionOrderBS.Current).ReturnOkByName = frm.ProductionOrder.ReturnOkByName;
                ((ProductionOrderModel) ProductionOrderBS.Current).ReturnOkDate = frm.ProductionOrder.ReturnOkDate;
                ((ProductionOrderModel) ProductionOrderBS.Current).GEbtalBy = frm.ProductionOrder.GEbtalBy;
                ((ProductionOrderModel) ProductionOrderBS.Current).EbtalByName = frm.ProductionOrder.EbtalByName;
                ((ProductionOrderModel) ProductionOrderBS.Current).EbtalDate = frm.ProductionOrder.EbtalDate;

                grdProductionOrder.Refetch();
            }
        }

        /// <summary>
        /// Same empty-list and status checks as edit, gated by Delete access. The dialog in Delete
        /// mode receives the re-read model, and the row leaves the list only when the dialog
        /// returns OK.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Delete))
                return;
            if (ProductionOrderBS.Count == 0)
                return;
            ProductionOrderModel model = (ProductionOrderModel) ProductionOrderBS.Current;
            model = ProductionOrderDAL.Select(model.GProductionOrderId);
            if (model.OrderStatusCode != (byte)Orderstatus.Shode)
            {
                FMessageBox.Show("این سفارش قابل حذف نمی باشد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;

            }
            FormProductionOrder frm = new FormProductionOrder(FormMode.Delete, model);
            if (frm.ShowDialog()==DialogResult.OK)
            {
                ProductionOrderBS.RemoveCurrent();
                grdProductionOrder.Refetch();
            }
        }

        /// <summary>
        /// Closes with DialogResult.Cancel, so a caller that opened this form with ShowDialog sees
        /// Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Maps keys to the toolbar actions, matching the F-key tooltips set on the buttons, and
        /// Escape closes the form. Each handler is called with null arguments, which none of them
        /// read.
        /// </summary>
        private void FormFormulaMain_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    btnCancel_Click(null, null);
                    break;
                case Keys.F4:
                    btnAdd_Click(null, null);
                    break;
                case Keys.F6:
                    btnEdit_Click(null, null);
                    break;
                case Keys.F8:
                    btnDelete_Click(null, null);
                    break;
                case Keys.F7:
                    btnPrint_Click(null, null);
                    break;
                case Keys.F10:
                    btnShow_Click(null, null);
                    break;
                case Keys.F5:
                    break;
                case Keys.F9:
                    break;
            }
        }

        /// <summary>
        /// The form's Tag, set in the designer, is the key passed to CGolobalValue.SetUserAccess,
        /// and the result is kept in BtnAccess. Both grids then go through AHelper.FarsiBuilt.
        /// </summary>
        private void FormProductionOrderMain_Load(object sender, EventArgs e)
        {
            BtnAccess = CGolobalValue.SetUserAccess(Tag.ToString());
            AHelper.FarsiBuilt(GrdProductionDetail);
            AHelper.FarsiBuilt(this.grdProductionOrder);
        }

        /// <summary>
        /// Replaces the binding's data source with a fresh copy of all orders, then calls the
        /// position handler directly so the detail grid matches the new current order even when the
        /// position index stays the same. The approve, btnEbtal and return handlers call this to
        /// show their new status.
        /// </summary>
        private void btnVakeshi_Click(object sender, EventArgs e)
        {
            ProductionOrderBS.DataSource=ProductionOrderDAL.SelectAll();
            ProductionOrderBS_PositionChanged(null,null);
        }

        /// <summary>
        /// Opens the selected order in View mode with no access check and without re-reading it, so
        /// the dialog gets the grid's copy of the order.
        /// </summary>
        private void btnShow_Click(object sender, EventArgs e)
        {
            if (ProductionOrderBS.Count == 0)
                return;
            ProductionOrderModel model = (ProductionOrderModel)ProductionOrderBS.Current;
            FormProductionOrder frm = new FormProductionOrder(FormMode.View, model);
            frm.ShowDialog();
        }

        /// <summary>
        /// Requires Print access and a non-empty list. Builds one DataSet for the report: the order
        /// table from ProductionOrderDAL.SelectForPrint plus the detail table, each renamed before
        /// the report form is created.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print))
                return;
            if (ProductionOrderBS.Count == 0)
                return;
            var param = SetReportParameters();
            param.AddRange(BuyAndSale.CGolobalValue.GetTakmilReportHeader());
            ProductionOrderModel model = (ProductionOrderModel)ProductionOrderBS.Current;
            model=ProductionOrderDAL.Select(model.GProductionOrderId);
            var report = ProductionOrderDAL.SelectForPrint(model.GProductionOrderId);
            report.Tables[0].TableName = "سفارش تولید";
            var details = ProductionOrderDetailDAL.SelectForPrint(model.GProductionOrderId);
            details.Tables[0].TableName = "جزئیات سفارش";
            // Copy is needed because a DataTable that already belongs to one DataSet cannot be
            // added to another; adding details.Tables[0] itself would throw.
            report.Tables.Add(details.Tables[0].Copy());
            // The layout is ProductionOrder.frx under ReportPath; the parameters are those from
            // SetReportParameters followed by the header entries from
            // CGolobalValue.GetTakmilReportHeader.
            FormFastReport rep = new FormFastReport(report, ReportPath + "ProductionOrder.frx", param, LogoPath, "");
            rep.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            rep.Dispose();


        }

        /// <summary>
        /// Export shares the Print right and passes ExportMode.AllRows for the order grid only; the
        /// detail grid is not exported.
        /// </summary>
        private void btnExcel_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Print))
                return;
            CreateXLSFile("ProductionOrderMain.Xls", grdProductionOrder, ExportMode.AllRows);
        }

        /// <summary>
        /// Attachment button, gated by Edit access and a non-empty list, working on the re-read
        /// order.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (!UserHasAccess(UserButtonAccess.Edit))
                return;
            if (ProductionOrderBS.Count == 0)
                return;
            ProductionOrderModel model = (ProductionOrderModel)ProductionOrderBS.Current;
            model = ProductionOrderDAL.Select(model.GProductionOrderId);
            // The attachment form is loaded at run time from DORSANEX.General.Attachments.dll in
            // the startup folder. The argument array must match one of its constructors in this
            // order: order id, OrderNo, AtfNo, OrderDescription, CGolobalValue.CompName and
            // FormMode.Add. A missing file, a missing type (GetType returns null) or no matching
            // constructor ends in an exception from LoadFile or CreateInstance.
            System.Reflection.Assembly Asm = System.Reflection.Assembly.LoadFile(Application.StartupPath + "\\DORSANEX.General.Attachments.dll");
            Type type = Asm.GetType("DORSANEX.General.Attachments.frmAttachedFiles");
            Form objFrm = (Form)Activator.CreateInstance(type, new Object[] { model.GProductionOrderId, model.OrderNo, model.AtfNo, model.OrderDescription, CGolobalValue.CompName,FormMode.Add });
            if (objFrm != null) { objFrm.ShowDialog(); objFrm.Dispose(); }
        }

        /// <summary>
        /// Here the empty-list check comes before the access check, the reverse of edit and delete,
        /// so an empty list returns before UserHasAccess is called.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (ProductionOrderBS.Count == 0)
                return;
            if (!UserHasAccess(UserButtonAccess.OK))
                return;
            ProductionOrderModel model = (ProductionOrderModel)ProductionOrderBS.Current;
            model = ProductionOrderDAL.Select(model.GProductionOrderId);

            // Only a stored status of Shode may be approved; the re-read model guards against a
            // status changed since the list was loaded.
            if (model.OrderStatusCode != (byte)Orderstatus.Shode)
            {
                FMessageBox.Show("این سفارش قابل تائید نمی باشد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;

            }

            // Status 2 is the value btnReturnOK_Click requires. The approver is
            // CGolobalValue.GUCode and the date is the current time passed through
            // AHelper.ToShamsi.
            model.OrderStatusCode = 2;
            model.GOkBy = CGolobalValue.GUCode;
            model.OkDate = AHelper.ToShamsi(DateTime.Now);
            ProductionOrderDAL.Update(model);
            FMessageBox.Show("سفارش انتخاب شده با موفقیت تائید شد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Reloading the whole list shows the new status in the grid and refreshes the detail
            // grid.
            btnVakeshi_Click(null, null);
        }

        /// <summary>
        /// Requires a non-empty list, Ebtal access and a stored status of Shode, checked in the
        /// same order as approval.
        /// </summary>
        private void btnEbtal_Click(object sender, EventArgs e)
        {
            if (ProductionOrderBS.Count == 0)
                return;
            if (!UserHasAccess(UserButtonAccess.Ebtal))
                return;
            ProductionOrderModel model = (ProductionOrderModel)ProductionOrderBS.Current;
            model = ProductionOrderDAL.Select(model.GProductionOrderId);

            if (model.OrderStatusCode != (byte)Orderstatus.Shode)
            {
                FMessageBox.Show("این سفارش قابل ابطال نمی باشد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;

            }
            // The linked sale request (GSaleRequestID) is set to status 3 with the current user
            // and a note containing OrderNo before the order itself gets status 3. These are two
            // separate DAL calls, so the sale request change is already made if the order update
            // then throws.
            SaleRequestMasterDAL.UpdateStatus(model.GSaleRequestID, 3, CGolobalValue.GUCode,
                "ابطال سفارش تولید شماره " + model.OrderNo);
            model.OrderStatusCode = 3;
            model.GEbtalBy = CGolobalValue.GUCode;
            model.EbtalDate = AHelper.ToShamsi(DateTime.Now);
            ProductionOrderDAL.Update(model);
            
            FMessageBox.Show("سفارش انتخاب شده با موفقیت ابطال شد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Information);
            btnVakeshi_Click(null, null);
        }

        /// <summary>
        /// Return from approval is gated by the FinalSanad access right and accepts only status 2,
        /// the value btnOK_Click sets.
        /// </summary>
        private void btnReturnOK_Click(object sender, EventArgs e)
        {
            if (ProductionOrderBS.Count == 0)
                return;
            if (!UserHasAccess(UserButtonAccess.FinalSanad))
                return;
            ProductionOrderModel model = (ProductionOrderModel)ProductionOrderBS.Current;
            model = ProductionOrderDAL.Select(model.GProductionOrderId);

            if (model.OrderStatusCode != 2)
            {
                FMessageBox.Show("این سفارش قابل برگشت از تائید نمی باشد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;

            }

            // Status goes back to Shode, which makes the order editable, deletable and approvable
            // again; the return user and date are recorded, and GOkBy and OkDate are left as they
            // were.
            model.OrderStatusCode = (byte)Orderstatus.Shode;
            model.GReturnOkBy = CGolobalValue.GUCode;
            model.ReturnOkDate = AHelper.ToShamsi(DateTime.Now);
            ProductionOrderDAL.Update(model);
            FMessageBox.Show("سفارش انتخاب شده با موفقیت موقت شد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Information);
            btnVakeshi_Click(null, null);
        }

        /// <summary>
        /// Opens help for this form, keyed by the same Tag used for access rights in the Load
        /// handler.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            AHelper.Help(Tag);
        }
    }
}
