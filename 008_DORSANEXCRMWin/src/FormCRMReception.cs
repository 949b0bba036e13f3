/*
 * Edits one reception record and its detail rows in a single dialog, in insert, update, delete or
 * view mode. The constructor stores the mode and the record, and InitForm reloads the record from
 * the database and locks controls as the mode requires. Header and customer fields are text boxes
 * whose Tag holds the related Guid. Detail rows sit in a BindingSource shown in a grid, whose
 * lookup dialogs and two shared editor text boxes fill defect, item, serial and date cells.
 * btnSave_Click validates, copies every field and row back into CurrentCRMReception, then saves
 * through CRMReceptionBLL or deletes through the DAL classes, and sets DialogResult to OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using Janus.Windows.GridEX;
using BuyAndSale;
using Inventory;
using Commponet.MRM;
using DORSANEX.Bussiness;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using DORSANEX.CommonLibrary;


namespace DORSANEX.CRM.Win
{
    /// <summary>
    /// Dialog form over frmBase. A caller builds it with a mode and a record, shows it, and on
    /// DialogResult.OK reads CurrentCRMReception, which holds the saved values and, after an
    /// insert, the new GCRMReceptionID.
    /// </summary>
    public class FormCRMReception : frmBase
    {

        /// <summary>
        /// The record the form works on. In every mode except Insert it is replaced by a fresh
        /// database copy, so the caller's object only needs to carry GCRMReceptionID. In Insert the
        /// caller's instance is filled and saved, so it must already have a non-null
        /// LstCRMReceptionDetail.
        /// </summary>
        public CRMReceptionModel CurrentCRMReception;
        /// <summary>
        /// Set once in the constructor. It decides how InitForm prepares the controls, what
        /// btnSave_Click and Save do, and whether F5 may save.
        /// </summary>
        private FormMode m_ShowFormMode;
        private TextBox txtNo;
        private Label label1;
        private TextBox txtDate;
        private Label label4;
        private GridEX grdCRMReceptionDetail;
        private GroupBox groupBox2;
        private Button btnCancel;
        private Button btnSave;
        private BindingSource CRMReceptionDetailBS;
        /// <summary>
        /// Shared custom editor for the grid's DefectCode, KalaNo and SerialNo cells.
        /// InitCustomEdit seeds it, and EndCustomEdit reads it back and looks the typed code up.
        /// </summary>
        private TextBox txtServiceCode;
        private Label label5;
        private TextBox txtAtfNo;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private CheckBox ChkNeedInstall;
        private Button btnStatus;
        private TextBox txtStatusName;
        private Label label6;
        private TextBox txtCustomerAddress;
        private Label label17;
        private TextBox txtCustomerName;
        private Label label14;
        private TextBox txtCustomerPhone;
        private TextBox txtCustNo;
        private Label label16;
        private Label label12;
        private TextBox txtCustName;
        private Button btnCust;
        private Label label15;
        private TextBox txtCustomerMobile;
        private TextBox txtDescription;
        private Label label19;
        /// <summary>
        /// Shared custom editor for the grid's WarrantyExpireDate and EstimatedDate cells. It is
        /// wired to the same date key filter as txtDate.
        /// </summary>
        private TextBox txtWarrantyDate;
        private IContainer components = null;
        private TextBox txtExitDate;
        private Label label2;

        /// <summary>
        /// InitializeComponent must run first, because InitForm writes to controls and to the
        /// BindingSource it creates.
        /// </summary>
        public FormCRMReception(FormMode fMode, CRMReceptionModel CRMReceptionE)
        {
            InitializeComponent();

            m_ShowFormMode = fMode;
            CurrentCRMReception = CRMReceptionE;
            InitForm();
        }

        /// <summary>
        /// Delete and Show run UpdateInitForm before locking, so the user sees the stored record
        /// before deleting or viewing it. A mode outside these four cases leaves the controls as
        /// the designer built them.
        /// </summary>
        private void InitForm()
        {
            switch (m_ShowFormMode)
            {
                case FormMode.Insert:
                    InsertInitForm();
                    break;

                case FormMode.Update:
                    UpdateInitForm();
                    break;

                case FormMode.Delete:
                    UpdateInitForm();
                    DeleteInitForm();
                    break;

                case FormMode.Show:
                    UpdateInitForm();
                    ViewInitForm();
                    break;
            }
        }

        /// <summary>
        /// Disabling the two group boxes disables every customer field and the grid inside them.
        /// The number, date and reference boxes sit directly on the form and stay enabled. The save
        /// button is hidden, and FormCRMReception_KeyDown also ignores F5 in this mode.
        /// </summary>
        private void ViewInitForm()
        {
            groupBox3.Enabled = false;
            groupBox4.Enabled = false;

            btnSave.Visible = false;
            btnCancel.Text = "خروج";
        }

        /// <summary>
        /// Each Tag gets a Guid so that the Guid parsing in btnSave_Click finds a value even when
        /// the user never runs the customer or status lookup. The reception number stays empty
        /// until save time.
        /// </summary>
        private void InsertInitForm()
        {
            txtNo.Tag = new Guid();
            txtCustNo.Tag = new Guid();
            txtStatusName.Tag = new Guid();

            // The date is stored and shown as text in the Shamsi calendar, as AHelper.ToShamsi
            // returns it.
            txtDate.Text = AHelper.ToShamsi(DateTime.Now);

            txtCustNo.Select();
        }

        /// <summary>
        /// Reloads the record by its ID without a transaction or connection, then copies it into
        /// the controls. The Tags on txtNo, txtCustNo and txtStatusName keep the Guids that
        /// btnSave_Click later parses back.
        /// </summary>
        private void UpdateInitForm()
        {
            this.CurrentCRMReception = CRMReceptionDAL.Select(CurrentCRMReception.GCRMReceptionID, null, null);

            txtNo.Tag = CurrentCRMReception.GCRMReceptionID;
            txtNo.Text = CurrentCRMReception.CRMReceptionNo;
            txtDate.Text = CurrentCRMReception.CRMReceptionDate;
            txtAtfNo.Text = CurrentCRMReception.CRMReceptionAtf;
            txtCustNo.Text = CurrentCRMReception.CustNo;
            txtCustNo.Tag = CurrentCRMReception.GCustomerID;
            txtCustName.Text = CurrentCRMReception.CustName;
            txtCustomerName.Text = CurrentCRMReception.CustomerName;
            txtCustomerPhone.Text = CurrentCRMReception.CustomerPhone;
            txtCustomerMobile.Text = CurrentCRMReception.CustomerMobile;
            txtCustomerAddress.Text = CurrentCRMReception.CustomerAddress;

            txtStatusName.Text = CurrentCRMReception.CRMReceptionStatusName;
            txtStatusName.Tag = CurrentCRMReception.GCRMReceptionStatusID;

            ChkNeedInstall.Checked = CurrentCRMReception.InstallationRequest;
            txtDescription.Text = CurrentCRMReception.CRMReceptionDesc;
            txtExitDate.Text = CurrentCRMReception.ExitDate;

            // The grid edits this detail list in place. btnSave_Click rebuilds
            // LstCRMReceptionDetail from whatever rows the BindingSource holds at save time.
            CRMReceptionDetailBS.DataSource = CRMReceptionDetailDAL.SelectByGCRMReceptionID(CurrentCRMReception.GCRMReceptionID, null, null);
        }

        /// <summary>
        /// Runs after UpdateInitForm. It relabels the save button and locks the editable groups, so
        /// the same button confirms the delete of the loaded record.
        /// </summary>
        private void DeleteInitForm()
        {
            btnSave.Text = "حذف";
            groupBox3.Enabled = false;
            groupBox4.Enabled = false;
        }

        /// <summary>
        /// Returns the record ID after saving. For Insert, the ID comes from CRMReceptionBLL.Insert
        /// and is written onto the item. For Update, the existing ID is kept. For Delete, no
        /// business call is made here, because btnSave_Click deletes through the DAL itself.
        /// </summary>
        private Guid Save(CRMReceptionModel item)
        {
            CRMReceptionBLL l_business = new CRMReceptionBLL();

            switch (m_ShowFormMode)
            {
                case FormMode.Insert:
                    item.GCRMReceptionID = l_business.Insert(item); ;
                    break;

                case FormMode.Update:
                    l_business.Update(item);;
                    break;

                case FormMode.Delete:
                    break;
            }

            return item.GCRMReceptionID;
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure shows its message, focuses the
        /// offending box and stops. For example, with a name filled and both phone and mobile
        /// blank, the second check fails and focus goes to the mobile box. Status is checked by its
        /// text only; its Tag is parsed later in btnSave_Click.
        /// </summary>
        private bool CanSave()
        {
            if (txtCustomerName.Text.Trim() == string.Empty)
            {
                FMessageBox.Show("نام تماس گیرنده اجباری می باشد.", "خطاي ورود اطلاعات", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtCustomerName.Select();
                return false;
            }
            else if (txtCustomerMobile.Text.Trim() == string.Empty && txtCustomerPhone.Text.Trim() == string.Empty)
            {
                FMessageBox.Show("یکی از تلفن ها را وارد نمائید.", "خطاي ورود اطلاعات", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtCustomerMobile.Select();
                return false;
            }
            else if (txtCustomerAddress.Text.Trim() == string.Empty)
            {
                FMessageBox.Show("آدرس مشتری اجباری می باشد.", "خطاي ورود اطلاعات", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtCustomerAddress.Select();
                return false;
            }
            else if (txtStatusName.Text.Trim() == string.Empty)
            {
                FMessageBox.Show("وضعیت را انتخاب نمائید.", "خطاي ورود اطلاعات", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtStatusName.Select();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs in this order: validate (except in Delete mode), stamp audit fields, copy the
        /// controls into CurrentCRMReception, rebuild the detail list, then save or delete. The
        /// dialog closes with OK only if that last step does not throw. It is also called from the
        /// F5 key handler with null arguments, which it never reads.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (m_ShowFormMode != FormMode.Delete)
                if (!CanSave()) return;

            if (m_ShowFormMode == FormMode.Insert)
            {
                // The reception number is assigned only at save time, from the current financial
                // year. An inserted record therefore gets a fresh number even if the user typed
                // one in txtNo.
                txtNo.Text = CRMReceptionDAL.GetNewCode(CGolobalValue.year, null, null);
                CurrentCRMReception.CreatedBy = CGolobalValue.GUser_ID;
                CurrentCRMReception.CreatedByName = CGolobalValue.User_Name;
                CurrentCRMReception.CreatedDate = DORSANEX.CommonLibrary.AHelper.ToShamsi(DateTime.Now);
                // A new record starts with empty last-update fields. Only the Update branch below
                // fills them.
                CurrentCRMReception.LastUpdatedBy = new Guid();
                CurrentCRMReception.LastUpdateName = "";
                CurrentCRMReception.LastUpdatedDate = "";

                CurrentCRMReception.FinancialYear = CGolobalValue.year;

            }
            else if (m_ShowFormMode == FormMode.Update)
            {
                CurrentCRMReception.LastUpdatedBy = CGolobalValue.GUser_ID;
                CurrentCRMReception.LastUpdateName = CGolobalValue.User_Name;
                CurrentCRMReception.LastUpdatedDate = DORSANEX.CommonLibrary.AHelper.ToShamsi(DateTime.Now);
            }



            CurrentCRMReception.CRMReceptionNo = txtNo.Text;
            CurrentCRMReception.CRMReceptionDate = txtDate.Text;
            CurrentCRMReception.CRMReceptionAtf = txtAtfNo.Text;
            CurrentCRMReception.CustNo = txtCustNo.Text;
            // Assumes the Tag holds something whose text parses as a Guid. Insert mode,
            // UpdateInitForm and the customer lookup each set it; a null Tag would throw here.
            CurrentCRMReception.GCustomerID = new Guid(txtCustNo.Tag.ToString());
            CurrentCRMReception.CustName = txtCustName.Text;
            CurrentCRMReception.CustomerName = txtCustomerName.Text;
            CurrentCRMReception.CustomerPhone = txtCustomerPhone.Text;
            CurrentCRMReception.CustomerMobile = txtCustomerMobile.Text;
            CurrentCRMReception.CustomerAddress = txtCustomerAddress.Text;
            CurrentCRMReception.CRMReceptionStatusName = txtStatusName.Text;
            CurrentCRMReception.GCRMReceptionStatusID = new Guid(txtStatusName.Tag.ToString());
            CurrentCRMReception.InstallationRequest = ChkNeedInstall.Checked;
            CurrentCRMReception.CRMReceptionDesc = txtDescription.Text;
            CurrentCRMReception.ExitDate = txtExitDate.Text;

            // The list is cleared and refilled, so rows deleted in the grid disappear from the
            // saved record and none are added twice.
            CurrentCRMReception.LstCRMReceptionDetail.Clear();
            foreach (CRMReceptionDetailModel CRMReceptionDetailE in CRMReceptionDetailBS)
            {
                // A null EstimatedDate is stored as an empty string, so every detail row carries a
                // non-null date text into the save.
                if (CRMReceptionDetailE.EstimatedDate == null)
                    CRMReceptionDetailE.EstimatedDate = "";
                CurrentCRMReception.LstCRMReceptionDetail.Add(CRMReceptionDetailE);
            }

            // In Insert, the ID returned by Save is written back, so the caller receives the new
            // key.
            switch (m_ShowFormMode)
            {
                case FormMode.Insert:
                    CurrentCRMReception.GCRMReceptionID = Save(CurrentCRMReception);
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    break;

                case FormMode.Update:
                    CurrentCRMReception.GCRMReceptionID = CurrentCRMReception.GCRMReceptionID;
                    Save(CurrentCRMReception);
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    break;

                // Detail rows for the reception are deleted first, then the reception itself, both
                // keyed by GCRMReceptionID and run without a shared transaction.
                case FormMode.Delete:
                    try
                    {
                        CurrentCRMReception.GCRMReceptionID = CurrentCRMReception.GCRMReceptionID;
                        CRMReceptionDetailDAL.DeleteByGCRMReceptionID(CurrentCRMReception.GCRMReceptionID, null, null);
                        CRMReceptionDAL.Delete(CurrentCRMReception.GCRMReceptionID, null, null);
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                    finally
                    { }
                    break;
            }
        }

        /// <summary>
        /// F5 saves in every mode except Show, matching the hidden save button there. Escape closes
        /// the form without saving.
        /// </summary>
        private void FormCRMReception_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
                if (m_ShowFormMode != FormMode.Show)
                    btnSave_Click(null, null);

            if (e.KeyCode == Keys.Escape)
                btnCancel_Click(null, null);

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Opens the lookup dialog that matches the grid's current column and, on OK, writes the
        /// chosen values into the grid cells. It reads only grdCRMReceptionDetail.CurrentColumn,
        /// not its arguments, which lets the F3 handler call it with nulls. Columns other than
        /// these three are ignored.
        /// </summary>
        private void grdCRMReceptionDetail_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            if (grdCRMReceptionDetail.CurrentColumn.DataMember == "DefectCode")
            {
                FormDefectLov frmLov = new FormDefectLov();
                if (frmLov.ShowDialog() == DialogResult.OK)
                {
                    // The custom editor text is synced to the chosen code, so a later
                    // EndCustomEdit compares equal and does not look the code up again.
                    txtServiceCode.Text = frmLov.m_Defect.DefectCode;
                    grdCRMReceptionDetail.SetValue("GDefectID", frmLov.m_Defect.GDefectID);
                    grdCRMReceptionDetail.SetValue("DefectCode", frmLov.m_Defect.DefectCode);
                    grdCRMReceptionDetail.SetValue("DefectTitle", frmLov.m_Defect.DefectTitle);

                    // The bound model is also written only when the current grid row is a Record
                    // row. Otherwise only the grid cell values set above are kept.
                    if (grdCRMReceptionDetail.CurrentRow.RowType == RowType.Record)
                    {
                        ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).GDefectID = frmLov.m_Defect.GDefectID;
                        ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).DefectCode = frmLov.m_Defect.DefectCode;
                        ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).DefectTitle = frmLov.m_Defect.DefectTitle;
                    }
                }
                // Each lookup dialog is disposed whether or not the user chose a value.
                frmLov.Dispose();
            }
            else if (grdCRMReceptionDetail.CurrentColumn.DataMember == "KalaNo")
            {
                FormKalaList frmKalaList = new FormKalaList();
                if (frmKalaList.ShowDialog() == DialogResult.OK)
                {
                    grdCRMReceptionDetail.SetValue("GKalaID", frmKalaList.KalaSelect.GKalaID);
                    grdCRMReceptionDetail.SetValue("KalaNo", frmKalaList.KalaSelect.KalaNo);
                    grdCRMReceptionDetail.SetValue("KalaName", frmKalaList.KalaSelect.KalaName);
                    grdCRMReceptionDetail.SetValue("vahed1", frmKalaList.KalaSelect.vahed1);

                    if (grdCRMReceptionDetail.CurrentRow.RowType == RowType.Record)
                    {
                        ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).KalaNo = frmKalaList.KalaSelect.KalaNo;
                        ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).KalaName = frmKalaList.KalaSelect.KalaName;
                        ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).vahed1 = frmKalaList.KalaSelect.vahed1;
                        ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).GKalaID = frmKalaList.KalaSelect.GKalaID;
                    }
                }
                frmKalaList.Dispose();
            }

            else if (grdCRMReceptionDetail.CurrentColumn.DataMember == "SaleFactorNo")
            {
                FormLovSaleFactor frmSaleFactor = new FormLovSaleFactor();
                if (frmSaleFactor.ShowDialog() == DialogResult.OK)
                {
                    grdCRMReceptionDetail.SetValue("GSaleFactorID", frmSaleFactor.SaleFactorMaster.GSaleFactorMasterID);
                    grdCRMReceptionDetail.SetValue("SaleFactorDate", frmSaleFactor.SaleFactorMaster.SaleFactorDate);
                    grdCRMReceptionDetail.SetValue("SaleFactorNo", frmSaleFactor.SaleFactorMaster.SaleFactorNo);

                    if (grdCRMReceptionDetail.CurrentRow.RowType == RowType.Record)
                    {
                        ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).GSaleFactorID = frmSaleFactor.SaleFactorMaster.GSaleFactorMasterID;
                        ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).SaleFactorDate = frmSaleFactor.SaleFactorMaster.SaleFactorDate;
                        ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).SaleFactorNo = frmSaleFactor.SaleFactorMaster.SaleFactorNo;
                    }
                }
                frmSaleFactor.Dispose();
            }
        }

        /// <summary>
        /// Asks before a grid row is removed. Any answer other than Yes cancels the delete.
        /// </summary>
        private void grdCRMReceptionDetail_DeletingRecord(object sender, RowActionCancelEventArgs e)
        {
            if (FMessageBox.Show("آیا رکورد حذف شود؟", "سوال",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                e.Cancel = true;
        }

        /// <summary>
        /// F3 in the grid opens the lookup for the focused column, the same as clicking its column
        /// button.
        /// </summary>
        private void grdCRMReceptionDetail_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
                grdCRMReceptionDetail_ColumnButtonClick(null, null);

        }

        /// <summary>
        /// A new grid row is accepted only if CanSaveRow passes. Otherwise the add is cancelled and
        /// the row stays in edit.
        /// </summary>
        private void grdCRMReceptionDetail_AddingRecord(object sender, CancelEventArgs e)
        {
            if (!CanSaveRow())
                e.Cancel = true;
        }

        /// <summary>
        /// A row needs either a serial or an item ID, plus a non-empty DefectDesc. A null or
        /// default Guid counts as missing. Example: GSerialID null, GKalaID set and DefectDesc "x"
        /// passes; both IDs null fails whatever DefectDesc holds.
        /// </summary>
        private bool CanSaveRow()
        {
            if ((grdCRMReceptionDetail.GetValue("GSerialID") == null || new Guid(grdCRMReceptionDetail.GetValue("GSerialID").ToString()) == new Guid())
                && (grdCRMReceptionDetail.GetValue("GKalaID") == null || new Guid(grdCRMReceptionDetail.GetValue("GKalaID").ToString()) == new Guid()))
                return false;
            else if (grdCRMReceptionDetail.GetValue("DefectDesc") == null || grdCRMReceptionDetail.GetValue("DefectDesc").ToString() == "")
                return false;
            return true;
        }

        /// <summary>
        /// Copies the shared editor's text back into the cell when it differs from the old cell
        /// value. For code columns it also resolves the code against the database and fills the
        /// related cells.
        /// </summary>
        private void grdCRMReceptionDetail_EndCustomEdit(object sender, EndCustomEditEventArgs e)
        {
            if (e.Column.DataMember == "WarrantyExpireDate")
            {
                // A null cell value is turned into an empty string so it can be compared with a
                // non-empty editor. When both are empty, nothing is changed.
                if (e.Value == null)
                {
                    if (txtWarrantyDate.Text != string.Empty)
                        e.Value = string.Empty;
                    else
                        return;
                }

                // DataChanged is set only when the text really differs, so leaving a cell
                // untouched does not mark the row dirty.
                if (txtWarrantyDate.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    e.DataChanged = true;
                    e.Value = txtWarrantyDate.Text;
                }
            }
            else if (e.Column.DataMember == "EstimatedDate")
            {
                // EstimatedDate uses txtWarrantyDate as its editor too (see InitCustomEdit), so
                // the same compare-and-copy logic applies.
                if (e.Value == null)
                {
                    if (txtWarrantyDate.Text != string.Empty)
                        e.Value = string.Empty;
                    else
                        return;
                }

                if (txtWarrantyDate.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    e.DataChanged = true;
                    e.Value = txtWarrantyDate.Text;
                }
            }
            else
            {
                // The remaining columns that reach here are the three that InitCustomEdit gives
                // txtServiceCode as their editor. Any other column with a null value and an empty
                // editor returns here, and a non-null one matches no branch below.
                if (e.Value == null)
                {
                    if (txtServiceCode.Text != string.Empty)
                        e.Value = string.Empty;
                    else
                        return;
                }

                if (e.Column.DataMember == "DefectCode")
                {
                    if (txtServiceCode.Text.CompareTo(e.Value.ToString()) != 0)
                    {
                        e.DataChanged = true;
                        e.Value = txtServiceCode.Text;

                        // The trimmed code is looked up. If no defect matches, the row keeps the
                        // typed code, gets a default GDefectID and a not-found title, which leaves
                        // the row's GDefectID unset.
                        DefectModel ServiceE = DefectDAL.SelectByDefectCode(txtServiceCode.Text.Trim(), null, null);
                        if (ServiceE == null)
                        {
                            e.Row.Cells["GDefectID"].Value = new Guid();
                            e.Row.Cells["DefectTitle"].Value = "این کد وجود ندارد";
                        }
                        else
                        {
                            // On a match, the stored code replaces the typed text, so for example
                            // " D1 " typed with spaces is saved as the stored "D1".
                            txtServiceCode.Text = ServiceE.DefectCode;
                            e.Row.Cells["GDefectID"].Value = ServiceE.GDefectID;
                            e.Row.Cells["DefectTitle"].Value = ServiceE.DefectTitle;
                            e.Row.Cells["DefectCode"].Value = ServiceE.DefectCode;

                            if (grdCRMReceptionDetail.CurrentRow.RowType == RowType.Record)
                            {
                                ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).GDefectID = ServiceE.GDefectID;
                                ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).DefectCode = ServiceE.DefectCode;
                                ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).DefectTitle = ServiceE.DefectTitle;
                            }
                        }
                    }
                }
                else if (e.Column.DataMember == "KalaNo")
                {
                    if (txtServiceCode.Text.CompareTo(e.Value.ToString()) != 0)
                    {
                        e.DataChanged = true;
                        e.Value = txtServiceCode.Text;

                        // Items are looked up by code together with AHelper.GuCode. If none
                        // matches, the code cell is cleared as well, so the row loses its item and
                        // CanSaveRow will reject it unless a serial is set.
                        Inventory.Entity.KalaModel KalaE = Inventory.Data.KalaDAL.SelectByKalaNo(txtServiceCode.Text.Trim(), AHelper.GuCode, null, null);
                        if (KalaE == null)
                        {
                            e.Row.Cells["GKalaID"].Value = new Guid();
                            e.Row.Cells["KalaName"].Value = "این کد وجود ندارد";
                            e.Row.Cells["KalaNo"].Value = "";
                        }
                        else
                        {
                            e.Row.Cells["GKalaID"].Value = KalaE.GKalaID;
                            e.Row.Cells["KalaName"].Value = KalaE.KalaName;
                            e.Row.Cells["KalaNo"].Value = KalaE.KalaNo;
                            e.Row.Cells["vahed1"].Value = KalaE.vahed1;

                            if (grdCRMReceptionDetail.CurrentRow.RowType == RowType.Record)
                            {
                                ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).GKalaID = KalaE.GKalaID;
                                ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).KalaName = KalaE.KalaName;
                                ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).KalaNo = KalaE.KalaNo;
                                ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).vahed1 = KalaE.vahed1;
                            }
                        }
                    }
                }
                else if (e.Column.DataMember == "SerialNo")
                {
                    if (txtServiceCode.Text.CompareTo(e.Value.ToString()) != 0)
                    {
                        e.DataChanged = true;
                        e.Value = txtServiceCode.Text;

                        // A serial lookup returns its item too, so one valid serial fills
                        // GSerialID and all the item cells at once.
                        Inventory.Entity.KalaModel KalaE = Inventory.Data.KalaDAL.SelectKalaBySerial(txtServiceCode.Text.Trim(), null, null);
                        if (KalaE == null)
                        {
                            e.Row.Cells["GSerialID"].Value = new Guid();
                            e.Row.Cells["SerialNo"].Value = "";
                            // If the serial is not found, only the serial cells are reset. Any
                            // item already chosen on the row stays.
                            return;
                        }

                        e.Row.Cells["GSerialID"].Value = KalaE.GSerialID;
                        e.Row.Cells["GKalaID"].Value = KalaE.GKalaID;
                        e.Row.Cells["KalaNo"].Value = KalaE.KalaNo;
                        e.Row.Cells["KalaName"].Value = KalaE.KalaName;
                        e.Row.Cells["vahed1"].Value = KalaE.vahed1;

                        if (grdCRMReceptionDetail.CurrentRow.RowType == RowType.Record)
                        {
                            ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).GSerialID = KalaE.GSerialID;
                            ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).GKalaID = KalaE.GKalaID;
                            ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).KalaNo = KalaE.KalaNo;
                            ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).KalaName = KalaE.KalaName;
                            ((CRMReceptionDetailModel)CRMReceptionDetailBS.Current).vahed1 = KalaE.vahed1;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Prepares the shared editor before a cell edit. If the edit began with a keystroke, the
        /// editor starts with that character and the caret goes after it. Otherwise it shows the
        /// current cell value, with the text selected. The same pattern repeats for each of the
        /// five columns, with txtServiceCode or txtWarrantyDate as the editor.
        /// </summary>
        private void grdCRMReceptionDetail_InitCustomEdit(object sender, InitCustomEditEventArgs e)
        {
            if (e.Column.DataMember == "DefectCode")
            {
                if (e.EditChar != 0 && !txtServiceCode.ReadOnly)
                {
                    txtServiceCode.Text = e.EditChar.ToString();
                    txtServiceCode.SelectionStart = txtServiceCode.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtServiceCode.Text = string.Empty;
                    else
                        txtServiceCode.Text = e.Value.ToString();
                    txtServiceCode.SelectionLength = txtServiceCode.Text.Length;
                }
                e.EditControl = txtServiceCode;
            }
            if (e.Column.DataMember == "KalaNo")
            {
                if (e.EditChar != 0 && !txtServiceCode.ReadOnly)
                {
                    txtServiceCode.Text = e.EditChar.ToString();
                    txtServiceCode.SelectionStart = txtServiceCode.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtServiceCode.Text = string.Empty;
                    else
                        txtServiceCode.Text = e.Value.ToString();
                    txtServiceCode.SelectionLength = txtServiceCode.Text.Length;
                }
                e.EditControl = txtServiceCode;
            }
            if (e.Column.DataMember == "SerialNo")
            {
                if (e.EditChar != 0 && !txtServiceCode.ReadOnly)
                {
                    txtServiceCode.Text = e.EditChar.ToString();
                    txtServiceCode.SelectionStart = txtServiceCode.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtServiceCode.Text = string.Empty;
                    else
                        txtServiceCode.Text = e.Value.ToString();
                    txtServiceCode.SelectionLength = txtServiceCode.Text.Length;
                }
                e.EditControl = txtServiceCode;
            }
            if (e.Column.DataMember == "WarrantyExpireDate")
            {
                if (e.EditChar != 0 && !txtWarrantyDate.ReadOnly)
                {
                    txtWarrantyDate.Text = e.EditChar.ToString();
                    txtWarrantyDate.SelectionStart = txtWarrantyDate.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtWarrantyDate.Text = string.Empty;
                    else
                        txtWarrantyDate.Text = e.Value.ToString();
                    txtWarrantyDate.SelectionLength = txtWarrantyDate.Text.Length;
                }
                e.EditControl = txtWarrantyDate;
            }

            if (e.Column.DataMember == "EstimatedDate")
            {
                if (e.EditChar != 0 && !txtWarrantyDate.ReadOnly)
                {
                    txtWarrantyDate.Text = e.EditChar.ToString();
                    txtWarrantyDate.SelectionStart = txtWarrantyDate.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtWarrantyDate.Text = string.Empty;
                    else
                        txtWarrantyDate.Text = e.Value.ToString();
                    txtWarrantyDate.SelectionLength = txtWarrantyDate.Text.Length;
                }
                e.EditControl = txtWarrantyDate;
            }
        }

        /// <summary>
        /// Key filter for date entry, delegated to CFormTools.ChekDate. The designer also wires it
        /// to txtExitDate.
        /// </summary>
        private void txtDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            CFormTools.ChekDate(ref sender, ref e);
        }

        /// <summary>
        /// Opens the customer list in selection mode. On OK, it copies the customer's number, ID,
        /// address and phones, and puts the customer's name into both the buyer and the
        /// contact-name boxes; the user can then change the contact details.
        /// </summary>
        private void btnCust_Click(object sender, EventArgs e)
        {
            FormTblCustomerMain frmTblCustomer = new FormTblCustomerMain(FormMode.Show, false, CustomerKind.Customer);
            if (frmTblCustomer.ShowDialog() == DialogResult.OK)
            {
                txtCustName.Text = txtCustomerName.Text = frmTblCustomer.CurrentTblCustomer.CustName;
                txtCustNo.Text = frmTblCustomer.CurrentTblCustomer.CustNo;
                txtCustNo.Tag = frmTblCustomer.CurrentTblCustomer.GCustomerID;
                txtCustomerAddress.Text = frmTblCustomer.CurrentTblCustomer.Address;
                txtCustomerMobile.Text = frmTblCustomer.CurrentTblCustomer.Mobile;
                txtCustomerPhone.Text = frmTblCustomer.CurrentTblCustomer.Phone;
            }
            frmTblCustomer.Dispose();
        }

        /// <summary>
        /// Opens the reception status list. On OK, it stores the chosen status ID in the Tag and
        /// its description as the text, which CanSave and btnSave_Click both read.
        /// </summary>
        private void btnStatus_Click(object sender, EventArgs e)
        {
            FormReceptionStatusMain frm = new FormReceptionStatusMain(FormMode.Show);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                txtStatusName.Tag = frm.m_CurrentReceptionStatus.GReceptionStatusID;
                txtStatusName.Text = frm.m_CurrentReceptionStatus.ReceptionStatusDes;
            }
            frm.Dispose();
        }

        /// <summary>
        /// txtCustNo is read-only, so F3 or Space here, or the button, is the way to pick a
        /// customer.
        /// </summary>
        private void txtCustNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3 || e.KeyCode == Keys.Space)
                btnCust_Click(null, null);
        }

        /// <summary>
        /// txtStatusName is read-only as well; F3 or Space opens the status lookup.
        /// </summary>
        private void txtStatusName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3 || e.KeyCode == Keys.Space)
                btnStatus_Click(null, null);
        }

        /// <summary>
        /// Edits to an existing row must pass the same check as new rows, or the update is
        /// cancelled.
        /// </summary>
        private void grdCRMReceptionDetail_UpdatingRecord(object sender, CancelEventArgs e)
        {
            if (!CanSaveRow())
                e.Cancel = true;
        }

        private void txtWarrantyDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            CFormTools.ChekDate(ref sender, ref e);
        }

        /// <summary>
        /// On load, the form is moved to the top-left corner and sized to the primary screen's
        /// working area, overriding the designer's ClientSize.
        /// </summary>
        private void FormCRMReception_Load(object sender, EventArgs e)
        {
            Location = new Point(0, 0);
            Size = Screen.PrimaryScreen.WorkingArea.Size;
        }

        /// <summary>
        /// Releases the designer container, which owns CRMReceptionDetailBS, then lets the base
        /// form dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls and wires every event handler used above. The grid's
        /// column layout is read from the form's resources, and its DataSource is the BindingSource
        /// whose item type is CRMReceptionDetailModel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout grdCRMReceptionDetail_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCRMReception));
            this.CRMReceptionDetailBS = new System.Windows.Forms.BindingSource(this.components);
            this.txtDate = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.txtAtfNo = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.grdCRMReceptionDetail = new Janus.Windows.GridEX.GridEX();
            this.txtWarrantyDate = new System.Windows.Forms.TextBox();
            this.txtServiceCode = new System.Windows.Forms.TextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtExitDate = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ChkNeedInstall = new System.Windows.Forms.CheckBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtCustomerAddress = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.txtCustomerName = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.btnStatus = new System.Windows.Forms.Button();
            this.txtCustomerPhone = new System.Windows.Forms.TextBox();
            this.txtCustNo = new System.Windows.Forms.TextBox();
            this.txtStatusName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.txtCustName = new System.Windows.Forms.TextBox();
            this.btnCust = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.txtCustomerMobile = new System.Windows.Forms.TextBox();
            this.txtNo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.CRMReceptionDetailBS)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCRMReceptionDetail)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // CRMReceptionDetailBS
            // 
            this.CRMReceptionDetailBS.DataSource = typeof(DORSANEX.CRMModel.CRMReceptionDetailModel);
            // 
            // txtDate
            // 
            this.txtDate.BackColor = System.Drawing.SystemColors.Window;
            this.txtDate.Location = new System.Drawing.Point(26, 8);
            this.txtDate.Name = "txtDate";
            this.txtDate.Size = new System.Drawing.Size(101, 22);
            this.txtDate.TabIndex = 2;
            this.txtDate.TabStop = false;
            this.txtDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDate_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(133, 12);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 14);
            this.label4.TabIndex = 8;
            this.label4.Text = "تاریخ";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.btnCancel);
            this.groupBox2.Controls.Add(this.btnSave);
            this.groupBox2.Location = new System.Drawing.Point(8, 476);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(911, 48);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Image = global::DORSANEX.CRM.Win.Properties.Resources.Cancel_Esc;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.Location = new System.Drawing.Point(719, 17);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 26);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "انصراف Esc";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Image = global::DORSANEX.CRM.Win.Properties.Resources.Ok_F2;
            this.btnSave.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSave.Location = new System.Drawing.Point(815, 17);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 26);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "ذخیره F5";
            this.btnSave.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // txtAtfNo
            // 
            this.txtAtfNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAtfNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtAtfNo.Location = new System.Drawing.Point(451, 8);
            this.txtAtfNo.Name = "txtAtfNo";
            this.txtAtfNo.Size = new System.Drawing.Size(60, 22);
            this.txtAtfNo.TabIndex = 1;
            this.txtAtfNo.TabStop = false;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(517, 12);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(33, 14);
            this.label5.TabIndex = 7;
            this.label5.Text = "عطف";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.grdCRMReceptionDetail);
            this.groupBox4.Controls.Add(this.txtWarrantyDate);
            this.groupBox4.Controls.Add(this.txtServiceCode);
            this.groupBox4.Location = new System.Drawing.Point(8, 222);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(911, 249);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "مشخصات کالاها";
            // 
            // grdCRMReceptionDetail
            // 
            this.grdCRMReceptionDetail.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMReceptionDetail.AllowDelete = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMReceptionDetail.DataSource = this.CRMReceptionDetailBS;
            this.grdCRMReceptionDetail.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            grdCRMReceptionDetail_DesignTimeLayout.LayoutString = resources.GetString("grdCRMReceptionDetail_DesignTimeLayout.LayoutString");
            this.grdCRMReceptionDetail.DesignTimeLayout = grdCRMReceptionDetail_DesignTimeLayout;
            this.grdCRMReceptionDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCRMReceptionDetail.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.grdCRMReceptionDetail.Font = new System.Drawing.Font("Tahoma", 9F);
            this.grdCRMReceptionDetail.GroupByBoxVisible = false;
            this.grdCRMReceptionDetail.HeaderFormatStyle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.grdCRMReceptionDetail.Location = new System.Drawing.Point(3, 18);
            this.grdCRMReceptionDetail.Name = "grdCRMReceptionDetail";
            this.grdCRMReceptionDetail.RecordNavigator = true;
            this.grdCRMReceptionDetail.RowFormatStyle.BackColor = System.Drawing.SystemColors.Menu;
            this.grdCRMReceptionDetail.RowFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdCRMReceptionDetail.RowHeaderContent = Janus.Windows.GridEX.RowHeaderContent.RowPosition;
            this.grdCRMReceptionDetail.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMReceptionDetail.Size = new System.Drawing.Size(905, 228);
            this.grdCRMReceptionDetail.TabIndex = 0;
            this.grdCRMReceptionDetail.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.grdCRMReceptionDetail.TableHeaderFormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.grdCRMReceptionDetail.TableHeaders = Janus.Windows.GridEX.InheritableBoolean.Default;
            this.grdCRMReceptionDetail.TotalRow = Janus.Windows.GridEX.InheritableBoolean.True;
            this.grdCRMReceptionDetail.TotalRowPosition = Janus.Windows.GridEX.TotalRowPosition.BottomFixed;
            this.grdCRMReceptionDetail.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdCRMReceptionDetail.VisualStyleAreas.HeadersStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdCRMReceptionDetail.VisualStyleAreas.ScrollBarsStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.grdCRMReceptionDetail.DeletingRecord += new Janus.Windows.GridEX.RowActionCancelEventHandler(this.grdCRMReceptionDetail_DeletingRecord);
            this.grdCRMReceptionDetail.UpdatingRecord += new System.ComponentModel.CancelEventHandler(this.grdCRMReceptionDetail_UpdatingRecord);
            this.grdCRMReceptionDetail.AddingRecord += new System.ComponentModel.CancelEventHandler(this.grdCRMReceptionDetail_AddingRecord);
            this.grdCRMReceptionDetail.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.grdCRMReceptionDetail_ColumnButtonClick);
            this.grdCRMReceptionDetail.InitCustomEdit += new Janus.Windows.GridEX.InitCustomEditEventHandler(this.grdCRMReceptionDetail_InitCustomEdit);
            this.grdCRMReceptionDetail.EndCustomEdit += new Janus.Windows.GridEX.EndCustomEditEventHandler(this.grdCRMReceptionDetail_EndCustomEdit);
            this.grdCRMReceptionDetail.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdCRMReceptionDetail_KeyDown);
            // 
            // txtWarrantyDate
            // 
            this.txtWarrantyDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWarrantyDate.BackColor = System.Drawing.SystemColors.Window;
            this.txtWarrantyDate.Location = new System.Drawing.Point(408, 113);
            this.txtWarrantyDate.Name = "txtWarrantyDate";
            this.txtWarrantyDate.Size = new System.Drawing.Size(95, 22);
            this.txtWarrantyDate.TabIndex = 2;
            this.txtWarrantyDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWarrantyDate_KeyPress);
            // 
            // txtServiceCode
            // 
            this.txtServiceCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtServiceCode.BackColor = System.Drawing.SystemColors.Window;
            this.txtServiceCode.Location = new System.Drawing.Point(440, 179);
            this.txtServiceCode.Name = "txtServiceCode";
            this.txtServiceCode.Size = new System.Drawing.Size(95, 22);
            this.txtServiceCode.TabIndex = 1;
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.txtExitDate);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.ChkNeedInstall);
            this.groupBox3.Controls.Add(this.txtDescription);
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Controls.Add(this.txtCustomerAddress);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.txtCustomerName);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.btnStatus);
            this.groupBox3.Controls.Add(this.txtCustomerPhone);
            this.groupBox3.Controls.Add(this.txtCustNo);
            this.groupBox3.Controls.Add(this.txtStatusName);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.txtCustName);
            this.groupBox3.Controls.Add(this.btnCust);
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.txtCustomerMobile);
            this.groupBox3.Location = new System.Drawing.Point(8, 36);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(911, 180);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "اطلاعات مشتری";
            // 
            // txtExitDate
            // 
            this.txtExitDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExitDate.Location = new System.Drawing.Point(18, 152);
            this.txtExitDate.Name = "txtExitDate";
            this.txtExitDate.Size = new System.Drawing.Size(101, 22);
            this.txtExitDate.TabIndex = 2;
            this.txtExitDate.TabStop = false;
            this.txtExitDate.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDate_KeyPress);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(125, 156);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 14);
            this.label2.TabIndex = 8;
            this.label2.Text = "تاریخ خروج";
            // 
            // ChkNeedInstall
            // 
            this.ChkNeedInstall.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ChkNeedInstall.AutoSize = true;
            this.ChkNeedInstall.Location = new System.Drawing.Point(374, 154);
            this.ChkNeedInstall.Name = "ChkNeedInstall";
            this.ChkNeedInstall.Size = new System.Drawing.Size(129, 18);
            this.ChkNeedInstall.TabIndex = 10;
            this.ChkNeedInstall.Text = "درخواست نصب دارند";
            this.ChkNeedInstall.UseVisualStyleBackColor = true;
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDescription.BackColor = System.Drawing.SystemColors.Window;
            this.txtDescription.Location = new System.Drawing.Point(18, 124);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(800, 22);
            this.txtDescription.TabIndex = 7;
            // 
            // label19
            // 
            this.label19.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(824, 127);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(50, 14);
            this.label19.TabIndex = 15;
            this.label19.Text = "توضیحات";
            // 
            // txtCustomerAddress
            // 
            this.txtCustomerAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustomerAddress.BackColor = System.Drawing.SystemColors.Window;
            this.txtCustomerAddress.Location = new System.Drawing.Point(18, 99);
            this.txtCustomerAddress.Name = "txtCustomerAddress";
            this.txtCustomerAddress.Size = new System.Drawing.Size(800, 22);
            this.txtCustomerAddress.TabIndex = 6;
            // 
            // label17
            // 
            this.label17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(824, 101);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(42, 14);
            this.label17.TabIndex = 14;
            this.label17.Text = "آدرس*";
            // 
            // txtCustomerName
            // 
            this.txtCustomerName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustomerName.BackColor = System.Drawing.SystemColors.Window;
            this.txtCustomerName.Location = new System.Drawing.Point(356, 48);
            this.txtCustomerName.Name = "txtCustomerName";
            this.txtCustomerName.Size = new System.Drawing.Size(462, 22);
            this.txtCustomerName.TabIndex = 3;
            // 
            // label14
            // 
            this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(824, 51);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(78, 14);
            this.label14.TabIndex = 12;
            this.label14.Text = "تماس گیرنده*";
            // 
            // btnStatus
            // 
            this.btnStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStatus.Location = new System.Drawing.Point(568, 152);
            this.btnStatus.Name = "btnStatus";
            this.btnStatus.Size = new System.Drawing.Size(28, 22);
            this.btnStatus.TabIndex = 9;
            this.btnStatus.TabStop = false;
            this.btnStatus.Text = "...";
            this.btnStatus.UseVisualStyleBackColor = true;
            this.btnStatus.Click += new System.EventHandler(this.btnStatus_Click);
            // 
            // txtCustomerPhone
            // 
            this.txtCustomerPhone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustomerPhone.BackColor = System.Drawing.SystemColors.Window;
            this.txtCustomerPhone.Location = new System.Drawing.Point(686, 73);
            this.txtCustomerPhone.Name = "txtCustomerPhone";
            this.txtCustomerPhone.Size = new System.Drawing.Size(132, 22);
            this.txtCustomerPhone.TabIndex = 4;
            // 
            // txtCustNo
            // 
            this.txtCustNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtCustNo.Location = new System.Drawing.Point(720, 19);
            this.txtCustNo.Name = "txtCustNo";
            this.txtCustNo.ReadOnly = true;
            this.txtCustNo.Size = new System.Drawing.Size(98, 22);
            this.txtCustNo.TabIndex = 0;
            this.txtCustNo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCustNo_KeyDown);
            // 
            // txtStatusName
            // 
            this.txtStatusName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtStatusName.BackColor = System.Drawing.SystemColors.Window;
            this.txtStatusName.Location = new System.Drawing.Point(602, 152);
            this.txtStatusName.Name = "txtStatusName";
            this.txtStatusName.ReadOnly = true;
            this.txtStatusName.Size = new System.Drawing.Size(216, 22);
            this.txtStatusName.TabIndex = 8;
            this.txtStatusName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtStatusName_KeyDown);
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(824, 156);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 14);
            this.label6.TabIndex = 16;
            this.label6.Text = "وضعیت *";
            // 
            // label16
            // 
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(824, 76);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(37, 14);
            this.label16.TabIndex = 13;
            this.label16.Text = "تلفن+";
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(824, 22);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(37, 14);
            this.label12.TabIndex = 11;
            this.label12.Text = "خریدار";
            // 
            // txtCustName
            // 
            this.txtCustName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustName.BackColor = System.Drawing.SystemColors.Window;
            this.txtCustName.Location = new System.Drawing.Point(356, 19);
            this.txtCustName.Name = "txtCustName";
            this.txtCustName.ReadOnly = true;
            this.txtCustName.Size = new System.Drawing.Size(324, 22);
            this.txtCustName.TabIndex = 2;
            this.txtCustName.TabStop = false;
            // 
            // btnCust
            // 
            this.btnCust.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCust.Location = new System.Drawing.Point(686, 19);
            this.btnCust.Name = "btnCust";
            this.btnCust.Size = new System.Drawing.Size(28, 23);
            this.btnCust.TabIndex = 1;
            this.btnCust.TabStop = false;
            this.btnCust.Text = "...";
            this.btnCust.UseVisualStyleBackColor = true;
            this.btnCust.Click += new System.EventHandler(this.btnCust_Click);
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(509, 76);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(45, 14);
            this.label15.TabIndex = 17;
            this.label15.Text = "موبایل+";
            // 
            // txtCustomerMobile
            // 
            this.txtCustomerMobile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustomerMobile.Location = new System.Drawing.Point(356, 73);
            this.txtCustomerMobile.Name = "txtCustomerMobile";
            this.txtCustomerMobile.Size = new System.Drawing.Size(147, 22);
            this.txtCustomerMobile.TabIndex = 5;
            // 
            // txtNo
            // 
            this.txtNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNo.BackColor = System.Drawing.SystemColors.Window;
            this.txtNo.Location = new System.Drawing.Point(766, 8);
            this.txtNo.Name = "txtNo";
            this.txtNo.Size = new System.Drawing.Size(60, 22);
            this.txtNo.TabIndex = 0;
            this.txtNo.TabStop = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(832, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 14);
            this.label1.TabIndex = 6;
            this.label1.Text = "شماره";
            // 
            // FormCRMReception
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(927, 532);
            this.Controls.Add(this.txtDate);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.txtAtfNo);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.txtNo);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FormCRMReception";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Text = "قبض پذیرش";
            this.Load += new System.EventHandler(this.FormCRMReception_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCRMReception_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.CRMReceptionDetailBS)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCRMReceptionDetail)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
