/*
 * Edits one GetKalaFromPymankar record: a produced item and its received quantity, plus Ing rows
 * (GrdKalaName), loss rows (GrdInvName) and service rows (GrdService), each grid fed by its own
 * binding source. The constructor picks an init routine by FormMode. Update, View and Delete
 * reload the stored record, and the Load handler then snapshots its stock lines into
 * LstDeleteSanadKala. Lookup buttons and F3 or Space keys fill the header boxes and keep each
 * chosen ID in the box's Tag. On save, CanSave validates the fields, CheckMojodiKala weighs the
 * snapshot against stock lines built from the form, and btnSave_Click copies the controls into a
 * new model for GetKalaFromPymankarBLL.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using BuyAndSale;
using BuyAndSale.Data;
using BuyAndSale.Entity;
using Commponet.MRM;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccBLL;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;
using Inventory.Business;
using Inventory.Data;
using Inventory.Entity;

namespace DORSANEX.IndustrialAcc
{
    public partial class FormGetKalaFromPymankar : frmBase
    {
        #region Field
        public SendKalaToPymankarModel sendKalaToPymankar { get; set; }
        /// <summary>
        /// The record being edited. UpdateInitForm replaces it with a fresh copy from
        /// GetKalaFromPymankarDAL.Select, and btnSave_Click replaces it with the model returned by
        /// Insert or Update, so a caller can read the stored result once ShowDialog returns OK. Its
        /// ID, OperKind and warehouse IDs feed both stock-line builders.
        /// </summary>
        public GetKalaFromPymankarModel GetKalaFromPymankar { get; set; }
        /// <summary>
        /// Quantities captured around edits of txtQuantity: Old_Quantity on Enter, New_Quantity on
        /// TextChanged and Leave. Their ratio drives the rescaling of Ing rows in
        /// txtQuantity_Leave.
        /// </summary>
        private decimal New_Quantity, Old_Quantity;
        /// <summary>
        /// Price lines for the selected person at the receipt date, read by GrdService_CellEdited
        /// to fill unit prices. In Insert mode it stays null until btnSrchTafzil_Click or
        /// txtGetKalaFromPymankarDate_Leave loads it, so the lookup loop there guards it with ??.
        /// </summary>
        private List<PymankarStatmentDetailModel> lstPyst;
        /// <summary>
        /// Set only in the constructor; InitForm, CanSave, btnSave_Click and FillSanadKala_Old all
        /// branch on it.
        /// </summary>
        private FormMode m_FormMode;
        /// <summary>
        /// Stock lines of the record as stored before editing. FillSanadKala_Old builds them once,
        /// and they go to Kala.CheckVirtualMojoodi as the first list so the check can weigh old
        /// lines against new ones. The list stays empty in Insert mode.
        /// </summary>
        private List<SanadKalaEntity> LstDeleteSanadKala = new List<SanadKalaEntity>();
        #endregion

        #region Constractor

        /// <summary>
        /// InitForm runs here, before the Load event. So by the time
        /// FormGetKalaFromPymankarDetail_Load calls FillSanadKala_Old, the binding sources already
        /// hold the stored rows. Outside Insert mode the argument needs a valid
        /// GGetKalaFromPymankarID; InsertInitForm replaces it with a new model.
        /// </summary>
        public FormGetKalaFromPymankar(FormMode formMode, GetKalaFromPymankarModel getKalaFromPymankar)
        {
            InitializeComponent();
            m_FormMode = formMode;
            GetKalaFromPymankar = getKalaFromPymankar;
            InitForm();
        }
        #endregion

        #region Method

        #region Method SetFormStatus
        /// <summary>
        /// View and Delete reuse UpdateInitForm to load the record, then ViewInitForm disables the
        /// inputs. Delete calls DeleteInitForm last because ViewInitForm hides btnOk and Delete
        /// needs it visible again. Any other mode value leaves the form unfilled.
        /// </summary>
        private void InitForm()
        {
            switch (m_FormMode)
            {
                case FormMode.Insert:
                    {
                        InsertInitForm();
                        break;
                    }
                case FormMode.Update:
                    {
                        UpdateInitForm();
                        break;
                    }
                case FormMode.View:
                    {
                        UpdateInitForm();
                        ViewInitForm();
                        break;
                    }
                case FormMode.Delete:
                    {
                        UpdateInitForm();
                        ViewInitForm();
                        DeleteInitForm();
                        break;
                    }
            }
        }

        /// <summary>
        /// Disables the header boxes and the Ing and loss grids and hides btnOk. Unless
        /// DeleteInitForm shows the button again, the save handler is then reachable only through
        /// the F5 key in FormServiceInfo_KeyDown.
        /// </summary>
        private void ViewInitForm()
        {
            txtNo.Enabled = false;
            txtGetKalaFromPymankarDate.Enabled = false;
            txtAtfNo.Enabled = false;
            txtRegDate.Enabled = false;
            txtPeymankarCode.Enabled = false;
            txtPeymankarName.Enabled = false;
            txtSendNo.Enabled = false;
            txtFormulaCode.Enabled = false;
            txtSendQuantity.Enabled = false;
            txtSumBeforeQuantity.Enabled = false;
            txtSendRemainQuantity.Enabled = false;
            TxtSendDate.Enabled = false;
            txtFormulaName.Enabled = false;
            txtKalaName.Enabled = false;
            txtCustName.Enabled = false;
            txtQuantity.Enabled = false;
            txtRemainQuantity.Enabled = false;
            txtSendAtfNo.Enabled = false;
            txtKalaUnitName.Enabled = false;
            txtFaniNo.Enabled = false;
            txtOrder.Enabled = false;
            GrdKalaName.Enabled = false;
            GrdInvName.Enabled = false;
            btnOk.Visible = false;
        }

        #region InsertInitForm
        /// <summary>
        /// Starts a blank record. Both dates come from the current clock through AHelper.ToShamsi
        /// and txtNo shows the next number. Several ID-holding Tags get Guid.Empty so that the new
        /// Guid(Tag.ToString()) calls in CalculateRemain and btnSave_Click can parse them before
        /// any lookup has run.
        /// </summary>
        private void InsertInitForm()
        {
            GetKalaFromPymankar = new GetKalaFromPymankarModel();
            txtRegDate.Text = AHelper.ToShamsi(DateTime.Now);
            txtGetKalaFromPymankarDate.Text = AHelper.ToShamsi(DateTime.Today);
            // This number is only a preview; btnSave_Click fetches SelectNextNo again just before
            // Insert.
            txtNo.Text = GetKalaFromPymankarDAL.SelectNextNo();
            txtSendNo.Tag = new Guid();
            txtPeymankarCode.Tag = new Guid();
            txtFormulaCode.Tag = new Guid();
            txtInvPeymankar.Tag = new Guid();
        }
        #endregion
        #region UpdateInitForm
        private void UpdateInitForm()
        {
            // The record is reloaded by ID, so the form shows the stored state rather than
            // whatever fields the caller's model carried.
            GetKalaFromPymankar = GetKalaFromPymankarDAL.Select(GetKalaFromPymankar.GGetKalaFromPymankarID);

            txtNo.Text = GetKalaFromPymankar.GetKalaFromPymankarNo;
            txtGetKalaFromPymankarDate.Text = GetKalaFromPymankar.GetKalaFromPymankarDate;
            txtAtfNo.Text = GetKalaFromPymankar.AtfNo;
            txtRegDate.Text = GetKalaFromPymankar.RegDate;

            // The Tags carry the IDs that btnSave_Click later turns back into Guids; the Text
            // properties show codes and names to the user.
            txtPeymankarCode.Tag = GetKalaFromPymankar.GPersonID;
            txtPeymankarName.Tag = GetKalaFromPymankar.GSubDetailId;
            txtPeymankarCode.Text = GetKalaFromPymankar.PersonCode;
            txtPeymankarName.Text = GetKalaFromPymankar.PersonName;

            txtSendNo.Text = GetKalaFromPymankar.SendKalaToPymankarNo;
            txtSendNo.Tag = GetKalaFromPymankar.GSendKalaToPymankarID;
            TxtSendDate.Text = GetKalaFromPymankar.SendKalaToPymankarDate;
            txtSendAtfNo.Text = GetKalaFromPymankar.SendAtfNo;
            txtInvPeymankar.Tag = GetKalaFromPymankar.GInvPeymankarId;
            txtInvPeymankar.Text = GetKalaFromPymankar.InvPeymankarName;
            txtSendQuantity.Text = GetKalaFromPymankar.SendToPymankarQuantity.ToString();
            txtSumBeforeQuantity.Text = GetKalaFromPymankar.SumBeforeQuantity.ToString();
            txtSendRemainQuantity.Text = GetKalaFromPymankar.SendRemainQuantity.ToString();
            txtRemainQuantity.Text = GetKalaFromPymankar.RemainQuantity.ToString();

            txtFormulaCode.Tag = GetKalaFromPymankar.GFormulaID;
            txtFormulaCode.Text = GetKalaFromPymankar.FormulaCode;
            txtFormulaName.Text = GetKalaFromPymankar.FormulaName;
            txtOrder.Text = GetKalaFromPymankar.OrderNo;
            txtKalaNo.Tag = GetKalaFromPymankar.GKalaId;
            txtKalaNo.Text = GetKalaFromPymankar.KalaNo;
            txtKalaName.Text = GetKalaFromPymankar.KalaName;
            txtCustName.Text = GetKalaFromPymankar.CustName;
            txtSendAtfNo.Text = GetKalaFromPymankar.SendAtfNo;
            txtFaniNo.Text = GetKalaFromPymankar.FaniNo;
            txtOrder.Text = GetKalaFromPymankar.OrderNo;
            txtKalaUnitName.Text = GetKalaFromPymankar.Vahed1;
            txtInvCode.Tag = GetKalaFromPymankar.GInvId;
            txtInvCode.Text = GetKalaFromPymankar.InvCode;
            txtInvName.Text = GetKalaFromPymankar.InvName;
            // Each grid's binding source is replaced by the stored rows of this record, one DAL
            // call per grid.
            GetKalaFromPymankarlossBS.DataSource = GetKalaFromPymankarLossDAL.SelectAllByGGetKalaFromPymankarID(GetKalaFromPymankar.GGetKalaFromPymankarID);
            GetKalaFromPymankarIngBS.DataSource = GetKalaFromPymankarIngDAL.SelectAllByGGetKalaFromPymankarID(GetKalaFromPymankar.GGetKalaFromPymankarID);
            GetKalaFromPymankarServiceBS.DataSource = GetKalaFromPymankarServiceDAL.SelectAllByGGetKalaFromPymankarID(GetKalaFromPymankar.GGetKalaFromPymankarID);

            // CalculateRemain sets txtQuantity to the full remainder, so the stored Quantity is
            // written back afterwards and TextChanged is called by hand to recompute
            // txtRemainQuantity. Example: sent 100, received before 30 and stored quantity 20 give
            // a remainder of 70 and a final remaining value of 50.
            CalculateRemain();
            txtQuantity.Text = GetKalaFromPymankar.Quantity.ToString();
            txtQuantity_TextChanged(null, null);
           
            // Loads the price lines for the stored person at the stored date, so
            // GrdService_CellEdited can price service rows without another lookup.
            lstPyst = PymankarStatmentDetailDAL.SelectByPersonId(GetKalaFromPymankar.GPersonID, txtGetKalaFromPymankarDate.Text);
        }
        #endregion
        #region DeleteInitForm

        /// <summary>
        /// Runs after ViewInitForm, so it undoes only the hiding of btnOk and relabels it. The
        /// other inputs stay disabled, and btnSave_Click takes its Delete branch.
        /// </summary>
        private void DeleteInitForm()
        {
            btnOk.Visible = true;
            btnOk.Text = "حذف";
        }
        #endregion

        #endregion
        /// <summary>
        /// Builds the stock lines this receipt would post and hands them to
        /// Kala.CheckVirtualMojoodi, together with LstDeleteSanadKala as the lines being replaced.
        /// A non-empty returned list shows an error with those entries and gives false. Otherwise
        /// any entries the callee put into the ref list are shown as a warning, and the result is
        /// true. CanSave passes kind 1 for a save and 0 for a delete.
        /// </summary>
        private bool CheckMojodiKala(int kind)
        {
           List<SanadKalaEntity> LstMojodiKomykiTrue = new List<SanadKalaEntity>();
            // The first line is the product entering warehouse GInvId with OperNo "1". It carries
            // no secondary unit or secondary quantity.
            SanadKalaEntity entity = new SanadKalaEntity();
            entity.GKalaID = GetKalaFromPymankar.GKalaId;
            entity.Descript = "";
            entity.FinancialYear = CGolobalValue.year;
            entity.GInvID = GetKalaFromPymankar.GInvId;
            entity.GKalaSecUnitID= Guid.Empty;
            entity.GOperID = GetKalaFromPymankar.GGetKalaFromPymankarID;
            entity.IsAward = false;
            entity.OperDate = txtGetKalaFromPymankarDate.Text;
            entity.OperKind = GetKalaFromPymankar.OperKind;
            entity.OperNo = "1";
            entity.RadyabiNo = "";
            entity.SefareshNo = "";
            entity.Sadere = 0;
            entity.SecUnitSadere = 0;
            // Varede comes from txtQuantity, the quantity entered on the form.
            entity.Varede = decimal.Parse(txtQuantity.Value.ToString());
            entity.SecUnitVarede = 0;
            entity.UnitPrice = 0;
            entity.OtherCost = 0;
            LstMojodiKomykiTrue.Add(entity);
            // Each Ing row gives one outgoing line from that row's own warehouse, with OperNo "18"
            // and both primary and secondary quantities.
            foreach (GetKalaFromPymankarIngModel ging in GetKalaFromPymankarIngBS)
            {
                entity = new SanadKalaEntity();
                entity.GKalaID = ging.GKalaID;
                entity.Descript = ging.Descript;
                entity.FinancialYear = CGolobalValue.year;
                entity.GInvID = ging.GInvID;
                entity.GKalaSecUnitID = ging.GSecUnitID;
                entity.GOperID = GetKalaFromPymankar.GGetKalaFromPymankarID;
                entity.IsAward = false;
                entity.OperDate = txtGetKalaFromPymankarDate.Text;
                entity.OperKind = GetKalaFromPymankar.OperKind;
                entity.OperNo = "18";
                entity.RadyabiNo = ging.RadyabiNo;
                entity.SefareshNo = ging.SefareshNo;
                entity.Sadere = ging.Quantity;
                entity.SecUnitSadere = ging.SecUnitQuantity;
                entity.Varede = 0;
                entity.SecUnitVarede = 0;
                entity.UnitPrice = 0;
                entity.OtherCost = 0;
                LstMojodiKomykiTrue.Add(entity);
            }
            // Each loss row gives two lines: an incoming line into the row's warehouse with OperNo
            // "2", and an outgoing line of the same quantities with OperNo "12". With 2 Ing rows
            // and 3 loss rows the list holds 1 + 2 + 3×2 = 9 lines.
            foreach (GetKalaFromPymankarLossModel gloss in GetKalaFromPymankarlossBS)
            {
                entity = new SanadKalaEntity();
                entity.GKalaID = gloss.GKalaID;
                entity.Descript = gloss.Descript;
                entity.FinancialYear = CGolobalValue.year;
                entity.GInvID = gloss.GInvID;
                entity.GKalaSecUnitID = gloss.GSecUnitID;
                entity.GOperID = GetKalaFromPymankar.GGetKalaFromPymankarID;
                entity.IsAward = false;
                entity.OperDate = txtGetKalaFromPymankarDate.Text;
                entity.OperKind = GetKalaFromPymankar.OperKind;
                entity.OperNo = "2";
                entity.RadyabiNo = gloss.RadyabiNo;
                entity.SefareshNo = gloss.SefareshNo;
                entity.Sadere = 0;
                entity.SecUnitSadere = 0;
                entity.Varede = gloss.Quantity;
                entity.SecUnitVarede = gloss.SecUnitQuantity;
                entity.UnitPrice = 0;
                entity.OtherCost = 0;
                LstMojodiKomykiTrue.Add(entity);

                // For this second line the warehouse comes from the record header's
                // GInvPeymankarId, not from the row.
                entity = new SanadKalaEntity();
                entity.GKalaID = gloss.GKalaID;
                entity.Descript = gloss.Descript;
                entity.FinancialYear = CGolobalValue.year;
                entity.GInvID = GetKalaFromPymankar.GInvPeymankarId;
                entity.GKalaSecUnitID = gloss.GSecUnitID;
                entity.GOperID = GetKalaFromPymankar.GGetKalaFromPymankarID;
                entity.IsAward = false;
                entity.OperDate = txtGetKalaFromPymankarDate.Text;
                entity.OperKind = GetKalaFromPymankar.OperKind;
                entity.OperNo = "12";
                entity.RadyabiNo = gloss.RadyabiNo;
                entity.SefareshNo = gloss.SefareshNo;
                entity.Sadere =gloss.Quantity;
                entity.SecUnitSadere = gloss.SecUnitQuantity;
                entity.Varede = 0;
                entity.SecUnitVarede = 0;
                entity.UnitPrice = 0;
                entity.OtherCost = 0;
                LstMojodiKomykiTrue.Add(entity);
            }
            Kala kala = new Kala();
            List<ErrorEntity> lstCheckMojodiIsa = new List<ErrorEntity>();
            // kind is passed through unchanged. lstCheckMojodiIsa is filled by the callee through
            // ref and is read only when the returned list is empty.
            List<ErrorEntity> lstmanfi = kala.CheckVirtualMojoodi(LstDeleteSanadKala, LstMojodiKomykiTrue, CGolobalValue.year,GetKalaFromPymankar.GGetKalaFromPymankarID, GetKalaFromPymankar.OperKind, kind, ref lstCheckMojodiIsa);
            if (lstmanfi.Count > 0)
            {
                // A non-empty result blocks the operation and lists the returned entries in the
                // message box.
                FMessageBox.Show("موجودی کالاهای ذیل برای انجام این عملیات کافی نمیباشد", "کمبود موجودی کالا", MessageBoxIcon.Error, lstmanfi);
                return false;
            }
            else
            {
                // Entries found only in the ref list are shown as a warning, and the operation
                // still goes ahead.
                if (lstCheckMojodiIsa.Count > 0)
                    FMessageBox.Show("موجودی کالاهای ذیل بعد از انجام این عملیات منفی میشود", "کمبود موجودی کالا", MessageBoxIcon.Warning, lstCheckMojodiIsa);
                return true;
            }
        }

        #region SaveData
        /// <summary>
        /// Selecting the date box first moves focus away from whatever control is being edited. Its
        /// Leave handler, for example txtQuantity_Leave, which rescales Ing rows, therefore runs
        /// before CanSave reads the values. The model is then rebuilt from the controls instead of
        /// being edited in place.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            txtGetKalaFromPymankarDate.Select();
            if (!CanSave())
                return;

            GetKalaFromPymankarModel tmp = new GetKalaFromPymankarModel();
            tmp.GetKalaFromPymankarNo = txtNo.Text;
            tmp.GetKalaFromPymankarDate = txtGetKalaFromPymankarDate.Text;

            // Every Tag parsed in this method must hold a Guid or its string form, or the Guid
            // constructor throws. txtSendNo.Tag may hold either form, because btnSendNo_Click
            // stores a string and the other paths store a Guid.
            tmp.GSendKalaToPymankarID = new Guid(txtSendNo.Tag.ToString());
            tmp.SendKalaToPymankarNo = txtSendNo.Text;
            // SendKalaToPymankarDate is filled from the dispatch date box.
            tmp.SendKalaToPymankarDate = TxtSendDate.Text;
            tmp.AtfNo = txtAtfNo.Text;
            tmp.SendAtfNo = txtSendAtfNo.Text;

            tmp.GInvPeymankarId = new Guid( txtInvPeymankar.Tag.ToString());
            tmp.InvPeymankarName = txtInvPeymankar.Text;
            
            tmp.RegDate = txtRegDate.Text;
            tmp.GPersonID = new Guid(txtPeymankarCode.Tag.ToString());
            tmp.GSubDetailId = new Guid(txtPeymankarName.Tag.ToString());
            tmp.PersonCode = txtPeymankarCode.Text;
            tmp.PersonName = txtPeymankarName.Text;
            
            
            tmp.GFormulaID= new Guid(txtFormulaCode.Tag.ToString() );
            tmp.FormulaCode = txtFormulaCode.Text;
            tmp.FormulaName = txtFormulaName.Text;
            tmp.Quantity = decimal.Parse(txtQuantity.Value.ToString());
            tmp.OrderNo = txtOrder.Text;
            tmp.GKalaId = new Guid(txtKalaNo.Tag.ToString());
            tmp.KalaNo = txtKalaNo.Text;
            tmp.KalaName = txtKalaName.Text;
            tmp.CustName = txtCustName.Text;
            tmp.Vahed1 = txtKalaUnitName.Text;
            tmp.GInvId = new Guid( txtInvCode.Tag.ToString() );
            tmp.InvCode = txtInvCode.Text;
            tmp.InvName = txtInvName.Text;

            // The sanad ID and number come from the loaded record, so Update and Delete keep that
            // link. In Insert mode they hold whatever a new GetKalaFromPymankarModel holds.
            tmp.GSanadId = GetKalaFromPymankar.GSanadId;
            tmp.SanadNo = GetKalaFromPymankar.SanadNo;

            //Insert , Update GetKalaFromPymankarIng
            tmp.LstGetKalaFromPymankarIng = new List<GetKalaFromPymankarIngModel>();
            foreach (GetKalaFromPymankarIngModel ging in GetKalaFromPymankarIngBS)
            {
                tmp.LstGetKalaFromPymankarIng.Add(ging);
            }
            //Insert , Update or Delete GetKalaFromPymankarLoss
            tmp.LstGetKalaFromPymankarLoss = new List<GetKalaFromPymankarLossModel>();
            foreach (GetKalaFromPymankarLossModel gloss in GetKalaFromPymankarlossBS)
            {
                tmp.LstGetKalaFromPymankarLoss.Add(gloss);
            }
            //Insert , Update or Delete GetKalaFromPymankarService
            tmp.LstGetKalaFromPymankarService = new List<GetKalaFromPymankarServiceModel>();
            foreach (GetKalaFromPymankarServiceModel gserv in GetKalaFromPymankarServiceBS)
            {
                tmp.LstGetKalaFromPymankarService.Add(gserv);
            }
            // Only Insert, Update and Delete have a case. In View mode, which reaches this point
            // only through F5, nothing is written and DialogResult stays unset.
            GetKalaFromPymankarBLL bll = new GetKalaFromPymankarBLL();
            switch (m_FormMode)
            {
                case FormMode.Insert:
                    {
                        tmp.CreatedBy = AHelper.GuCode;
                        tmp.CreatedDate = AHelper.ToShamsi(DateTime.Now);
                        tmp.LastUpdatedBy = new Guid();
                        tmp.LastUpdatedDate = "";
                        // The number is fetched again just before the insert and written back to
                        // txtNo. The saved number is therefore the one current at save time, not
                        // the one shown when the form opened.
                        txtNo.Text = GetKalaFromPymankarDAL.SelectNextNo();
                        tmp.GetKalaFromPymankarNo = txtNo.Text;
                        // The returned model replaces GetKalaFromPymankar so the caller sees the
                        // stored values. Setting DialogResult closes the form when it is shown
                        // modally.
                        tmp = bll.Insert(tmp, AHelper.FinancialYear, BuyAndSale.CGolobalValue.globalValue.GMPardakhtAccCodeID);
                        GetKalaFromPymankar = tmp;
                        DialogResult = DialogResult.OK;
                        break;
                    }
                case FormMode.Update:
                    {
                        // The identity and creation fields come from the loaded record, not from
                        // the controls, so an update keeps the original creator and creation date.
                        tmp.GGetKalaFromPymankarID = GetKalaFromPymankar.GGetKalaFromPymankarID;
                        tmp.CreatedBy = GetKalaFromPymankar.CreatedBy;
                        tmp.CreatedDate = GetKalaFromPymankar.CreatedDate;

                        tmp.LastUpdatedBy = AHelper.GuCode;
                        tmp.LastUpdatedDate = AHelper.ToShamsi(DateTime.Now);
                        tmp.GetKalaFromPymankarNo = txtNo.Text;

                        tmp = bll.Update(tmp, AHelper.FinancialYear, BuyAndSale.CGolobalValue.globalValue.GMPardakhtAccCodeID);
                        GetKalaFromPymankar = tmp;
                        DialogResult = DialogResult.OK;

                        break;
                    }
                case FormMode.Delete:
                    {
                        // Only the ID is added for delete. The whole model was already built
                        // above, so the Tag parsing must still succeed in Delete mode.
                        tmp.GGetKalaFromPymankarID = GetKalaFromPymankar.GGetKalaFromPymankarID;
                        bll.Delete(tmp, AHelper.GuCode);
                        DialogResult = DialogResult.OK;
                        break;
                    }
            }

        }



        #region CanSave
        /// <summary>
        /// Delete mode skips the field checks and runs only the stock check, with kind 0. Otherwise
        /// the checks stop at the first failure, each showing its own message. The stock check runs
        /// last, so it reaches the database only after every field check has passed. The method
        /// also has side effects: it reloads the global settings and may fill txtAtfNo.
        /// </summary>
        private bool CanSave()
        {
            if (m_FormMode == FormMode.Delete)
                return CheckMojodiKala(0);

            // The global settings are reloaded before GMPardakhtAccCodeID is read, because
            // btnSave_Click passes that ID to both Insert and Update.
            BuyAndSale.CGolobalValue.getGlobalValue();
            if (BuyAndSale.CGolobalValue.globalValue == null || BuyAndSale.CGolobalValue.globalValue.GMPardakhtAccCodeID == Guid.Empty)
            {
                FMessageBox.Show(" حساب پرداخت به طرف حساب در تنظیمات سند فروش تعیین نشده است.", "خطاي ورود اطلاعات", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (txtGetKalaFromPymankarDate.Text.Trim() == string.Empty)
            {
                FMessageBox.Show(" تاریخ  وارد شده نامعتبر است", "خطاي ورود اطلاعات", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (txtNo.Text.Trim() == string.Empty)
            {
                FMessageBox.Show(" شماره وارد شده نامعتبر است", "خطاي ورود اطلاعات", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // No message is shown here when CheckYearDate returns false.
            if (!CGolobalValue.CheckYearDate(txtGetKalaFromPymankarDate.Text))
                return false;
            if (txtPeymankarCode.Text == "")
            {
                FMessageBox.Show("پیمانکار را انتخاب کنید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (txtInvCode.Text == "")
            {
                FMessageBox.Show("انبار را انتخاب کنید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
          
            if (txtKalaNo.Text == "")
            {
                FMessageBox.Show("محصول را انتخاب کنید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // An empty AtfNo is filled with the record number. The box keeps this value even if a
            // later check fails.
            if (txtAtfNo.Text.Trim() == string.Empty)
                txtAtfNo.Text = txtNo.Text;
            if (txtRegDate.Text.Trim() == string.Empty)
            {
                FMessageBox.Show("تاریخ ثبت وارد شده نامعتبر است", "خطاي ورود اطلاعات", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (txtPeymankarCode.Text.Trim() == string.Empty)
            {
                FMessageBox.Show(" کد پیمانکار وارد شده نامعتبر است", "خطاي ورود اطلاعات", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // At least one Ing row and at least one service row are required.
            if (GetKalaFromPymankarIngBS.Count == 0)
            {
                FMessageBox.Show("مواد مصرفی برای تولید پیمانکار انتخاب نشده است.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (GetKalaFromPymankarServiceBS.Count == 0)
            {
                FMessageBox.Show("خدمات انجام شده برای تولید پیمانکار انتخاب نشده است.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Receipt dates shorter than ten characters are rejected.
            if (txtGetKalaFromPymankarDate.Text.Length < 10)
            {
                FMessageBox.Show("تاریخ دریافت کالا از پیمانکار اشتباه است.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // This is a yes/no question, not an error: the user may still save when StoreWieldDAL
            // reports a match on this date. Guid.Empty is passed as the second argument.
            if (StoreWieldDAL.SelectByInvDate(txtGetKalaFromPymankarDate.Text, new Guid())==true)
            {
                if (FMessageBox.Show("در این تاریخ انبارگردانی ثبت شده است.\r\nآیا تمایل به ثبت کاردکس در این تاریخ را دارید؟", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return false;
            }
            // The dates are compared as strings, which orders them correctly only when both use
            // the same fixed-width year-month-day layout. An empty TxtSendDate sorts before any
            // non-empty text, so the check passes when no SendKalaToPymankar record is linked.
            if (txtGetKalaFromPymankarDate.Text.CompareTo(TxtSendDate.Text) < 0)
            {
                FMessageBox.Show("تاریخ دریافت کالا از پیمانکار اشتباه است.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Zero and negative received quantities are rejected, and focus returns to
            // txtQuantity.
            if (decimal.Parse( txtQuantity.Value.ToString())<= 0)
            {
                FMessageBox.Show("مقدار دریافت کالا از پیمانکار اشتباه است.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtQuantity.Focus();
                return false;
            }
            // The TotalPrice values of all service rows are summed, and a zero sum blocks saving.
            // Positive and negative totals that cancel each other out also give zero.
            decimal CheckTotalPrice=0;
            foreach (GetKalaFromPymankarServiceModel doserv in GetKalaFromPymankarServiceBS)
            {
               
                CheckTotalPrice += doserv.TotalPrice;
            }
            if (CheckTotalPrice == 0)
            {
                FMessageBox.Show("امکان ذخیره فرم بدون قیمت وجود ندارد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return CheckMojodiKala(1);
        }
        #endregion

        #region FormInfo_KeyDown

        /// <summary>
        /// Enter moves focus to the next control like Tab, F5 runs the save path and Escape closes
        /// the form. The handlers are called with null arguments, which they do not read.
        /// </summary>
        private void FormServiceInfo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                ProcessTabKey(true);
                e.Handled = true;
            }
            if (e.KeyCode == Keys.F5)
            {
                btnSave_Click(null, null);
            }
            if (e.KeyCode == Keys.Escape)
            {
                btnCancel_Click(null, null);
            }
        }
        #endregion
        #region Button Event

        #region Button CancelOnClick

        /// <summary>
        /// Only closes the form; nothing is saved and DialogResult is not set here.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion


        #endregion

        #endregion

        #endregion
       

        #region Kala In

        #region GrdInvName_ColumnButtonClick
        /// <summary>
        /// Chooses a branch from the current column, not from e, so GrdInvName_KeyDown can call it
        /// with null arguments. Each branch opens a picker and writes the choice into the grid
        /// cells with SetValue. When the current row is a data record rather than the new-row line,
        /// it also writes the choice into the bound GetKalaFromPymankarLossModel and then calls
        /// Refetch.
        /// </summary>
        private void GrdInvName_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            if (GrdInvName.CurrentColumn.DataMember.ToLower() == "invcode")
            {

                FormInvLookup frm = new FormInvLookup();
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    GrdInvName.SetValue("GInvId", frm.CurrentInv.GInvID);
                    GrdInvName.SetValue("InvCode", frm.CurrentInv.InvCode);
                    GrdInvName.SetValue("InvName", frm.CurrentInv.InvName);
                    // txtKalaLossNo is set to the chosen code so that GrdInvName_EndCustomEdit,
                    // which compares this box with the cell value, finds the two equal.
                    txtKalaLossNo.Text = frm.CurrentInv.InvCode;
                    if (GrdInvName.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).GInvID = frm.CurrentInv.GInvID;
                        ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).Invcode = frm.CurrentInv.InvCode;
                        ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).InvName = frm.CurrentInv.InvName;

                        GrdInvName.Refetch();
                    }
                }
            }
            else if (GrdInvName.CurrentColumn.DataMember.ToLower() == "kalano")
            {
                // A product can be picked only after a warehouse. The GInvId cell must be
                // non-null, non-empty and not "0", because its value is parsed into the Guid that
                // filters FormKalaList.
                if (GrdInvName.GetValue("GInvId") == null || GrdInvName.GetValue("GInvId").ToString() == string.Empty
                    || GrdInvName.GetValue("GInvId").ToString() == "0")
                {
                    FMessageBox.Show("انبار را انتخاب نمایید", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The current KalaName, if any, is handed to FormKalaList as its starting search
                // text.
                string sText = "";
                if (GrdInvName.GetValue("KalaName") != null)
                    sText = GrdInvName.GetValue("KalaName").ToString();
                Guid gkalaid = Guid.Empty;
                BuyAndSale.FormKalaList frm = new BuyAndSale.FormKalaList(gkalaid,
                                 new Guid(GrdInvName.GetValue("GInvId").ToString()),
                                 false, sText, 0,
                                                                                 Guid.Empty, Guid.Empty, "", false);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    txtKalaLossNo.Text = frm.KalaSelect.KalaNo;
                    GrdInvName.SetValue("KalaNo", frm.KalaSelect.KalaNo);
                    GrdInvName.SetValue("GKalaId", frm.KalaSelect.GKalaID);

                    GrdInvName.SetValue("KalaName", frm.KalaSelect.KalaName);
                    GrdInvName.SetValue("Vahed1", frm.KalaSelect.vahed1);
                    if (GrdInvName.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).GKalaID = frm.KalaSelect.GKalaID;
                        ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).KalaName = frm.KalaSelect.KalaName;
                        ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).Vahed1 = frm.KalaSelect.vahed1;
                        ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).KalaNo = frm.KalaSelect.KalaNo;
                        GrdInvName.Refetch();
                    }
                }

            }
            else if (GrdInvName.CurrentColumn.DataMember.ToLower() == "secunitname")
            {
                // Secondary units are looked up per product, so nothing happens until the row has
                // a non-empty GKalaID.
                if (GrdInvName.GetValue("GKalaID") == null ||
                    GrdInvName.GetValue("GKalaID").ToString() == Guid.Empty.ToString())
                    return;
                FormkalaUnit frm = new FormkalaUnit(new Guid(GrdInvName.GetValue("GKalaID").ToString()));
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    GrdInvName.SetValue("SecUnitName", frm.SecondaryUnit.SecUnitName);
                    GrdInvName.SetValue("GSecUnitID", frm.SecondaryUnit.GSecUnitID);
                    if (GrdInvName.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).SecUnitName = frm.SecondaryUnit.SecUnitName;
                        ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).GSecUnitID = frm.SecondaryUnit.GSecUnitID;
                        GrdInvName.Refetch();
                    }
                }

            }


        }
        #endregion

        #region AutoOpenKalaListIng
        /// <summary>
        /// Clears the product fields of the current GrdInvName row and txtKalaLossNo. Under a
        /// record-row check it also resets the matching fields of the current
        /// GetKalaFromPymankarLossModel.
        /// </summary>
        private void AutoOpenKalaListIng(Guid GInvID)
        {

            txtKalaLossNo.Text = "";
            GrdInvName.SetValue("KalaNo", "");
            GrdInvName.SetValue("GKalaID", new Guid());
            GrdInvName.SetValue("KalaName", "");
            GrdInvName.SetValue("KalaUnitName", "");

            string sText = "";
            if (GrdInvName.GetValue("KalaName") != null)
                sText = GrdInvName.GetValue("KalaName").ToString();
            if (GrdKalaName.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
            {
                ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).GKalaID = new Guid();
                ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).KalaName = "";
                ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).Vahed1 = "";
                ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).KalaNo = "";
            }
        }
        #endregion

        #region GrdInvName_DeletingRecord
        /// <summary>
        /// Asks for confirmation; any answer other than Yes cancels the grid's delete.
        /// </summary>
        private void GrdInvName_DeletingRecord(object sender, Janus.Windows.GridEX.RowActionCancelEventArgs e)
        {
            if (FMessageBox.Show("آیا رکورد حذف شود؟", "سوال", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                e.Cancel = true;
        }
        #endregion

        #region GrdInvName_KeyDown
        /// <summary>
        /// F3 opens the picker for the current column, the same as clicking its button.
        /// </summary>
        private void GrdInvName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
                GrdInvName_ColumnButtonClick(null, null);
        }

        #endregion

        #region GrdInvName_AddingRecord
        /// <summary>
        /// The new-row line is added only when CanSaveRowInv passes; otherwise the add is
        /// cancelled.
        /// </summary>
        private void GrdInvName_AddingRecord(object sender, CancelEventArgs e)
        {
            if (!CanSaveRowInv())
                e.Cancel = true;
        }
        #endregion

        #region CanSaveRow
        /// <summary>
        /// A loss row needs an InvCode, a KalaNo and a Quantity that parses to a non-zero number.
        /// Negative quantities pass this check.
        /// </summary>
        private bool CanSaveRowInv()
        {
            if (GrdInvName.GetValue("InvCode") == null || GrdInvName.GetValue("InvCode").ToString() == "")
                return false;
            else if (GrdInvName.GetValue("KalaNo") == null || GrdInvName.GetValue("KalaNo").ToString() == "")
                return false;
            else if (GrdInvName.GetValue("Quantity") == null || GrdInvName.GetValue("Quantity").ToString() == "" ||
                     decimal.Parse(GrdInvName.GetValue("Quantity").ToString()) == 0)
                return false;

            return true;
        }
        #endregion

        #region GrdInvName_EndCustomEdit
        /// <summary>
        /// Turns the text typed into txtKalaLossNo into a lookup. A null cell value with text in
        /// the box becomes an empty string, so the comparison below sees a change. A null value
        /// with an empty box ends the handler. Nothing is looked up while the box still equals the
        /// cell value.
        /// </summary>
        private void GrdInvName_EndCustomEdit(object sender, Janus.Windows.GridEX.EndCustomEditEventArgs e)
        {
            if (e.Value == null)
            {
                if (txtKalaLossNo.Text != string.Empty)
                    e.Value = string.Empty;
                else return;
            }

            // Product branch. A miss clears the ID and number and puts a not-found text in
            // KalaName, so CanSaveRowInv rejects the row on its empty KalaNo. A hit fills the ID,
            // number, name and unit, and copies them into the bound model for data rows.
            if (e.Column.DataMember.ToLower() == "kalano")
            {
                if (txtKalaLossNo.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    e.DataChanged = true;
                    e.Value = txtKalaLossNo.Text;

                    KalaModel kala = KalaDAL.SelectByKalaNo(txtKalaLossNo.Text.Trim(), AHelper.GuCode);
                    if (kala == null)
                    {
                        e.Row.Cells["GkalaID"].Value = new Guid();
                        e.Row.Cells["KalaNo"].Value = "";
                        e.Row.Cells["KalaName"].Value = "کالا پیدا نشد";
                        e.Row.Cells["vahed1"].Value = "";
                        return;
                    }
                    else
                    {
                        e.Row.Cells["GkalaID"].Value = kala.GKalaID;
                        e.Row.Cells["KalaNo"].Value = kala.KalaNo;
                        e.Row.Cells["KalaName"].Value = kala.KalaName;
                        e.Row.Cells["vahed1"].Value = kala.vahed1;
                        if (GrdInvName.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                        {
                            ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).GKalaID = kala.GKalaID;
                            ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).KalaNo = kala.KalaNo;
                            ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).KalaName = kala.KalaName;
                            ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).Vahed1 = kala.vahed1;
                        }
                    }
                }
            }
            else if (e.Column.DataMember.ToLower() == "invcode")
            {

                // Warehouse branch, same pattern. A miss clears the ID and code and shows a
                // not-found text in InvName, so CanSaveRowInv rejects the row on its empty
                // InvCode.
                if (txtKalaLossNo.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    e.DataChanged = true;
                    e.Value = txtKalaLossNo.Text;

                    InvModel inv = InvDAL.SelectByInvCode(txtKalaLossNo.Text.Trim());
                    if (inv == null)
                    {
                        e.Row.Cells["GInvId"].Value = new Guid();
                        e.Row.Cells["InvCode"].Value = "";
                        e.Row.Cells["InvName"].Value = "انبار پیدا نشد";
                        return;
                    }
                    else
                    {

                        e.Row.Cells["GInvID"].Value = inv.GInvID;
                        e.Row.Cells["InvCode"].Value = inv.InvCode;
                        e.Row.Cells["InvName"].Value = inv.InvName;
                        if (GrdInvName.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                        {
                            ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).GInvID = inv.GInvID;
                            ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).Invcode = inv.InvCode;
                            ((GetKalaFromPymankarLossModel)GetKalaFromPymankarlossBS.Current).InvName = inv.InvName;
                        }
                    }
                }
            }

        }
        #endregion

        #region GrdInvName_InitCustomEdit
        /// <summary>
        /// InvCode and KalaNo are both edited through the single box txtKalaLossNo, whose text then
        /// carries the edit to GrdInvName_EndCustomEdit. When editing starts from a keystroke, the
        /// box starts with that character and the caret after it. Otherwise it shows the current
        /// value, fully selected.
        /// </summary>
        private void GrdInvName_InitCustomEdit(object sender, Janus.Windows.GridEX.InitCustomEditEventArgs e)
        {
            if (e.Column.DataMember.ToLower() == "invcode")
            {
                if (e.EditChar != '\0' && txtKalaLossNo.ReadOnly == false)
                {
                    txtKalaLossNo.Text = e.EditChar.ToString();
                    txtKalaLossNo.SelectionStart = txtKalaLossNo.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtKalaLossNo.Text = string.Empty;
                    else
                        txtKalaLossNo.Text = e.Value.ToString();
                    txtKalaLossNo.SelectionLength = txtKalaLossNo.Text.Length;
                }
                e.EditControl = txtKalaLossNo;
            }
            else if (e.Column.DataMember.ToLower() == "kalano")
            {
                if (e.EditChar != '\0' && txtKalaLossNo.ReadOnly == false)
                {
                    txtKalaLossNo.Text = e.EditChar.ToString();
                    txtKalaLossNo.SelectionStart = txtKalaLossNo.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtKalaLossNo.Text = string.Empty;
                    else
                        txtKalaLossNo.Text = e.Value.ToString();
                    txtKalaLossNo.SelectionLength = txtKalaLossNo.Text.Length;
                }
                e.EditControl = txtKalaLossNo;
            }
        }
        #endregion

        #region GrdInvName_RecordsDeleted
        /// <summary>
        /// Refetch redraws the grid from its binding source after rows are removed.
        /// </summary>
        private void GrdInvName_RecordsDeleted(object sender, EventArgs e)
        {
            GrdInvName.Refetch();
        }

        #endregion

        #region Event textbox

        #region txtFromDate_KeyPress
        /// <summary>
        /// Passes both arguments by reference to CFormTools.ChekDate, so the helper can change the
        /// key-press handling.
        /// </summary>
        private void txtFromDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            CFormTools.ChekDate(ref sender, ref e);
        }
        #endregion


        #endregion

        #endregion
        #region btnSrchTafzil_Click
        /// <summary>
        /// Picks the person through FormCustomerList with CustomerKind.FormulaAndOutput. The code
        /// and ID go to txtPeymankarCode, the name and sub-detail ID to txtPeymankarName, and
        /// btnSave_Click reads both Tags. The price list lstPyst is then reloaded for the current
        /// receipt date; an empty result only warns.
        /// </summary>
        private void btnSrchTafzil_Click(object sender, EventArgs e)
        {
            FormCustomerList frm = new FormCustomerList(CustomerKind.FormulaAndOutput, false, "");
            if (frm.ShowDialog() == DialogResult.OK)
            {
                txtPeymankarCode.Text = frm.CustomerSelect.CustNo;
                txtPeymankarCode.Tag = frm.CustomerSelect.GCustomerID;
                txtPeymankarName.Text = frm.CustomerSelect.CustName;
                txtPeymankarName.Tag = frm.CustomerSelect.GSubDetailID;
                
                lstPyst = PymankarStatmentDetailDAL.SelectByPersonId(frm.CustomerSelect.GCustomerID, txtGetKalaFromPymankarDate.Text);
                if (lstPyst.Count == 0)
                    FMessageBox.Show("هیچ تعرفه ای برای خدمات این پیمانکار در این تاریخ تعریف نشده است.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                
               
            }

        }
        #endregion

        #region btnSendNo_Click
        /// <summary>
        /// Links a SendKalaToPymankar record of the selected person and copies its header, product,
        /// formula and warehouse fields into the form. The person must be chosen first because its
        /// ID filters FormSendKalaToPymankarMain. Ing rows are then built from the record's detail
        /// lines, scaled to the quantity still due, and appended to GetKalaFromPymankarIngBS
        /// without removing existing rows.
        /// </summary>
        private void btnSendNo_Click(object sender, EventArgs e)
        {
            if (txtPeymankarCode.Text==string.Empty )
            {
                FMessageBox.Show("پیمانکار را انتخاب کنید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Guid gPeymankerid = new Guid(txtPeymankarCode.Tag.ToString());
            FormSendKalaToPymankarMain frm = new FormSendKalaToPymankarMain(gPeymankerid);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The form's AtfNo and RegDate are overwritten with the values of the linked
                // record.
                txtAtfNo.Text= frm.SendKalaToPymankar.AtfNo;
                txtRegDate.Text= frm.SendKalaToPymankar.RegTime;
                txtPeymankarCode.Tag= frm.SendKalaToPymankar.GPersonID;
                txtPeymankarCode.Text= frm.SendKalaToPymankar.PersonCode;
                txtPeymankarName.Text= frm.SendKalaToPymankar.PersonName;
                // Stored here as a string. CalculateRemain and btnSave_Click both go through
                // ToString, so either form parses.
                txtSendNo.Tag = frm.SendKalaToPymankar.GSendKalaToPymankarID.ToString();
                txtSendNo.Text=frm.SendKalaToPymankar.SendKalaToPymankarNo;
                TxtSendDate.Text=frm.SendKalaToPymankar.SendKalaToPymankarDate;
                txtSendQuantity.Text = frm.SendKalaToPymankar.Quantity.ToString();
               txtSendAtfNo.Text=frm.SendKalaToPymankar.AtfNo;
                txtFormulaCode.Tag=frm.SendKalaToPymankar.GFormulaID;
                txtFormulaCode.Text=frm.SendKalaToPymankar.FormulaCode;
                txtFormulaName.Text=frm.SendKalaToPymankar.FormulaName;
                txtInvPeymankar.Tag = frm.SendKalaToPymankar.GInvId;
                txtInvPeymankar.Text=frm.SendKalaToPymankar.InvName;
                txtKalaNo.Tag=frm.SendKalaToPymankar.GKalaId;
                txtKalaNo.Text=frm.SendKalaToPymankar.KalaNo;
                txtKalaName.Text=frm.SendKalaToPymankar.KalaName;
                txtCustName.Text=frm.SendKalaToPymankar.CustName;
                txtKalaUnitName.Text=frm.SendKalaToPymankar.Vahed1;
                txtFaniNo.Text=frm.SendKalaToPymankar.FaniNo;
                txtOrder.Text=frm.SendKalaToPymankar.OrderNo;
                // CalculateRemain must come after the assignments to txtSendNo.Tag and
                // txtSendQuantity, because it reads both. It also puts the remainder into
                // txtQuantity.
                decimal dquantity=CalculateRemain();

                foreach (var dioSendKala in frm.SendKalaToPymankar.LstSendKalaToPymankarDetail)
                {
                    GetKalaFromPymankarIngModel ging = new GetKalaFromPymankarIngModel();
                    ging.GInvID = frm.SendKalaToPymankar.GInvId;
                    ging.InvCode = frm.SendKalaToPymankar.InvCode;
                    ging.InvName = frm.SendKalaToPymankar.InvName;
                    ging.GKalaID = dioSendKala.GkalaID;
                    ging.KalaNo = dioSendKala.KalaNo;
                    ging.KalaName = dioSendKala.KalaName;
                    ging.Vahed1 = dioSendKala.KalaUnitName;
                    ging.Quantity = dioSendKala.Quantity;
                    ging.SecUnitName = dioSendKala.SecUnitName;
                    ging.SecUnitQuantity = dioSendKala.SecUnitQuantity;
                    ging.SefareshNo = dioSendKala.SefareshNo;
                    ging.RadyabiNo = dioSendKala.RadyabiNo;
                    ging.Descript = dioSendKala.Descript;
                    // Each detail line is scaled by the remainder over the sent quantity. Example:
                    // sent 100 and received before 40 leave a remainder of 60, so a detail of 250
                    // becomes 250 × 60 / 100 = 150. With a sent quantity of zero the line keeps
                    // its original quantities and no division takes place.
                    if (frm.SendKalaToPymankar.Quantity > 0)
                    {
                        ging.Quantity = (dioSendKala.Quantity * dquantity) / frm.SendKalaToPymankar.Quantity;
                        ging.SecUnitQuantity = (dioSendKala.SecUnitQuantity * dquantity) / frm.SendKalaToPymankar.Quantity;
                    }

                    GetKalaFromPymankarIngBS.Add(ging);
                }
                
                
                

            }
            // Focus moves to the warehouse box whether or not a record was picked.
            txtInvCode.Select();
        }
        #endregion   

        #region CalculateRemain
        /// <summary>
        /// Works out the remaining quantity of the linked SendKalaToPymankar record: the sent
        /// quantity minus what GetKalaFromPymankarDAL.SumDaryaftGhabl returns for it up to the
        /// receipt date, with this record's ID passed along. It shows the prior sum and the
        /// remainder, sets txtQuantity to the remainder and txtRemainQuantity to zero, and returns
        /// the remainder. Example: sent 100 and prior 30 give 70. txtSendNo.Tag must parse as a
        /// Guid.
        /// </summary>
        private decimal CalculateRemain()
        {
            Guid gSendPeymaneKarId = new Guid(txtSendNo.Tag.ToString());
            decimal SumBeforeQuantity = GetKalaFromPymankarDAL.SumDaryaftGhabl(gSendPeymaneKarId, txtGetKalaFromPymankarDate.Text, GetKalaFromPymankar.GGetKalaFromPymankarID);
            txtSumBeforeQuantity.Text = SumBeforeQuantity.ToString();
            decimal dSendRemainQuantity = decimal.Parse(txtSendQuantity.Value.ToString()) - SumBeforeQuantity;
            txtSendRemainQuantity.Text = dSendRemainQuantity.ToString();
            txtQuantity.Text = dSendRemainQuantity.ToString();
            txtRemainQuantity.Text = "0";
            return dSendRemainQuantity;
        }
        #endregion

        #region GrdKalaName_ColumnButtonClick
        /// <summary>
        /// Counterpart of GrdInvName_ColumnButtonClick for the Ing grid. It uses
        /// InventoryWin.FormLookUpInv as the warehouse picker and txtKalaIngNo as the shared edit
        /// box. It reads only CurrentColumn, so F3 can call it with null arguments.
        /// </summary>
        private void GrdKalaName_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            if (GrdKalaName.CurrentColumn.DataMember.ToLower() == "invcode")
            {

                InventoryWin.FormLookUpInv frmLookUpInv = new InventoryWin.FormLookUpInv(false);

                if (frmLookUpInv.ShowDialog() == DialogResult.OK)
                {
                    txtKalaIngNo.Text = frmLookUpInv.CurrentInv.InvCode;
                    GrdKalaName.SetValue("InvCode", frmLookUpInv.CurrentInv.InvCode);
                    GrdKalaName.SetValue("GInvID", frmLookUpInv.CurrentInv.GInvID);
                    GrdKalaName.SetValue("InvName", frmLookUpInv.CurrentInv.InvName);
                    if (GrdKalaName.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).GInvID = frmLookUpInv.CurrentInv.GInvID;
                        ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).InvCode = frmLookUpInv.CurrentInv.InvCode;
                        ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).InvName = frmLookUpInv.CurrentInv.InvName;
                        GrdInvName.Refetch();
                    }
                }
            }
            else if (GrdKalaName.CurrentColumn.DataMember.ToLower() == "kalano")
            {
                // Without a warehouse code the product button does nothing; otherwise GInvId is
                // parsed to filter FormKalaList.
                if (GrdKalaName.GetValue("InvCode") == null || GrdKalaName.GetValue("InvCode").ToString() == "")
                    return;

                Guid gInvId = new Guid(GrdKalaName.GetValue("GInvId").ToString());

                string sText = "";
                if (GrdKalaName.GetValue("KalaName") != null)
                    sText = GrdKalaName.GetValue("KalaName").ToString();

                BuyAndSale.FormKalaList frm = new BuyAndSale.FormKalaList(new Guid(), gInvId,
                                                                           false, sText, 0, new Guid(), new Guid(), "",false);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    txtKalaIngNo.Text = frm.KalaSelect.KalaNo;
                    GrdKalaName.SetValue("KalaNo", frm.KalaSelect.KalaNo);
                    GrdKalaName.SetValue("GKalaId", frm.KalaSelect.GKalaID);
                    GrdKalaName.SetValue("KalaName", frm.KalaSelect.KalaName);
                    GrdKalaName.SetValue("Vahed1", frm.KalaSelect.vahed1);
                    if (GrdKalaName.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).GKalaID = frm.KalaSelect.GKalaID;
                        ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).KalaName = frm.KalaSelect.KalaName;
                        ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).Vahed1 = frm.KalaSelect.vahed1;
                        ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).KalaNo = frm.KalaSelect.KalaNo;
                        GrdInvName.Refetch();
                    }



                }
            }
            else if (GrdKalaName.CurrentColumn.DataMember == "SecUnitName")
            {
                // In this branch the SecUnitName column name is matched case-sensitively, unlike
                // the other two branches. No secondary-unit picker opens until the row has a
                // product ID.
                if (GrdKalaName.GetValue("GKalaID") == null ||
                    GrdKalaName.GetValue("GKalaID").ToString() == Guid.Empty.ToString())
                    return;
                FormkalaUnit frm = new FormkalaUnit(new Guid(GrdKalaName.GetValue("GKalaID").ToString()));
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    GrdKalaName.SetValue("SecUnitName", frm.SecondaryUnit.SecUnitName);
                    GrdKalaName.SetValue("GSecUnitID", frm.SecondaryUnit.GSecUnitID);
                    if (GrdKalaName.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).SecUnitName = frm.SecondaryUnit.SecUnitName;
                        ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).GSecUnitID = frm.SecondaryUnit.GSecUnitID;
                        GrdInvName.Refetch();
                    }
                }

            }


        }
        #endregion

        #region GrdKalaName_DeletingRecord
        /// <summary>
        /// Asks for confirmation before an Ing row is removed; any answer other than Yes cancels.
        /// </summary>
        private void GrdKalaName_DeletingRecord(object sender, Janus.Windows.GridEX.RowActionCancelEventArgs e)
        {
            if (FMessageBox.Show("آیا رکورد حذف شود؟", "سوال", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                e.Cancel = true;
        }
        #endregion

        #region GrdKalaName_KeyDown
        /// <summary>
        /// F3 acts like the column button of the current cell.
        /// </summary>
        private void GrdKalaName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
                GrdKalaName_ColumnButtonClick(null, null);
        }

        #endregion

        #region GrdKalaName_AddingRecord
        /// <summary>
        /// New Ing rows are added only when CanSaveRowKala passes.
        /// </summary>
        private void GrdKalaName_AddingRecord(object sender, CancelEventArgs e)
        {
            if (!CanSaveRowKala())
                e.Cancel = true;
        }
        #endregion

        #region CanSaveRow
        /// <summary>
        /// Same rule as CanSaveRowInv, applied to GrdKalaName: a warehouse code, a product number
        /// and a non-zero quantity.
        /// </summary>
        private bool CanSaveRowKala()
        {
            if (GrdKalaName.GetValue("InvCode") == null || GrdKalaName.GetValue("InvCode").ToString() == "")
                return false;
            else if (GrdKalaName.GetValue("KalaNo") == null || GrdKalaName.GetValue("KalaNo").ToString() == "")
                return false;
            else if (GrdKalaName.GetValue("Quantity") == null || GrdKalaName.GetValue("Quantity").ToString() == "" ||
                     decimal.Parse(GrdKalaName.GetValue("Quantity").ToString()) == 0)
                return false;

            return true;
        }
        #endregion


        #region GrdKalaName_EndCustomEdit
        /// <summary>
        /// Runs the lookup after editing in txtKalaIngNo, with the same null handling as
        /// GrdInvName_EndCustomEdit. The warehouse branch passes AHelper.GuCode as a second
        /// argument to InvDAL.SelectByInvCode. The else branch handles KalaNo, the only other
        /// column that GrdKalaName_InitCustomEdit gives this editor.
        /// </summary>
        private void GrdKalaName_EndCustomEdit(object sender, Janus.Windows.GridEX.EndCustomEditEventArgs e)
        {
            if (e.Value == null)
            {
                if (txtKalaIngNo.Text != string.Empty)
                    e.Value = string.Empty;
                else return;
            }

            if (e.Column.DataMember.ToLower() == "invcode")
            {

                if (txtKalaIngNo.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    e.DataChanged = true;
                    e.Value = txtKalaIngNo.Text;

                    InvModel inv = InvDAL.SelectByInvCode(txtKalaIngNo.Text.Trim(), AHelper.GuCode);
                    if (inv == null)
                    {
                        e.Row.Cells["GInvId"].Value = new Guid();
                        e.Row.Cells["InvCode"].Value = "";
                        e.Row.Cells["InvName"].Value = "انبار پیدا نشد";
                        return;
                    }
                    else
                    {
                        e.Row.Cells["GInvID"].Value = inv.GInvID;
                        e.Row.Cells["InvCode"].Value = inv.InvCode;
                        e.Row.Cells["InvName"].Value = inv.InvName;

                        if (GrdKalaName.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                        {
                            ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).GInvID = inv.GInvID;
                            ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).InvCode = inv.InvCode;
                            ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).InvName = inv.InvName;

                        }
                    }
                }
            }
            else
                if (txtKalaIngNo.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    e.DataChanged = true;
                    e.Value = txtKalaIngNo.Text;

                    KalaModel kala = KalaDAL.SelectByKalaNo(txtKalaIngNo.Text.Trim(), AHelper.GuCode);
                    // On a miss only GkalaID and KalaName change; the typed number stays in the
                    // cell.
                    if (kala == null)
                    {
                        e.Row.Cells["GkalaID"].Value = new Guid();
                        e.Row.Cells["KalaName"].Value = "کالا پیدا نشد";
                        return;
                    }
                    else
                    {
                        e.Row.Cells["GkalaID"].Value = kala.GKalaID;
                        e.Row.Cells["KalaNo"].Value = kala.KalaNo;
                        e.Row.Cells["KalaName"].Value = kala.KalaName;
                        e.Row.Cells["Vahed1"].Value = kala.vahed1;

                        if (GrdKalaName.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                        {
                            ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).GKalaID = kala.GKalaID;
                            ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).KalaNo = kala.KalaNo;
                            ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).KalaName = kala.KalaName;
                            ((GetKalaFromPymankarIngModel)GetKalaFromPymankarIngBS.Current).Vahed1 = kala.vahed1;

                        }
                    }
                }

        }
        #endregion

        #region GrdKalaName_InitCustomEdit
        /// <summary>
        /// Same editor hand-off as GrdInvName_InitCustomEdit, using txtKalaIngNo for both InvCode
        /// and KalaNo.
        /// </summary>
        private void GrdKalaName_InitCustomEdit(object sender, Janus.Windows.GridEX.InitCustomEditEventArgs e)
        {
            if (e.Column.DataMember.ToLower() == "invcode")
            {
                if (e.EditChar != '\0' && txtKalaIngNo.ReadOnly == false)
                {
                    txtKalaIngNo.Text = e.EditChar.ToString();
                    txtKalaIngNo.SelectionStart = txtKalaIngNo.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtKalaIngNo.Text = string.Empty;
                    else
                        txtKalaIngNo.Text = e.Value.ToString();
                    txtKalaIngNo.SelectionLength = txtKalaIngNo.Text.Length;
                }
                e.EditControl = txtKalaIngNo;
            }
            else
                if (e.Column.DataMember.ToLower() == "kalano")
                {
                    if (e.EditChar != '\0' && txtKalaIngNo.ReadOnly == false)
                    {
                        txtKalaIngNo.Text = e.EditChar.ToString();
                        txtKalaIngNo.SelectionStart = txtKalaIngNo.Text.Length;
                    }
                    else
                    {
                        if (e.Value == null)
                            txtKalaIngNo.Text = string.Empty;
                        else
                            txtKalaIngNo.Text = e.Value.ToString();
                        txtKalaIngNo.SelectionLength = txtKalaIngNo.Text.Length;
                    }
                    e.EditControl = txtKalaIngNo;
                }
        }
        #endregion

        #region GrdKalaName_RecordsDeleted
        /// <summary>
        /// Refetch after a deletion, so the row positions and the total row are redrawn.
        /// </summary>
        private void GrdKalaName_RecordsDeleted(object sender, EventArgs e)
        {
            GrdKalaName.Refetch();
        }

        #endregion

        #region txtQuantity_leave
        /// <summary>
        /// Rescales every Ing row by the ratio of the new received quantity to the old one, so the
        /// rows follow edits to txtQuantity. Example: old 60 and new 30 give 0.5, turning a row of
        /// 150 into 75. When the old value was zero the rows are left as they are and no division
        /// takes place, so an edit that starts from zero does not rescale them.
        /// </summary>
        private void txtQuantity_Leave(object sender, EventArgs e)
        {
            New_Quantity = decimal.Parse(txtQuantity.Value.ToString());
            // Empty text is parsed as zero. Non-empty text, including a negative remainder, keeps
            // its value.
            txtRemainQuantity.Text = (decimal.Parse(txtSendRemainQuantity.Value.ToString() == "" ? "0" : txtSendRemainQuantity.Value.ToString()) - New_Quantity).ToString();
            if (Old_Quantity == 0)
                return;
            decimal dchanged = New_Quantity / Old_Quantity;
            foreach (GetKalaFromPymankarIngModel item in GetKalaFromPymankarIngBS)
            {
                item.Quantity *= dchanged;
                item.SecUnitQuantity *= dchanged;
            }
            // Refetch shows the new quantities, since the items were changed directly rather than
            // through the grid.
            GrdKalaName.Refetch();
        }
        #endregion
        /// <summary>
        /// Records the quantity on entry; txtQuantity_Leave divides by it.
        /// </summary>
        private void txtQuantity_Enter(object sender, EventArgs e)
        {
            Old_Quantity = decimal.Parse(txtQuantity.Value.ToString());
        }


        /// <summary>
        /// Fills the primary screen's working area from the top-left corner, then applies the
        /// SaleFactor config: whether txtNo may be edited and how many decimals quantities show.
        /// For example, a Vahed1Decimal of 2 gives the format "N2". Without that config the
        /// designer formats remain. FillSanadKala_Old runs last, after InitForm has loaded the
        /// stored rows.
        /// </summary>
        private void FormGetKalaFromPymankarDetail_Load(object sender, EventArgs e)
        {
            Location = new Point(0, 0);
            this.Size = Screen.PrimaryScreen.WorkingArea.Size;

            ConfigEntity entConfig = SaleConfigDAL.Select("SaleFactor", AHelper.GuCode);
            if (entConfig != null)
            {
                txtNo.ReadOnly = !entConfig.CanChangeFactNo;
                // Primary-unit columns and boxes use Vahed1Decimal and secondary-unit columns use
                // Vahed2Decimal, both in the cells and in the total rows.
                GrdInvName.RootTable.Columns["Quantity"].FormatString =
                    "N" + entConfig.Vahed1Decimal.ToString();
                GrdInvName.RootTable.Columns["Quantity"].TotalFormatString =
                    "N" + entConfig.Vahed1Decimal.ToString();
                GrdInvName.RootTable.Columns["SecUnitQuantity"].FormatString =
                    "N" + entConfig.Vahed2Decimal.ToString();
                GrdInvName.RootTable.Columns["SecUnitQuantity"].TotalFormatString =
                    "N" + entConfig.Vahed2Decimal.ToString();

                GrdKalaName.RootTable.Columns["Quantity"].FormatString =
                    "N" + entConfig.Vahed1Decimal.ToString();
                GrdKalaName.RootTable.Columns["Quantity"].TotalFormatString =
                    "N" + entConfig.Vahed1Decimal.ToString();
                GrdKalaName.RootTable.Columns["SecUnitQuantity"].FormatString =
                    "N" + entConfig.Vahed2Decimal.ToString();
                GrdKalaName.RootTable.Columns["SecUnitQuantity"].TotalFormatString =
                    "N" + entConfig.Vahed2Decimal.ToString();

                GrdService.RootTable.Columns["Quantity"].FormatString =
                   "N" + entConfig.Vahed1Decimal.ToString();
                GrdService.RootTable.Columns["Quantity"].TotalFormatString =
                    "N" + entConfig.Vahed1Decimal.ToString();

                txtQuantity.FormatString = "N" + entConfig.Vahed1Decimal.ToString();
                txtSendQuantity.FormatString = "N" + entConfig.Vahed1Decimal.ToString();
                txtSendRemainQuantity.FormatString = "N" + entConfig.Vahed1Decimal.ToString();
                txtRemainQuantity.FormatString = "N" + entConfig.Vahed1Decimal.ToString();
                txtSumBeforeQuantity.FormatString = "N" + entConfig.Vahed1Decimal.ToString();
            }
            FillSanadKala_Old();
        }

        /// <summary>
        /// Snapshots the stock lines of the stored record in the same layout CheckMojodiKala
        /// builds: one product line with OperNo "1", one line per Ing row with "18", and two per
        /// loss row with "2" and "12". The product line uses the stored Quantity instead of
        /// txtQuantity. Values are copied into new entities at Load, so later grid edits leave the
        /// snapshot unchanged. In Insert mode the list stays empty.
        /// </summary>
        private void FillSanadKala_Old()
        {
            LstDeleteSanadKala = new List<SanadKalaEntity>();
            if (m_FormMode == FormMode.Insert)
                return;

            SanadKalaEntity entity = new SanadKalaEntity();
            entity.GKalaID = GetKalaFromPymankar.GKalaId;
            entity.Descript = "";
            entity.FinancialYear = CGolobalValue.year;
            entity.GInvID = GetKalaFromPymankar.GInvId;
            entity.GKalaSecUnitID = Guid.Empty;
            entity.GOperID = GetKalaFromPymankar.GGetKalaFromPymankarID;
            entity.IsAward = false;
            entity.OperDate = txtGetKalaFromPymankarDate.Text;
            entity.OperKind = GetKalaFromPymankar.OperKind;
            entity.OperNo = "1";
            entity.RadyabiNo = "";
            entity.SefareshNo = "";
            entity.Sadere = 0;
            entity.SecUnitSadere = 0;
            entity.Varede = GetKalaFromPymankar.Quantity;
            entity.SecUnitVarede = 0;
            entity.UnitPrice = 0;
            entity.OtherCost = 0;
            LstDeleteSanadKala.Add(entity);

            // Each Ing row becomes an outgoing line from its own warehouse.
            foreach (GetKalaFromPymankarIngModel ging in GetKalaFromPymankarIngBS)
            {
                entity = new SanadKalaEntity();
                entity.GKalaID = ging.GKalaID;
                entity.Descript = ging.Descript;
                entity.FinancialYear = CGolobalValue.year;
                entity.GInvID = ging.GInvID;
                entity.GKalaSecUnitID = ging.GSecUnitID;
                entity.GOperID = GetKalaFromPymankar.GGetKalaFromPymankarID;
                entity.IsAward = false;
                entity.OperDate = txtGetKalaFromPymankarDate.Text;
                entity.OperKind = GetKalaFromPymankar.OperKind;
                entity.OperNo = "18";
                entity.RadyabiNo = ging.RadyabiNo;
                entity.SefareshNo = ging.SefareshNo;
                entity.Sadere = ging.Quantity;
                entity.SecUnitSadere = ging.SecUnitQuantity;
                entity.Varede = 0;
                entity.SecUnitVarede = 0;
                entity.UnitPrice = 0;
                entity.OtherCost = 0;
                LstDeleteSanadKala.Add(entity);
            }
            // Each loss row is recorded as entering its own warehouse and leaving GInvPeymankarId.
            foreach (GetKalaFromPymankarLossModel gloss in GetKalaFromPymankarlossBS)
            {
                entity = new SanadKalaEntity();
                entity.GKalaID = gloss.GKalaID;
                entity.Descript = gloss.Descript;
                entity.FinancialYear = CGolobalValue.year;
                entity.GInvID = gloss.GInvID;
                entity.GKalaSecUnitID = gloss.GSecUnitID;
                entity.GOperID = GetKalaFromPymankar.GGetKalaFromPymankarID;
                entity.IsAward = false;
                entity.OperDate = txtGetKalaFromPymankarDate.Text;
                entity.OperKind = GetKalaFromPymankar.OperKind;
                entity.OperNo = "2";
                entity.RadyabiNo = gloss.RadyabiNo;
                entity.SefareshNo = gloss.SefareshNo;
                entity.Sadere = 0;
                entity.SecUnitSadere = 0;
                entity.Varede = gloss.Quantity;
                entity.SecUnitVarede = gloss.SecUnitQuantity;
                entity.UnitPrice = 0;
                entity.OtherCost = 0;
                LstDeleteSanadKala.Add(entity);

                entity = new SanadKalaEntity();
                entity.GKalaID = gloss.GKalaID;
                entity.Descript = gloss.Descript;
                entity.FinancialYear = CGolobalValue.year;
                entity.GInvID = GetKalaFromPymankar.GInvPeymankarId;
                entity.GKalaSecUnitID = gloss.GSecUnitID;
                entity.GOperID = GetKalaFromPymankar.GGetKalaFromPymankarID;
                entity.IsAward = false;
                entity.OperDate = txtGetKalaFromPymankarDate.Text;
                entity.OperKind = GetKalaFromPymankar.OperKind;
                entity.OperNo = "12";
                entity.RadyabiNo = gloss.RadyabiNo;
                entity.SefareshNo = gloss.SefareshNo;
                entity.Sadere = gloss.Quantity;
                entity.SecUnitSadere = gloss.SecUnitQuantity;
                entity.Varede = 0;
                entity.SecUnitVarede = 0;
                entity.UnitPrice = 0;
                entity.OtherCost = 0;
                LstDeleteSanadKala.Add(entity);
            }
        }

        /// <summary>
        /// Sets the receiving warehouse from FormInvLookup; cancelling leaves the boxes unchanged.
        /// Focus then moves to txtQuantity, whose Enter handler records the quantity used for
        /// rescaling.
        /// </summary>
        private void btnInv_Click(object sender, EventArgs e)
        {
            FormInvLookup frm = new FormInvLookup();
            if (frm.ShowDialog() != DialogResult.OK)
                return;
            txtInvCode.Text = frm.CurrentInv.InvCode;
            txtInvName.Text = frm.CurrentInv.InvName;
            txtInvCode.Tag = frm.CurrentInv.GInvID;
            txtQuantity.Select();
        }

        /// <summary>
        /// txtPeymankarCode is read-only, so F3 or Space opens the picker instead of typing.
        /// </summary>
        private void txtPeymankarCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3 || e.KeyCode == Keys.Space)
                btnSrchTafzil_Click(null, null);
        }

        /// <summary>
        /// F3 or Space opens the warehouse picker.
        /// </summary>
        private void txtInvCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3 || e.KeyCode == Keys.Space)
                btnInv_Click(null, null);

        }

        /// <summary>
        /// F3 or Space opens the SendKalaToPymankar picker, which still requires a chosen person.
        /// </summary>
        private void txtSendNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3 || e.KeyCode == Keys.Space)
                btnSendNo_Click(null, null);

        }

        #region GrdService
        /// <summary>
        /// Asks for confirmation before a service row is removed.
        /// </summary>
        private void GrdService_DeletingRecord(object sender, Janus.Windows.GridEX.RowActionCancelEventArgs e)
        {
            if (FMessageBox.Show("آیا از انجام این کار مطمئن هستید", "حذف", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                e.Cancel = true;
        }


        /// <summary>
        /// A new service row is added only when it has a service and a non-zero quantity.
        /// </summary>
        private void GrdService_AddingRecord(object sender, CancelEventArgs e)
        {
            if (!CanSaveRowGrdService())
                e.Cancel = true;
        }
        /// <summary>
        /// Unlike CanSaveRowInv and CanSaveRowKala, this check shows a message for each failure.
        /// </summary>
        private bool CanSaveRowGrdService()
        {
            // GServiceID may be null or hold a Guid string on the new-row line.
            if (GrdService.GetValue("GServiceID") == null || new Guid(GrdService.GetValue("GServiceID").ToString()) == Guid.Empty)
            {
                FMessageBox.Show("لطفا خدمات را انتخاب نمایید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Prefixing "0" lets empty text parse as zero: "" becomes "0", and "5" becomes "05",
            // which is 5.
            if (decimal.Parse("0" + GrdService.GetValue("Quantity").ToString()) == 0)
            {
                FMessageBox.Show("مقدار را وارد نمایید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;

        }

        /// <summary>
        /// Looks up the service code typed into txtCodeSrv when it differs from the cell. A hit
        /// fills the ID, code and name, and copies the service's Price only when it is positive, so
        /// a price already in the row stays when the service has none. A miss clears the row's
        /// service fields and the box, and shows an error only when something was typed.
        /// </summary>
        private void GrdService_EndCustomEdit(object sender, Janus.Windows.GridEX.EndCustomEditEventArgs e)
        {
            if (e.Value == null)
            {
                if (txtCodeSrv.Text != string.Empty)
                    e.Value = string.Empty;
                else return;
            }

            if (e.Column.DataMember.ToLower() == "servicecode")
            {
                if (txtCodeSrv.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    e.DataChanged = true;
                    e.Value = txtCodeSrv.Text;

                    ServiceInfoModel unit = new ServiceInfoModel();
                    unit = ServiceInfoDAL.SelectByServiceCode(txtCodeSrv.Text);
                    if (unit != null)
                    {
                        e.Row.Cells["GServiceId"].Value = unit.GServiceID;
                        e.Row.Cells["ServiceCode"].Value = unit.ServiceCode;
                        e.Row.Cells["ServiceName"].Value = unit.ServiceName;
                        if (unit.Price > 0)
                            e.Row.Cells["UnitPrice"].Value = unit.Price;
                        if (GrdService.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                        {
                            ((ProductionServiceModel)GetKalaFromPymankarServiceBS.Current).ServiceCode = unit.ServiceCode;
                            ((ProductionServiceModel)GetKalaFromPymankarServiceBS.Current).ServiceName = unit.ServiceName;
                            ((ProductionServiceModel)GetKalaFromPymankarServiceBS.Current).GServiceId = unit.GServiceID;
                            if (unit.Price > 0)
                                ((ProductionServiceModel)GetKalaFromPymankarServiceBS.Current).UnitPrice = unit.Price;

                        }

                    }
                    else
                    {
                        if (txtCodeSrv.Text != "")
                            FMessageBox.Show("این کد خدمات موجود نمیباشد", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        e.Row.Cells["GServiceId"].Value = Guid.Empty;
                        txtCodeSrv.Text = string.Empty;
                        e.Row.Cells["ServiceCode"].Value = string.Empty;
                        e.Row.Cells["ServiceName"].Value = string.Empty;
                        e.Value = string.Empty;
                        if (GrdService.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                        {
                            ((ProductionServiceModel)GetKalaFromPymankarServiceBS.Current).ServiceCode = string.Empty;
                            ((ProductionServiceModel)GetKalaFromPymankarServiceBS.Current).ServiceName = string.Empty;
                            ((ProductionServiceModel)GetKalaFromPymankarServiceBS.Current).GServiceId = Guid.Empty;
                        }
                    }
                    // Refresh redraws the grid so the cells set through e.Row appear at once.
                    GrdService.Refresh();
                }
            }
        }

        /// <summary>
        /// Only ServiceCode gets the custom editor txtCodeSrv, matched by exact column name.
        /// Starting from a keystroke and selecting all text work as in the other grids.
        /// </summary>
        private void GrdService_InitCustomEdit(object sender, Janus.Windows.GridEX.InitCustomEditEventArgs e)
        {
            if (e.Column.DataMember == "ServiceCode")
            {
                if (e.EditChar != '\0' && txtCodeSrv.ReadOnly == false)
                {
                    txtCodeSrv.Text = e.EditChar.ToString();
                    txtCodeSrv.SelectionStart = txtCodeSrv.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtCodeSrv.Text = string.Empty;
                    else
                        txtCodeSrv.Text = e.Value.ToString();
                    txtCodeSrv.SelectionLength = txtCodeSrv.Text.Length;
                }
                e.EditControl = txtCodeSrv;
            }
        }

        /// <summary>
        /// F3 opens the service picker when the current column is ServiceCode.
        /// </summary>
        private void GrdService_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                GrdService_ColumnButtonClick(null, null);

            }
        }
        /// <summary>
        /// FormServiceInfoMain, opened in View mode, serves as a picker. The chosen service fills
        /// the code, name and ID, and txtCodeSrv gets the same code. The unit price is not set
        /// here; GrdService_CellEdited supplies it once the quantity is edited.
        /// </summary>
        private void GrdService_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            if (GrdService.CurrentColumn.DataMember == "ServiceCode")
            {
                FormServiceInfoMain frm = new FormServiceInfoMain(BuyAndSale.FormMode.View, "");
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    txtCodeSrv.Text = frm.CurrentServiceInfo.ServiceCode;
                    GrdService.SetValue("ServiceCode", frm.CurrentServiceInfo.ServiceCode);
                    GrdService.SetValue("ServiceName", frm.CurrentServiceInfo.ServiceName);
                    GrdService.SetValue("GServiceID", frm.CurrentServiceInfo.GServiceID);
                    if (GrdService.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        ((ProductionServiceModel)GetKalaFromPymankarServiceBS.Current).ServiceCode = frm.CurrentServiceInfo.ServiceCode;
                        ((ProductionServiceModel)GetKalaFromPymankarServiceBS.Current).ServiceName = frm.CurrentServiceInfo.ServiceName;
                        ((ProductionServiceModel)GetKalaFromPymankarServiceBS.Current).GServiceId = frm.CurrentServiceInfo.GServiceID;

                    }
                }
            }

        }


        /// <summary>
        /// Refetch after rows are deleted.
        /// </summary>
        private void GrdService_RecordsDeleted(object sender, EventArgs e)
        {
            GrdService.Refetch();
        }
        #endregion GrdService
        /// <summary>
        /// Recomputes the final remainder on each text change without rescaling Ing rows, which
        /// happens only in txtQuantity_Leave. With 70 still due and 20 typed, txtRemainQuantity
        /// shows 50; typing 90 shows -20.
        /// </summary>
        private void txtQuantity_TextChanged(object sender, EventArgs e)
        {
            New_Quantity = decimal.Parse(txtQuantity.Value.ToString());
            txtRemainQuantity.Text = (decimal.Parse(txtSendRemainQuantity.Value.ToString() == "" ? "0" : txtSendRemainQuantity.Value.ToString()) - New_Quantity).ToString();
        }

        /// <summary>
        /// Keeps UnitPrice and TotalPrice of the edited service row in step. Editing Quantity
        /// prices the row from lstPyst, while editing UnitPrice only recomputes TotalPrice. Neither
        /// branch does anything until the row has a service and a non-zero quantity.
        /// </summary>
        private void GrdService_CellEdited(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            if (e.Column.DataMember.ToLower() == "quantity")
            {
                if (GrdService.GetValue("GServiceID") == null || new Guid(GrdService.GetValue("GServiceID").ToString()) == Guid.Empty
                    || GrdService.GetValue("Quantity") == null ||
                    decimal.Parse(GrdService.GetValue("Quantity").ToString()) == 0)
                    return;

                Guid GserviceId = new Guid(GrdService.GetValue("GServiceID").ToString());
                decimal count = decimal.Parse(GrdService.GetValue("Quantity").ToString());
                decimal price=0;
                if (GrdService.GetValue("UnitPrice") != null)
                    price=decimal.Parse(GrdService.GetValue("UnitPrice").ToString());
                // The first price line with the row's service decides. A non-zero cell price that
                // differs from it is replaced only if the user answers Yes, while a zero cell
                // price takes the listed price without asking. Example: listed 1200, cell 0 and
                // quantity 3 give UnitPrice 1200 and TotalPrice 3600. With no matching line, the
                // cell price is kept.
                foreach (PymankarStatmentDetailModel item in lstPyst ?? new List<PymankarStatmentDetailModel>())
                {
                    if (GserviceId == item.GServiceID)
                    {
                        if (price != item.Price && price !=0)
                         if  (FMessageBox.Show("مبلغ واحد وارد شده مغایر با مبلغ تعرفه است.\r\nآیا جایگزین گردد؟","سوال-جایگزینی",MessageBoxButtons.YesNo,MessageBoxIcon.Question)!=DialogResult.Yes)
                             break;
                        price = item.Price;
                        break;
                    }
                }
                // Both the grid cells and, for data rows, the bound
                // GetKalaFromPymankarServiceModel are updated, because CanSave sums TotalPrice
                // from the binding source.
                GrdService.SetValue("UnitPrice", price);
                GrdService.SetValue("TotalPrice", price * count);
                if (GrdService.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                {
                    ((GetKalaFromPymankarServiceModel)GetKalaFromPymankarServiceBS.Current).UnitPrice = price;
                    ((GetKalaFromPymankarServiceModel)GetKalaFromPymankarServiceBS.Current).TotalPrice = price * count;


                }
            }
            else if (e.Column.DataMember.ToLower() == "unitprice")
            {
                if (GrdService.GetValue("GServiceID") == null || new Guid(GrdService.GetValue("GServiceID").ToString()) == Guid.Empty
                    || GrdService.GetValue("Quantity") == null ||
                    decimal.Parse(GrdService.GetValue("Quantity").ToString()) == 0)
                    return;

                // TotalPrice is the quantity times the edited unit price, e.g. 4 × 250 = 1000.
                decimal cnt = decimal.Parse(GrdService.GetValue("Quantity").ToString());
                decimal prc = decimal.Parse(GrdService.GetValue("UnitPrice").ToString());

                GrdService.SetValue("TotalPrice", cnt * prc);
                if (GrdService.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    ((GetKalaFromPymankarServiceModel)GetKalaFromPymankarServiceBS.Current).TotalPrice = prc * cnt;
            }




        }

        /// <summary>
        /// A new receipt date can change which price lines apply, so lstPyst is reloaded when the
        /// box loses focus. This is skipped while txtCustName is empty, which stays so until a
        /// SendKalaToPymankar record or a stored record fills it. Once it runs,
        /// txtPeymankarCode.Tag must parse as a Guid.
        /// </summary>
        private void txtGetKalaFromPymankarDate_Leave(object sender, EventArgs e)
        {
            if (txtCustName.Text == "")
                return;
            lstPyst = PymankarStatmentDetailDAL.SelectByPersonId(new Guid(txtPeymankarCode.Tag.ToString()), txtGetKalaFromPymankarDate.Text);
            if (lstPyst.Count == 0)
                FMessageBox.Show("هیچ تعرفه ای برای خدمات این پیمانکار در این تاریخ تعریف نشده است.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                
        }

        /// <summary>
        /// Filters keys typed into the receipt date box through CFormTools.ChekDate.
        /// </summary>
        private void txtGetKalaFromPymankarDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            CFormTools.ChekDate(ref sender, ref e);
        }

        /// <summary>
        /// Picks a formula in FormFormulaMain and copies its code, receiving warehouse, product
        /// fields and FaniNo into the header. The formula's ingredients from IngredientsBLL are
        /// appended to GetKalaFromPymankarIngBS with Amount as the quantity, unscaled and without
        /// clearing existing rows. Focus then moves to txtOrder.
        /// </summary>
        private void btnFormula_Click(object sender, EventArgs e)
        {
            FormFormulaMain frm = new FormFormulaMain(FormMode.View, m_SoftwareType, false);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                txtFormulaCode.Tag = frm.CurrentFormulaModel.GFormulaId;
                txtFormulaCode.Text = frm.CurrentFormulaModel.FormulaCode;
                txtFormulaName.Text = frm.CurrentFormulaModel.FormulaName;
              
                txtInvCode.Tag = frm.CurrentFormulaModel.GInvID;
                txtInvCode.Text = frm.CurrentFormulaModel.InvCode;
                txtInvName.Text = frm.CurrentFormulaModel.InvName;

                txtKalaNo.Tag = frm.CurrentFormulaModel.GProductId;
                txtKalaNo.Text = frm.CurrentFormulaModel.ProductCode;
                txtKalaName.Text = frm.CurrentFormulaModel.ProductName;
                txtFaniNo.Text = frm.CurrentFormulaModel.FaniNo;
                txtKalaUnitName.Text = frm.CurrentFormulaModel.ProductUnit;

                IngredientsBLL bll = new IngredientsBLL();
                List<IngredientsModel> lstIngredients = bll.SelectAllByFormulaId(frm.CurrentFormulaModel.GFormulaId);
                foreach (IngredientsModel item in lstIngredients)
                {
                    GetKalaFromPymankarIngModel ging = new GetKalaFromPymankarIngModel();
                    ging.GInvID = item.GInvID;
                    ging.InvCode = item.InvCode;
                    ging.GKalaID =item.GKalaId ;
                    ging.InvName = item.InvName;
                    ging.KalaNo =item.KalaNo ;
                    ging.KalaName = item.KalaName;
                    ging.Vahed1 = item.KalaUnitName;
                    ging.Quantity = item.Amount;
                    ging.SecUnitName = item.SecUnitName;
                    ging.SecUnitQuantity = item.SecUnitQuantity;

                    GetKalaFromPymankarIngBS.Add(ging);
                }
                GrdInvName.Refetch();
                txtOrder.Select();
            }
        }

        /// <summary>
        /// A product can be picked only after a warehouse, because the warehouse ID filters
        /// FormKalaList. The check tests for a null Tag, so a Tag holding Guid.Empty passes it.
        /// </summary>
        private void btnProduct_Click(object sender, EventArgs e)
        {
            if (txtInvCode.Tag == null)
            {
                FMessageBox.Show("انبار را انتخاب کنید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            BuyAndSale.FormKalaList frm = new BuyAndSale.FormKalaList(new Guid(), new Guid(txtInvCode.Tag.ToString()), false, "", 0, new Guid(), new Guid(), "",false);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                txtKalaNo.Text = frm.KalaSelect.KalaNo;
                txtKalaNo.Tag = frm.KalaSelect.GKalaID;
                 txtKalaName.Text = frm.KalaSelect.KalaName;
                 txtFaniNo.Text = frm.KalaSelect.FaniNo;
                 txtKalaUnitName.Text = frm.KalaSelect.vahed1;
                  GrdKalaName.Focus();
            }
        }

        /// <summary>
        /// Unlinks the SendKalaToPymankar record. The Tag goes back to Guid.Empty so later Guid
        /// parsing still succeeds. Ing rows, the remainder boxes and the other copied fields are
        /// left as they are.
        /// </summary>
        private void btnDelSendNo_Click(object sender, EventArgs e)
        {
            txtSendNo.Tag = new Guid();
            txtSendNo.Text = "";
            TxtSendDate.Text = "";
            txtSendQuantity.Text = "0";
            txtSendAtfNo.Text = "";
        }

        /// <summary>
        /// Clears the formula link the same way; the warehouse, the product and the rows taken from
        /// the formula remain.
        /// </summary>
        private void btnDelFormula_Click(object sender, EventArgs e)
        {
            txtFormulaCode.Tag = new Guid();
            txtFormulaCode.Text = "";
            txtFormulaName.Text = "";
        }

       


    }
}
