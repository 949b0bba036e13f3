/*
 * Shows one customer record across several tabs and writes it back through the data and business
 * layers. These tabs cover master data, contact details, tax data, credit, bank accounts, related
 * contacts, competitors and CRM activities. The constructor loads provinces, cities and detail
 * groups, stores the customer passed in, and calls InitForm, which fills the controls according to
 * m_currentFormMode. btnOk_Click calls SaveCustomer, which validates with IsInputDataValid, copies
 * every control into m_currentCustomer and hands it to Save for insert, update or delete. Picker
 * buttons put the chosen entity's id in a text box's Tag and its title in Text, and SaveCustomer
 * reads both back, so the two must stay in step. Adding a child row to an unsaved customer saves
 * the customer first, so the child has a customer id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using JalnovoAccModel;
using BuyAndSale.Entity;
using BuyAndSale.Data;
using JalnovoAccData;
using JalnovoAccBusiness;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using GMap.NET.MapProviders;
using GMap.NET;
using BuyAndSale;
using JalnovoAccWin;
using Dorsanex.Win;

namespace DORSANEX.CRM.Win
{
    public partial class FormCustomerCrm : frmBase
    {
        /// <summary>
        /// Starts as view. In the code shown, it changes only in SaveCustomer, which switches
        /// insert to update after the first successful insert. InitForm, Save, SaveCustomer and the
        /// child-grid handlers all branch on it.
        /// </summary>
        private FormMode m_currentFormMode = FormMode.view;
        /// <summary>
        /// The customer being shown or edited. It is replaced by the constructor argument, by the
        /// reloaded row in UpdateInitForm, and by the model the BLL returns from an insert or
        /// update in Save.
        /// </summary>
        private JalnovoAccModel.TblCustomerModel m_currentCustomer = new JalnovoAccModel.TblCustomerModel();
        /// <summary>
        /// Exposes the same instance the form edits, so a caller can read the saved customer,
        /// including a new GCustomerID, after the dialog closes.
        /// </summary>
        public JalnovoAccModel.TblCustomerModel CurrentCustomerModel
        {
            get { return m_currentCustomer; }
            set { m_currentCustomer = value; }
        }
        public FormCustomerCrm(JalnovoAccModel.TblCustomerModel CustM)
        {
            // Must run first, because the refresh handlers below write to binding sources and
            // combos that InitializeComponent creates.
            InitializeComponent();
            // Provinces are loaded before cities because btnRefreshCity_Click reads
            // ProvinceBS.Current to choose which cities to fetch.
            btnRefreshProvince_Click(null, null);
            btnRefreshCity_Click(null, null);
            // Stored before InitForm, because every Init method reads or stamps m_currentCustomer.
            m_currentCustomer = CustM;
            // Fills DetailGroupBS before InitForm. The insert path's btnNewCode_Click reads
            // DetailGroupBS.Current, and UpdateInitForm selects a detail group by id, so both need
            // the list in place.
            btnRefresh_Click(null, null);
            InitForm();
        }

        private void InitForm()
        {
            // Each Del/Remove handler sets the box's Text to empty and its Tag to Guid.Empty (the
            // user-name Tag gets 0). SaveCustomer always calls new Guid(Tag.ToString()) for the
            // subscription type, so the Tag needs a Guid-shaped value even when nothing was
            // picked.
            btnEshterakTypeDel_Click(null, null);
            btnRemoveCampain_Click(null, null);
            btnRemoveKnowMode_Click(null, null);
            btnRemoveUserName_Click(null, null);
            btnRouteDel_Click(null, null);
            btnMantagheDel_Click(null, null);

            // Customer groups are loaded in every mode. UpdateInitForm then selects the customer's
            // own group, if it has one.
            CustomerGroupBS.DataSource = CustomerGroupDAL.SelectAll();

            // Delete and view reuse UpdateInitForm to fill the controls from the stored row, then
            // lock the master group box on top of that.
            switch (m_currentFormMode)
            {
                case FormMode.insert:
                    InsertInitForm();
                    break;
                case FormMode.update:
                    UpdateInitForm();
                    break;
                case FormMode.delete:
                    UpdateInitForm();
                    DeleteInitForm();
                    break;
                case FormMode.view:
                    UpdateInitForm();
                    ViewInitForm();
                    break;
            }
        }

        private void InsertInitForm()
        {
            // Creation fields are stamped with the current user and a Shamsi date. The update and
            // approval fields are cleared, so a new record carries no stale values.
            m_currentCustomer.CreatedBy_1 = CGolobalValue.User_Name;
            m_currentCustomer.CreatedDate = AHelper.ToShamsi(DateTime.Now);
            m_currentCustomer.LastUpdatedBy = Guid.Empty;
            m_currentCustomer.LastUpdatedDate = "";
            m_currentCustomer.LastUpdatedBy_1 = "";
            m_currentCustomer.OkBy = Guid.Empty;
            m_currentCustomer.OkDate = "";
            // The next customer row is fetched only for its EshterakNo, which is shown as the
            // suggested subscription number.
            JalnovoAccModel.TblCustomerModel m = JalnovoAccData.TblCustomerDAL.SelectNextCustomer();
            txtEshterakNo.Text = m.EshterakNo;
            // The province is chosen by display text. provinceBS_PositionChanged is called by hand
            // because that handler is attached only in FormCustomer_Load, after the constructor.
            // Without the call, CityBS would still hold the cities of the first province when the
            // city text is set.
            cmbProvince.Text = "تهران";
            provinceBS_PositionChanged(null, null);
            cmbCity.Text = "تهران";
            // A passed-in customer that already has a CustNo keeps its name, code and sub-detail
            // id. Otherwise a code is generated from the current detail group's range.
            if (m_currentCustomer.CustNo != null)
            {
                txtPreName.Text = m_currentCustomer.PreName;
                txtCustName.Text = m_currentCustomer.CustName;
                txtCustName.Tag = m_currentCustomer.GSubDetailID;
                txtCustNo.Text = m_currentCustomer.CustNo;
            }
            else
            {
                // btnNewCode_Click takes the next free code for DetailGroupBS.Current, which the
                // constructor loaded through btnRefresh_Click.
                btnNewCode_Click(null, null);
                // A Guid.Empty Tag marks that no sub-detail exists yet for this name.
                txtCustName.Tag = Guid.Empty;
            }
        }

        private void UpdateInitForm()
        {
            // Reloads the full row by id. If the lookup returns null, the passed-in model is kept
            // and the controls fill from it instead.
            JalnovoAccModel.TblCustomerModel rizM = JalnovoAccData.TblCustomerDAL.Select(m_currentCustomer.GCustomerID, "3");
            if (rizM != null) m_currentCustomer = rizM;

            txtAddress.Text = m_currentCustomer.Address;
            txtCompanyName.Text = m_currentCustomer.CompanyName;
            txtCustomerName.Text = m_currentCustomer.CustomerName;
            // The numeric boxes take the decimal as text. SaveCustomer reads them back through
            // Value, not Text.
            txtCustCredit.Text = m_currentCustomer.Credit.ToString();
            txtCustDebit.Text = m_currentCustomer.Debit.ToString();
            txtCreditChkd.Text = m_currentCustomer.CreditChkd.ToString();
            txtCustDesc.Text = m_currentCustomer.CustDesc;
            txtPreName.Text = m_currentCustomer.PreName;
            txtCustName.Text = m_currentCustomer.CustName;
            txtCustName.Tag = m_currentCustomer.GSubDetailID;
            txtCustNo.Tag = m_currentCustomer.GSubDetailID;
            txtCustNo.Text = m_currentCustomer.CustNo;
            txtEconomNo.Text = m_currentCustomer.EconomNo;
            txtEmail.Text = m_currentCustomer.Email;
            txtEshterakNo.Text = m_currentCustomer.EshterakNo;
            txtfaxno.Text = m_currentCustomer.FaxNo;
            txtMobile.Text = m_currentCustomer.Mobile;
            txtMobile2.Text = m_currentCustomer.Mobile2;
            txtMobile3.Text = m_currentCustomer.Mobile3;
            txtMobile4.Text = m_currentCustomer.Mobile4;
            txtBirthDate.Text = m_currentCustomer.BirthDate;
            try
            {
                // The combo has five items, indexes 0 to 4, and index = stored code minus 4. For
                // example, a stored 6 selects index 2, and a stored 3 gives -1, which clears the
                // selection. A result outside -1..4 makes the setter throw; the catch swallows it
                // and the combo keeps its previous selection. SaveCustomer adds 4 back.
                CmbTaxType.SelectedIndex = m_currentCustomer.CustomerTaxType - 4;
            }
            catch
            {
                // ignored
            }
            // Code 1 checks rdHaghighi and code 2 checks rdHoghooghi. Any other code leaves both
            // unchecked, and SaveCustomer would then save it as 2.
            rdHaghighi.Checked = (m_currentCustomer.CustomerTypeCode == 1);
            rdHoghooghi.Checked = (m_currentCustomer.CustomerTypeCode == 2);
            txtCardNo.Text = m_currentCustomer.CardNo;
            txtphone.Text = m_currentCustomer.Phone;
            txtphone2.Text = m_currentCustomer.Phone2;
            txtphone3.Text = m_currentCustomer.Phone3;
            txtPostCode.Text = m_currentCustomer.PostCode;
            txtRegistNo.Text = m_currentCustomer.RegistNo;
            txtSemat.Text = m_currentCustomer.Semat;
            txtUserCount.Text = m_currentCustomer.UserCount.ToString();
            txtWebSite.Text = m_currentCustomer.WebSite;
            txtVisitPriod.Text = m_currentCustomer.VisitPriod.ToString();
            // The province is set by id, then the cities are reloaded explicitly before the city
            // id is selected. The PositionChanged handler may not be attached yet when this runs
            // from the constructor.
            cmbProvince.SelectedValue = m_currentCustomer.GProvinceID;
            btnRefreshCity_Click(null, null);
            cmbCity.SelectedValue = m_currentCustomer.GCityID;
            // The updater name and date are stamped on the model at load time. SaveCustomer does
            // not touch them, so these values travel to the BLL on update.
            m_currentCustomer.LastUpdatedBy_1 = CGolobalValue.User_Name;
            m_currentCustomer.LastUpdatedDate = AHelper.ToShamsi(DateTime.Now);
            // Each picker's Tag gets the stored id. Saving without touching a picker therefore
            // writes the same id back.
            txtKnowMode.Tag = m_currentCustomer.GKnowModeID;
            txtKnowMode.Text = m_currentCustomer.KnowModeTitle;
            txtCampain.Tag = m_currentCustomer.GCampainID;
            txtCampain.Text = m_currentCustomer.CampainName;
            txtUserName.Tag = m_currentCustomer.uID;
            txtUserName.Text = m_currentCustomer.UserName;
            txtNationalID.Text = m_currentCustomer.NationalID;
            txtEshterakType.Tag = m_currentCustomer.GEshterakTypeID;
            txtEshterakType.Text = m_currentCustomer.EshterakTypeName;
            txtRoute.Tag = m_currentCustomer.GRouteID;
            txtRoute.Text = m_currentCustomer.RouteName;
            txtMantaghe.Tag = m_currentCustomer.GAreaGeoghrafiID;
            txtMantaghe.Text = m_currentCustomer.AreaGeoghrafiName;
            // Status is stored as text. Only "1" counts as active.
            ChkStatus.Checked = (m_currentCustomer.Status == "1");
            // The child grids load by customer id. On a new customer with Guid.Empty they are
            // queried with that empty id.
            ContactsBS.DataSource = ContactsDAL.SelectAllByCustomer(m_currentCustomer.GCustomerID);
            CustomerCompetBS.DataSource = CustomertCompetitorDAL.SelectAllByCustomer(m_currentCustomer.GCustomerID);
            CustomerCreditBS.DataSource = CustomerCreditDAL.SelectByCustomerID(m_currentCustomer.GCustomerID);
            // The activities tab, which the Designer leaves empty: the customer's CRM activities (010's CRMActivityDAL).
            TbCrmActivity.Controls.Add(new Janus.Windows.GridEX.GridEX { Dock = DockStyle.Fill, DataSource = DORSANEX.CRMDAL.CRMActivityDAL.SelectAllByCustomerID(m_currentCustomer.GCustomerID) });
            // The group link is a separate row. With no link, the combo keeps the item the binding
            // selected by default.
            Customer2GroupModel c2gM = Customer2GroupDAL.SelectByCustomerID(m_currentCustomer.GCustomerID);
            if (c2gM != null)
                CmbCustomerGroup.SelectedValue = c2gM.GCustomerGroupID;
            // The detail group decides the code range and padding, so it is fixed once a stored
            // record is shown, and code generation is hidden.
            CmbDetailGroup.SelectedValue = m_currentCustomer.GDetailID;
            CmbDetailGroup.Enabled = false;
            btnNewCode.Visible = false;
            // The four extra addresses live in their own table and are read from the returned
            // model's properties.
            CustomerAddressModel customerAddressm = BuyAndSale.Data.TblCustomerDAL.SelectCustomerAddress(m_currentCustomer.GCustomerID);
            txtAddress1.Text = customerAddressm.Address1;
            txtAddress2.Text = customerAddressm.Address2;
            txtAddress3.Text = customerAddressm.Address3;
            txtAddress4.Text = customerAddressm.Address4;

        }

        private void DeleteInitForm()
        {
            // Relabels the OK button with the delete caption and locks the master fields, so the
            // record is shown exactly as it will be deleted.
            btnOk.Text = "حذف";
            grpMaster.Enabled = false;
        }

        private void ViewInitForm()
        {
            // View mode relabels Cancel as a return button and hides OK, so nothing can be saved
            // from this state.
            btnCancel.Text = "بازگشت";
            btnOk.Visible = false;
            grpMaster.Enabled = false;
        }
        private Guid Save(JalnovoAccModel.TblCustomerModel item)
        {
            // The detail group id comes from the combo's SelectedValue, whose ValueMember is
            // GDetailID. It is passed to the BLL on insert and update.
            Guid CGDetailID = new Guid(CmbDetailGroup.SelectedValue.ToString());
            Guid GCustomerID = Guid.Empty;
            TblCustomerBLL BLL = new TblCustomerBLL();
            try
            {
                // Returns the customer id on success and Guid.Empty on any failure. SaveCustomer
                // uses Guid.Empty as its only failure signal.
                switch (m_currentFormMode)
                {
                    case FormMode.insert:
                        // The insert replaces m_currentCustomer with the BLL's result, so later
                        // steps (address, credit, child rows) use the new id.
                        m_currentCustomer = BLL.Insert(item, CGDetailID, JalnovoAccWin.CGolobalValue.uCode, "");
                        GCustomerID = m_currentCustomer.GCustomerID;
                        break;
                    case FormMode.update:
                        m_currentCustomer = BLL.Update(item, CGDetailID, JalnovoAccWin.CGolobalValue.uCode, "");
                        // The update returns the id of the model that was passed in, not the one
                        // the BLL returned.
                        GCustomerID = item.GCustomerID;
                        break;
                    case FormMode.delete:
                        BLL.Delete(item, JalnovoAccWin.CGolobalValue.uCode, "");
                        // A delete has no id to return, so a fresh Guid is produced only to be
                        // non-empty and make SaveCustomer report success.
                        GCustomerID = Guid.NewGuid();
                        break;
                }

            }
            catch (Exception exc)
            {
                // The exception is shown to the user and not rethrown. The caller sees only the
                // Guid.Empty result.
                FMessageBox.Show("خطا در عملیات\r\n" + exc.Message, "خطا در عملیات", MessageBoxButtons.OK, MessageBoxIcon.Error);
                GCustomerID = Guid.Empty;
            }
            finally
            {
            }
            return GCustomerID;
        }

        private bool IsInputDataValid()
        {
            // اگر حالت حذف باشد نیازی به بررسی نیست
            if (m_currentFormMode == FormMode.delete)
                return true;

            // بررسی کد مشتری
            if (txtCustNo.Text.Trim().Length < 1)
            {
                // The checks run in order and stop at the first failure, focusing the offending
                // box. Delete mode skips all of them above.
                FMessageBox.Show("كد شخص را وارد نمائيد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtCustNo.Focus();
                return false;
            }

            // بررسی نام یا نام خانوادگی
            if (txtCustName.Text.Trim().Length < 3)
            {
                // At least three characters are needed after trimming. For example, "Al" fails and
                // "Ali" passes.
                FMessageBox.Show("نام خانوادگی/نام شرکت را وارد نمائيد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtCustName.Focus();
                return false;
            }

            // بررسی نام در صورت اشخاص حقیقی
            if (rdHaghighi.Checked && string.IsNullOrEmpty(txtCompanyName.Text.Trim()))
            {
                // When rdHaghighi is checked, txtCompanyName is the required name box. For the
                // other person type, an empty value passes.
                FMessageBox.Show("نام برای اشخاص حقیقی اجباری می باشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtCompanyName.Focus();
                return false;
            }

            // بررسی شماره موبایل در صورت اجباری بودن
            if (JalnovoAccWin.CGolobalValue.CustomerMobile && (string.IsNullOrEmpty(txtMobile.Text.Trim()) || txtMobile.Text.Trim().Length < 11))
            {
                // When the global CustomerMobile flag is on, the trimmed mobile must have at least
                // 11 characters. For example, a 10-digit entry is rejected.
                FMessageBox.Show("موبایل اجباری می باشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtMobile.Focus();
                return false;
            }

            // بررسی تکراری نبودن موبایل
            if (!string.IsNullOrEmpty(txtMobile.Text.Trim()))
            {
                // A match whose GCustomerID equals the current one is this record itself. An
                // update that keeps the same mobile therefore passes.
                JalnovoAccModel.TblCustomerModel temMobile = JalnovoAccData.TblCustomerDAL.SelectByMobile(txtMobile.Text.Trim(), "3");
                if (temMobile != null && temMobile.GCustomerID != m_currentCustomer.GCustomerID)
                {
                    FMessageBox.Show("شماره موبایل وارد شده تکراری میباشد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtMobile.Focus();
                    return false;
                }
            }

            // بررسی نام مشتری تکراری
            if (JalnovoAccData.TblCustomerDAL.SelectByName(txtCustName.Text.Trim(), m_currentCustomer.GSubDetailID))
            {
                // A duplicate name only asks. Answering Yes continues with the remaining checks.
                if (FMessageBox.Show("نام شخص وارد شده وجود دارد، آیا ذخیره گردد؟", "سوال", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    txtCustName.Focus();
                    return false;
                }
            }

            // بررسی مبلغ اعتبار
            if (txtCustCredit.Text == string.Empty)
            {
                // Only a completely empty text blocks the save. The value itself is read later
                // through Value.
                FMessageBox.Show("مبلغ اعتبار مشتري را وارد نمائيد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtCustCredit.Focus();
                return false;
            }

            // بررسی تکرار کد مشتری
            TblCustomerBLL tblCustomerBLL = new TblCustomerBLL();
            // The code must be unused both among customers (excluding this GCustomerID) and among
            // sub-detail codes (excluding this GSubDetailID).
            if (tblCustomerBLL.TekrarCustomerCode(m_currentCustomer.GCustomerID, txtCustNo.Text, ""))
            {
                FMessageBox.Show(" این کد قبلا به مشتری دیگری اختصاص یافته است ");
                return false;
            }

            // بررسی تکرار کد
            SubDetailGroupBLL subDetailGroupBLL = new SubDetailGroupBLL();
            if (subDetailGroupBLL.SelectTekrarCode(txtCustNo.Text, m_currentCustomer.GSubDetailID, ""))
            {
                FMessageBox.Show("کد وارد شده تکراری می باشد.");
                return false;
            }

            // بررسی بازه کد مشتری
            DetailGroupModel m = (DetailGroupModel)DetailGroupBS.Current;
            // Codes are compared as numbers, not text. For example, with min "1000" and max
            // "1999", "1500" passes and "2000" fails. long.Parse needs digit-only text in all
            // three values.
            if (long.Parse(m.MinSubDetailCode) > long.Parse(txtCustNo.Text) ||
                long.Parse(m.MaxSubDetailCode) < long.Parse(txtCustNo.Text))
            {
                FMessageBox.Show("کد وارد شده در بازه تعیین شده نمی باشد", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // اگر همه بررسی‌ها موفقیت‌آمیز باشند
            return true;
        }
        #region EventHandler

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets the caller tell a cancel apart from a
            // successful save.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnRefreshProvince_Click(object sender, EventArgs e)
        {
            ProvinceBLL provinceBLL = new ProvinceBLL();
            try
            {
                // Errors are shown to the user, and ProvinceBS keeps its previous list.
                ProvinceBS.DataSource = provinceBLL.SelectAll("");
            }
            catch (Exception exc)
            {
                FMessageBox.Show("بازیابی اطلاعات با مشکل روبرو شده است\r\n" + exc.Message, "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnRefreshCity_Click(object sender, EventArgs e)
        {
            CitiesBLL citiesBLL = new CitiesBLL();
            try
            {
                // Loads the cities of the current province. If ProvinceBS has no current item the
                // access throws, the empty catch ignores it, and CityBS keeps its previous list.
                CityBS.DataSource = citiesBLL.SelectAllByProvince(((ProvinceModel)ProvinceBS.Current).GProvinceID, "");
            }
            catch
            {
                // ignored
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Nothing else runs unless validation and the main save both succeed.
            if (!SaveCustomer())
                return;

            // After a successful insert, SaveCustomer has already switched the mode to update, so
            // this test holds for both paths. A delete writes neither addresses nor credit.
            if (m_currentFormMode == FormMode.insert || m_currentFormMode == FormMode.update)
            {
                InsertCustomerAddress();
                InsertCustomerCredit();
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InsertCustomerAddress()
        {
            // When all four boxes are blank nothing is written, so existing stored addresses stay
            // as they are.
            if (string.IsNullOrEmpty(txtAddress1.Text.Trim()) &&
                string.IsNullOrEmpty(txtAddress2.Text.Trim()) &&
                string.IsNullOrEmpty(txtAddress3.Text.Trim()) &&
                string.IsNullOrEmpty(txtAddress4.Text.Trim()))
                return;
            CustomerAddressModel customerAddress = new CustomerAddressModel();
            customerAddress.GCustomerID = m_currentCustomer.GCustomerID;
            customerAddress.Address1 = txtAddress1.Text.Trim();
            customerAddress.Address2 = txtAddress2.Text.Trim();
            customerAddress.Address3 = txtAddress3.Text.Trim();
            customerAddress.Address4 = txtAddress4.Text.Trim();
            // All four trimmed values are sent together, keyed by the customer id set just after
            // an insert or update.
            BuyAndSale.Data.TblCustomerDAL.UpdateCustomerAddress(customerAddress);
        }

        private void InsertCustomerCredit()
        {
            // Every save appends a new credit row with the current cash and cheque credit. It is
            // stamped with the present time in both Gregorian and Shamsi form.
            CustomertCreditModel custCreditM = new CustomertCreditModel();
            custCreditM.GCustomerID = m_currentCustomer.GCustomerID;
            // The control's Value is turned into text and parsed back into a decimal.
            custCreditM.CashCredit = decimal.Parse(txtCustCredit.Value.ToString());
            custCreditM.ChkdCredit = decimal.Parse(txtCreditChkd.Value.ToString());
            custCreditM.CreatedBy = JalnovoAccWin.CGolobalValue.uCode;
            custCreditM.CreatedByName = CGolobalValue.User_Name;
            custCreditM.CreatedDate = DateTime.Now;
            custCreditM.CreditDate = DateTime.Now;
            custCreditM.CreditDesc = "";
            custCreditM.ShamsiCreatedDate = AHelper.ToShamsi(DateTime.Now);
            custCreditM.ShamsiCreditDate = AHelper.ToShamsi(DateTime.Now);

            CustomerCreditDAL.Insert(custCreditM);
        }

        private bool SaveCustomer()
        {
            // Validation runs only for insert and update. Delete and view go straight to copying
            // and saving.
            if (m_currentFormMode != FormMode.delete && m_currentFormMode != FormMode.view)
                if (!IsInputDataValid())
                    return false;
            // The current detail group supplies the code width used for padding below.
            DetailGroupModel DGM = (DetailGroupModel)DetailGroupBS.Current;
            m_currentCustomer.Address = txtAddress.Text;
            m_currentCustomer.CompanyName = txtCompanyName.Text;
            m_currentCustomer.CustomerName = txtCustomerName.Text;
            m_currentCustomer.Debit = decimal.Parse(txtCustDebit.Value.ToString());
            m_currentCustomer.Credit = decimal.Parse(txtCustCredit.Value.ToString());
            m_currentCustomer.CreditChkd = decimal.Parse(txtCreditChkd.Value.ToString());
            m_currentCustomer.CustDesc = txtCustDesc.Text;
            m_currentCustomer.PreName = txtPreName.Text;
            m_currentCustomer.CustName = txtCustName.Text;
            // Left-pads the code with zeros to the length of MaxSubDetailCode and writes it back
            // into the box. For example, with max "99999", "42" becomes "00042".
            txtCustNo.Text = txtCustNo.Text.PadLeft(DGM.MaxSubDetailCode.Length, '0');
            m_currentCustomer.CustNo = txtCustNo.Text;
            m_currentCustomer.EconomNo = txtEconomNo.Text;
            m_currentCustomer.Email = txtEmail.Text;
            m_currentCustomer.EshterakNo = txtEshterakNo.Text;
            m_currentCustomer.FaxNo = txtfaxno.Text;
            m_currentCustomer.Mobile = txtMobile.Text;
            m_currentCustomer.Mobile2 = txtMobile2.Text;
            m_currentCustomer.Mobile3 = txtMobile3.Text;
            m_currentCustomer.Mobile4 = txtMobile4.Text;
            m_currentCustomer.BirthDate = txtBirthDate.Text;
            // Mirrors the minus-4 mapping in UpdateInitForm. Index 2 saves 6, and an empty
            // selection (-1) saves 3.
            m_currentCustomer.CustomerTaxType = (byte)(CmbTaxType.SelectedIndex + 4);
            m_currentCustomer.CustomerTypeCode = (byte)((rdHaghighi.Checked) ? 1 : 2);
            m_currentCustomer.BirthDate = txtBirthDate.Text;
            m_currentCustomer.CardNo = txtCardNo.Text;
            m_currentCustomer.Phone = txtphone.Text;
            m_currentCustomer.Phone2 = txtphone2.Text;
            m_currentCustomer.Phone3 = txtphone3.Text;
            m_currentCustomer.PostCode = txtPostCode.Text;
            m_currentCustomer.RegistNo = txtRegistNo.Text;
            m_currentCustomer.Semat = txtSemat.Text;
            // Parses the up-down box's Text, unlike VisitPriod just below, which uses Value.
            m_currentCustomer.UserCount = int.Parse(txtUserCount.Text);
            m_currentCustomer.WebSite = txtWebSite.Text;
            m_currentCustomer.VisitPriod = (int)txtVisitPriod.Value;
            // Parsed unconditionally, which relies on InitForm or a picker having left a
            // Guid-shaped Tag. The pickers below parse their Tag only when the box has text.
            m_currentCustomer.GEshterakTypeID = new Guid(txtEshterakType.Tag.ToString());
            m_currentCustomer.EshterakTypeName = txtEshterakType.Text;
            m_currentCustomer.NationalID = txtNationalID.Text;
            if (txtKnowMode.Text.Trim() != string.Empty)
            {
                m_currentCustomer.GKnowModeID = new Guid(txtKnowMode.Tag.ToString());
                m_currentCustomer.KnowModeTitle = txtKnowMode.Text;
            }
            else
            {
                m_currentCustomer.GKnowModeID = Guid.Empty;
                m_currentCustomer.KnowModeTitle = "";
            }
            if (txtUserName.Text.Trim() != string.Empty)
            {
                // uID is stored as text. A removed user has Tag 0, and an empty box writes "0".
                m_currentCustomer.uID = txtUserName.Tag.ToString();
                m_currentCustomer.UserName = txtUserName.Text;
            }
            else
            {
                m_currentCustomer.uID = "0";
                m_currentCustomer.UserName = "";
            }
            if (txtCampain.Text.Trim() != string.Empty)
            {
                m_currentCustomer.GCampainID = new Guid(txtCampain.Tag.ToString());
                m_currentCustomer.CampainName = txtCampain.Text;
            }
            else
            {
                m_currentCustomer.GCampainID = Guid.Empty;
                m_currentCustomer.CampainName = "";
            }
            if (txtRoute.Text.Trim() != string.Empty)
            {
                m_currentCustomer.GRouteID = new Guid(txtRoute.Tag.ToString());
                m_currentCustomer.RouteName = txtRoute.Text;
            }
            else
            {
                m_currentCustomer.GRouteID = Guid.Empty;
                m_currentCustomer.RouteName = "";
            }
            if (txtMantaghe.Text.Trim() != string.Empty)
            {
                m_currentCustomer.GAreaGeoghrafiID = new Guid(txtMantaghe.Tag.ToString());
                m_currentCustomer.AreaGeoghrafiName = txtMantaghe.Text;
            }
            else
            {
                m_currentCustomer.GAreaGeoghrafiID = Guid.Empty;
                m_currentCustomer.AreaGeoghrafiName = "";
            }
            // Cleared first, so a customer with no city saves an empty telephone code instead of a
            // stale one.
            m_currentCustomer.CityTelCode = "";
            if (cmbCity.Text != string.Empty)
            {
                // City and province come from the binding sources' Current items, which the bound
                // combos keep in step with their selection.
                m_currentCustomer.GCityID = ((CitiesModel)CityBS.Current).GCitiesID;
                m_currentCustomer.CityName = ((CitiesModel)CityBS.Current).CityNameLatin;
                m_currentCustomer.CityNameFarsi = ((CitiesModel)CityBS.Current).CityNameFarsi;
                m_currentCustomer.CityTelCode = ((CitiesModel)CityBS.Current).CityTelCode;
            }
            if (cmbProvince.Text != string.Empty)
            {
                m_currentCustomer.GProvinceID = ((ProvinceModel)ProvinceBS.Current).GProvinceID;
                m_currentCustomer.ProvinceName = ((ProvinceModel)ProvinceBS.Current).ProvinceName;
            }
            m_currentCustomer.CustTypeCode = 2;
            m_currentCustomer.SaleStatus = 1;
            m_currentCustomer.Status = ChkStatus.Checked ? "1" : "0";
            m_currentCustomer.GSubDetailID = m_currentCustomer.GSubDetailID;
            // The company id always comes from the global session value, not from the loaded row.
            m_currentCustomer.GCompanyID = JalnovoAccWin.CGolobalValue.GCompanyID;
            switch (m_currentFormMode)
            {
                case FormMode.insert:
                    // Save's result overwrites GCustomerID. A failed insert leaves it Guid.Empty,
                    // which makes SaveCustomer return false.
                    m_currentCustomer.GCustomerID = Save(m_currentCustomer);
                    if (m_currentCustomer.GCustomerID != Guid.Empty)
                    {
                        UpdateCustomerGroup(m_currentCustomer.GCustomerID);
                        // Switching to update makes later saves, for example the OK button after
                        // Add Contact, update this row instead of inserting a second one.
                        m_currentFormMode = FormMode.update;
                    }
                    break;
                case FormMode.update:
                    // A failed update also sets GCustomerID to Guid.Empty, so the return below is
                    // false.
                    m_currentCustomer.GCustomerID = Save(m_currentCustomer);
                    if (m_currentCustomer.GCustomerID != Guid.Empty)
                        UpdateCustomerGroup(m_currentCustomer.GCustomerID); break;
                case FormMode.delete:

                    try
                    {
                        // Dependent rows are removed before the customer itself: credits, group
                        // link, contacts, competitors, bank accounts (by sub-detail id), then map
                        // points. Save performs the customer delete last.
                        CustomerCreditDAL.DeleteByGCustomerID(m_currentCustomer.GCustomerID);
                        JalnovoAccData.TblCustomerDAL.DeleteCustomerGroup(m_currentCustomer.GCustomerID);
                        ContactsDAL.DeleteByGCustomerID(m_currentCustomer.GCustomerID);
                        CustomertCompetitorDAL.DeleteByGCustomerID(m_currentCustomer.GCustomerID);
                        AccountsDAL.DeleteByGSubDetailId(m_currentCustomer.GSubDetailID);
                        CustomerToMapDAL.DeleteByGCustomerID(m_currentCustomer.GCustomerID);
                        if (Save(m_currentCustomer) == Guid.Empty)
                            return false;
                        // Marks success for the caller. btnOk_Click also sets OK and closes the
                        // form.
                        DialogResult = DialogResult.OK;
                    }
                    finally
                    {
                    }

                    break;
            }
            // Success means the customer ends with a non-empty id. The delete path gets one from
            // the fresh Guid in Save.
            return (m_currentCustomer.GCustomerID == Guid.Empty) ? false : true;
        }

        private void UpdateCustomerGroup(Guid GCustomerID)
        {
            // The existing link is always removed first, so a customer keeps at most the one group
            // chosen now.
            JalnovoAccData.TblCustomerDAL.DeleteCustomerGroup(GCustomerID);
            // An empty combo text leaves the customer with no group at all.
            if (CmbCustomerGroup.Text == string.Empty)
                return;
            Guid customerGroup = new Guid(CmbCustomerGroup.SelectedValue.ToString());
            if (m_currentFormMode == FormMode.insert || m_currentFormMode == FormMode.update)
                JalnovoAccData.TblCustomerDAL.InsertCustomerGroup(GCustomerID, customerGroup);
        }

        private void FormCustomer_Load(object sender, EventArgs e)
        {
            // Attached here rather than in the constructor, so position changes made while the
            // constructor fills the form do not fire these handlers.
            ProvinceBS.PositionChanged += provinceBS_PositionChanged;
            DetailGroupBS.PositionChanged += DetailGroupBS_PositionChanged;
            // Map markers are loaded only for stored customers. A new one has no map rows yet.
            if (m_currentFormMode != FormMode.insert)
                LoadPlan();
            // Applies the person-type layout once, for the radio state InitForm set.
            rdHaghighi_CheckedChanged(null, null);
        }

        private void DetailGroupBS_PositionChanged(object sender, EventArgs e)
        {
            // In insert mode, picking another detail group regenerates the code inside that
            // group's range.
            if (m_currentFormMode == FormMode.insert)
                btnNewCode_Click(null, null);
        }
        private void provinceBS_PositionChanged(object sender, EventArgs e)
        {
            btnRefreshCity_Click(null, null);
        }

        private void FormCustomer_KeyDown(object sender, KeyEventArgs e)
        {
            // F5 saves exactly as the OK button does. Escape closes as Cancel does.
            switch (e.KeyCode)
            {
                case Keys.F5:
                    btnOk_Click(null, null);
                    break;
                case Keys.Escape:
                    // Moves focus to the next control before closing, which fires the current
                    // control's Leave handler first.
                    ProcessTabKey(true);
                    btnCancel_Click(null, null);
                    break;
            }
        }

        private void btnSelectKnowMode_Click(object sender, EventArgs e)
        {
            FormKnowModeMain knowModeMain = new FormKnowModeMain(true);
            // The picker is modal. Any result other than OK leaves the current value and Tag
            // unchanged.
            if (knowModeMain.ShowDialog() != DialogResult.OK)
                return;
            // The id goes to Tag for SaveCustomer; the title goes to Text for display.
            txtKnowMode.Tag = knowModeMain.CurrentKnowMode.GKnowModeID;
            txtKnowMode.Text = knowModeMain.CurrentKnowMode.KnowModeTitle;
        }

        private void btnRemoveKnowMode_Click(object sender, EventArgs e)
        {
            txtKnowMode.Text = "";
            txtKnowMode.Tag = Guid.Empty;
        }

        private void btnSelectUserName_Click(object sender, EventArgs e)
        {
            FormUserNames formUserNames = new FormUserNames();
            if (formUserNames.ShowDialog() != DialogResult.OK)
                return;
            txtUserName.Tag = formUserNames.CurrentUserM.uID;
            txtUserName.Text = formUserNames.CurrentUserM.uName;
        }

        private void btnRemoveUserName_Click(object sender, EventArgs e)
        {
            txtUserName.Text = "";
            // Sets an int 0 rather than Guid.Empty, because the user id is saved as text, and "0"
            // means no user.
            txtUserName.Tag = 0;
        }

        private void btnSelectCampain_Click(object sender, EventArgs e)
        {
            FormCampainMain formCampainMain = new FormCampainMain(true);
            if (formCampainMain.ShowDialog() != DialogResult.OK)
                return;
            txtCampain.Tag = formCampainMain.CurrentCampainM.GCampainID;
            txtCampain.Text = formCampainMain.CurrentCampainM.Name;
        }

        private void btnRemoveCampain_Click(object sender, EventArgs e)
        {
            txtCampain.Text = "";
            txtCampain.Tag = Guid.Empty;
        }

        private void txtKnowMode_KeyDown(object sender, KeyEventArgs e)
        {
            // Space or F3 in the box opens the same picker as its button.
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnSelectKnowMode_Click(null, null);
        }

        private void txtCampain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnSelectCampain_Click(null, null);
        }

        private void txtUserName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnSelectUserName_Click(null, null);
        }

        private void btnEshterakType_Click(object sender, EventArgs e)
        {
            FormEshterakTypeMain formEshterakTypeMain = new FormEshterakTypeMain();
            if (formEshterakTypeMain.ShowDialog() != DialogResult.OK)
                return;
            // Text and Tag are filled from the picked subscription type, and SaveCustomer parses
            // the Tag as a Guid.
            txtEshterakType.Text = formEshterakTypeMain.m_CurrentEshterakType.EshterakTypeName;
            txtEshterakType.Tag = formEshterakTypeMain.m_CurrentEshterakType.GEshterakTypeId;
        }

        private void btnEshterakTypeDel_Click(object sender, EventArgs e)
        {
            txtEshterakType.Text = "";
            txtEshterakType.Tag = Guid.Empty;
        }

        private void txtEshterakType_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnEshterakType_Click(null, null);
        }

        private void txtMantaghe_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnMantaghe_Click(null, null);
        }

        private void txtRoute_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space || e.KeyCode == Keys.F3)
                btnRoute_Click(null, null);
        }

        private void btnMantaghe_Click(object sender, EventArgs e)
        {
            FormAreaGeographyMain formAreaGeographyMain = new FormAreaGeographyMain(1);
            if (formAreaGeographyMain.ShowDialog() != DialogResult.OK)
                return;
            // Stores the chosen area's id and name, which SaveCustomer writes only when the box is
            // not blank.
            txtMantaghe.Tag = formAreaGeographyMain.CurrentAreaGeography.GAreaGeographyID;
            txtMantaghe.Text = formAreaGeographyMain.CurrentAreaGeography.Name;
        }

        private void btnMantagheDel_Click(object sender, EventArgs e)
        {
            txtMantaghe.Tag = Guid.Empty;
            txtMantaghe.Text = "";
        }

        private void btnRoute_Click(object sender, EventArgs e)
        {
            FormRouteMain formRouteMain = new FormRouteMain(true);
            if (formRouteMain.ShowDialog() != DialogResult.OK)
                return;
            // Stores the chosen route's id and title in the Tag and Text pair that SaveCustomer
            // reads.
            txtRoute.Tag = formRouteMain.CurrentRoute.GRouteID;
            txtRoute.Text = formRouteMain.CurrentRoute.Title;
        }

        private void btnRouteDel_Click(object sender, EventArgs e)
        {
            txtRoute.Tag = Guid.Empty;
            txtRoute.Text = "";
        }

        private void btnMap_Click(object sender, EventArgs e)
        {
            // A map point needs a stored customer id, so an unsaved record only gets a warning.
            if (m_currentCustomer.GCustomerID == Guid.Empty)
                FMessageBox.Show("دسترسی به این قسمت بعد از ذخیره مشتری امکان پذیر می باشد.", "تذکر", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else
            {
                JalnovoAccWin.FormMap formMap = new JalnovoAccWin.FormMap(m_currentCustomer, JalnovoAccWin.FormMode.insert);
                // Markers are reloaded only after the map dialog returns OK.
                if (formMap.ShowDialog() == DialogResult.OK)
                    LoadPlan();
            }
        }

        private void LoadPlan()
        {
            // The marker image is read from the application's startup folder for every marker.
            string MarkerFile = Application.StartupPath + "\\marker-icon.png";
            gMapControl1.MapProvider = OpenStreetMapProvider.Instance;
            // Tiles come from OpenStreetMap, fetched from the server and cached.
            GMaps.Instance.Mode = GMap.NET.AccessMode.ServerAndCache;
            gMapControl1.SetPositionByKeywords("Tehran");
            gMapControl1.DragButton = System.Windows.Forms.MouseButtons.Left;
            gMapControl1.Zoom = 1;
            GMapOverlay M_Overlay = new GMapOverlay("markers");
            List<CustomerToMapModel> CToMs = CustomerToMapDAL.SelectAll(m_currentCustomer);
            foreach (CustomerToMapModel C2Mm in CToMs)
            {
                // Latitude and longitude are stored as text and parsed with double.Parse under the
                // current culture.
                GMarkerGoogle marker = new GMarkerGoogle(new PointLatLng(double.Parse(C2Mm.Lat), double.Parse(C2Mm.Lng)), new System.Drawing.Bitmap(MarkerFile));
                marker.ToolTipText = C2Mm.CustName;
                // The customer name shows next to each marker at all times.
                marker.ToolTipMode = MarkerTooltipMode.Always;
                gMapControl1.UpdateMarkerLocalPosition(marker);
                M_Overlay.Markers.Add(marker);
            }
            // Overlays are cleared before the new one is added, so repeated calls after map edits
            // do not stack duplicate markers.
            gMapControl1.Overlays.Clear();
            gMapControl1.Overlays.Add(M_Overlay);
        }

        private void txtBirthDate_KeyPress(object sender, KeyPressEventArgs e)
        { Commponet.MRM.CFormTools.ChekDate(ref sender, ref e); }

        private void btnAddHesabNo_Click(object sender, EventArgs e)
        {
            // Loads this screen's button rights by its access code, then checks the Add right. The
            // Edit and Delete handlers repeat the same load.
            BtnAccess1 = CGolobalValue.SetUserAccess("0767");
            if (!UserHasAccess1(UserButtonAccess.Add))
            {
                DORSANEX.CommonLibrary.FMessageBox.Show("دسترسی شما به این قسمت محدود شده است.", "کاربر گرامی!" + CGolobalValue.User_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // An unsaved customer is saved first, so the account can attach to its sub-detail. If
            // that save fails, nothing is added.
            if (m_currentFormMode == FormMode.insert)
                if (!SaveCustomer())
                    return;
            // The account dialog gets the customer's sub-detail id, code and name to link the new
            // account to.
            SubDetailGroupModel subDetailGroupM = new SubDetailGroupModel();
            subDetailGroupM.GSubDetailID = m_currentCustomer.GSubDetailID;
            subDetailGroupM.SubDetailCode = txtCustNo.Text;
            subDetailGroupM.SubDetailName = txtCustName.Text;
            FormAccounts Nform = new FormAccounts(JalnovoAccWin.FormMode.insert, new AccountsModel(), subDetailGroupM);
            // Only the returned account is appended to the grid's list; nothing is re-queried.
            if (Nform.ShowDialog() == DialogResult.OK)
                AccountsBS.Add(Nform.CurrentAccounts);
            GrdAccounts.Refetch();
        }

        private void btnEditHesabNo_Click(object sender, EventArgs e)
        {
            if (AccountsBS.Count == 0)
                return;
            BtnAccess1 = CGolobalValue.SetUserAccess("0767");
            if (!UserHasAccess1(UserButtonAccess.Edit))
            {
                DORSANEX.CommonLibrary.FMessageBox.Show("دسترسی شما به این قسمت محدود شده است.", "کاربر گرامی!" + CGolobalValue.User_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The dialog edits the current account. On OK its fields are copied onto the bound
            // item, so the grid shows them without a reload.
            FormAccounts fEdit = new FormAccounts(JalnovoAccWin.FormMode.update, (AccountsModel)AccountsBS.Current, null);
            if (fEdit.ShowDialog() == DialogResult.OK)
            {
                ((AccountsModel)AccountsBS.Current).AccountsId = fEdit.CurrentAccounts.AccountsId;
                ((AccountsModel)AccountsBS.Current).AccountName = fEdit.CurrentAccounts.AccountName;
                ((AccountsModel)AccountsBS.Current).AccountNo = fEdit.CurrentAccounts.AccountNo;
                ((AccountsModel)AccountsBS.Current).Active = fEdit.CurrentAccounts.Active;
                ((AccountsModel)AccountsBS.Current).ADefualt = fEdit.CurrentAccounts.ADefualt;
                ((AccountsModel)AccountsBS.Current).CardNo = fEdit.CurrentAccounts.CardNo;
                ((AccountsModel)AccountsBS.Current).GSubDetailId = fEdit.CurrentAccounts.GSubDetailId;
                ((AccountsModel)AccountsBS.Current).ShebaNo = fEdit.CurrentAccounts.ShebaNo;
                ((AccountsModel)AccountsBS.Current).OwnerName = fEdit.CurrentAccounts.OwnerName;
                ((AccountsModel)AccountsBS.Current).SubDetailCode = fEdit.CurrentAccounts.SubDetailCode;
                ((AccountsModel)AccountsBS.Current).SubDetailName = fEdit.CurrentAccounts.SubDetailName;
                // Refresh repaints the changed row in place.
                GrdAccounts.Refresh();
            }
        }

        private void btnDeleteHesabNo_Click(object sender, EventArgs e)
        {
            if (AccountsBS.Count == 0)
                return;
            BtnAccess1 = CGolobalValue.SetUserAccess("0767");
            if (!UserHasAccess1(UserButtonAccess.Delete))
            {
                DORSANEX.CommonLibrary.FMessageBox.Show("دسترسی شما به این قسمت محدود شده است.", "کاربر گرامی!" + CGolobalValue.User_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            FormAccounts fEdit = new FormAccounts(JalnovoAccWin.FormMode.delete, (AccountsModel)AccountsBS.Current, null);
            if (fEdit.ShowDialog() == DialogResult.OK)
            {
                // On OK, the row is removed from the local list only.
                AccountsBS.RemoveCurrent();
                GrdAccounts.Refetch();
            }
        }
        #region Contacts
        private void btnAddContact_Click(object sender, EventArgs e)
        {
            // Same rule as accounts: a new customer is saved first, so the contact gets a real
            // GCustomerID.
            if (m_currentFormMode == FormMode.insert)
                if (!SaveCustomer())
                    return;
            FormContacts FormContacts = new FormContacts(JalnovoAccWin.FormMode.insert, new ContactsModel(), m_currentCustomer.GCustomerID);
            if (FormContacts.ShowDialog() == DialogResult.OK)
            {
                // Reloads the full contact list after an add, then moves to the first row.
                ContactsBS.DataSource = ContactsDAL.SelectAllByCustomer(m_currentCustomer.GCustomerID);
                GrdContacts.MoveFirst();
                GrdContacts.Refetch();
            }
        }

        private void btnEditContact_Click(object sender, EventArgs e)
        {
            if (ContactsBS.Count == 0)
                return;
            ContactsModel m = (ContactsModel)ContactsBS.Current;
            // Edits pass the contact's own customer id. On OK the returned fields are copied onto
            // the bound item.
            FormContacts FormContacts = new FormContacts(JalnovoAccWin.FormMode.update, m, m.GCustomerID);
            if (FormContacts.ShowDialog() == DialogResult.OK)
            {
                ((ContactsModel)ContactsBS.Current).Address = FormContacts.Contacts.Address;
                ((ContactsModel)ContactsBS.Current).GCityID = FormContacts.Contacts.GCityID;
                ((ContactsModel)ContactsBS.Current).ContactCode = FormContacts.Contacts.ContactCode;
                ((ContactsModel)ContactsBS.Current).ContactName = FormContacts.Contacts.ContactName;
                ((ContactsModel)ContactsBS.Current).Semat = FormContacts.Contacts.Semat;
                ((ContactsModel)ContactsBS.Current).GCustomerID = FormContacts.Contacts.GCustomerID;
                ((ContactsModel)ContactsBS.Current).Email = FormContacts.Contacts.Email;
                ((ContactsModel)ContactsBS.Current).FaxNo = FormContacts.Contacts.FaxNo;
                ((ContactsModel)ContactsBS.Current).Mobile = FormContacts.Contacts.Mobile;
                ((ContactsModel)ContactsBS.Current).Phone = FormContacts.Contacts.Phone;
                ((ContactsModel)ContactsBS.Current).PostCode = FormContacts.Contacts.PostCode;
                ((ContactsModel)ContactsBS.Current).GProvinceID = FormContacts.Contacts.GProvinceID;
                ((ContactsModel)ContactsBS.Current).GKalaGroupID = FormContacts.Contacts.GKalaGroupID;
                ((ContactsModel)ContactsBS.Current).Status = FormContacts.Contacts.Status;
                ((ContactsModel)ContactsBS.Current).KalaGroupName = FormContacts.Contacts.KalaGroupName;
                GrdContacts.Refetch();
            }
        }

        private void btnDeleteContact_Click(object sender, EventArgs e)
        {
            if (ContactsBS.Count == 0)
                return;
            ContactsModel m = (ContactsModel)ContactsBS.Current;
            FormContacts FormContacts = new FormContacts(JalnovoAccWin.FormMode.delete, m, m.GCustomerID);
            if (FormContacts.ShowDialog() == DialogResult.OK)
            {
                // Reloads by the deleted contact's customer id, so the grid drops the removed row.
                ContactsBS.DataSource = ContactsDAL.SelectAllByCustomer(m.GCustomerID);
                GrdContacts.Refetch();
            }
        }

        private void btnExcelContact_Click(object sender, EventArgs e)
        {
            // Exports every grid row, filtered or not, through the base form's XLS helper.
            CreateXLSFile("Contacts.xls", GrdContacts, Janus.Windows.GridEX.ExportMode.AllRows);
        }
        #endregion
        #region HesabNo
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // Exports all rows of the bank-account grid.
            CreateXLSFile("Accounts.xls", GrdAccounts, Janus.Windows.GridEX.ExportMode.AllRows);
        }
        #endregion

        #region Sharik
        private void btnExcelSharik_Click(object sender, EventArgs e)
        {
            // Exports all rows of the competitor grid.
            CreateXLSFile("CustomerCompet.xls", GrdCustomerCompet, Janus.Windows.GridEX.ExportMode.AllRows);
        }

        private void btnAddSharik_Click(object sender, EventArgs e)
        {
            // Same save-first rule as contacts. This dialog takes the BuyAndSale FormMode values.
            if (m_currentFormMode == FormMode.insert)
                if (!SaveCustomer())
                    return;
            FormCustomertCompet fform = new FormCustomertCompet(BuyAndSale.FormMode.insert, new CustomertCompetitorModel(), m_currentCustomer.GCustomerID);
            if (fform.ShowDialog() == DialogResult.OK)
            {
                // Reloads all competitor rows for the customer after an add.
                CustomerCompetBS.DataSource = CustomertCompetitorDAL.SelectAllByCustomer(m_currentCustomer.GCustomerID);
                GrdCustomerCompet.MoveFirst();
                GrdCustomerCompet.Refetch();
            }
        }

        private void btnEditSharik_Click(object sender, EventArgs e)
        {
            if (CustomerCompetBS.Count == 0)
                return;
            CustomertCompetitorModel m = (CustomertCompetitorModel)CustomerCompetBS.Current;
            // On OK, the returned fields, including GCCID, are copied onto the bound item.
            FormCustomertCompet fform = new FormCustomertCompet(BuyAndSale.FormMode.update, m, m.GCustomerID);
            if (fform.ShowDialog() == DialogResult.OK)
            {
                ((CustomertCompetitorModel)CustomerCompetBS.Current).CompanyName = fform.CustomertCompetitor.CompanyName;
                ((CustomertCompetitorModel)CustomerCompetBS.Current).CompBuyPrice = fform.CustomertCompetitor.CompBuyPrice;
                ((CustomertCompetitorModel)CustomerCompetBS.Current).CompDesc = fform.CustomertCompetitor.CompDesc;
                ((CustomertCompetitorModel)CustomerCompetBS.Current).CompPartsType = fform.CustomertCompetitor.CompPartsType;
                ((CustomertCompetitorModel)CustomerCompetBS.Current).CompStaf = fform.CustomertCompetitor.CompStaf;
                ((CustomertCompetitorModel)CustomerCompetBS.Current).GCustomerID = fform.CustomertCompetitor.GCustomerID;
                ((CustomertCompetitorModel)CustomerCompetBS.Current).CompTel = fform.CustomertCompetitor.CompTel;
                ((CustomertCompetitorModel)CustomerCompetBS.Current).GCCID = fform.CustomertCompetitor.GCCID;
                GrdCustomerCompet.Refetch();
            }
        }

        private void btnDelSharik_Click(object sender, EventArgs e)
        {
            if (CustomerCompetBS.Count == 0)
                return;
            CustomertCompetitorModel m = (CustomertCompetitorModel)CustomerCompetBS.Current;
            FormCustomertCompet fform = new FormCustomertCompet(BuyAndSale.FormMode.delete, m, m.GCustomerID);
            if (fform.ShowDialog() == DialogResult.OK)
            {
                // Reloads by the deleted row's customer id.
                CustomerCompetBS.DataSource = CustomertCompetitorDAL.SelectAllByCustomer(m.GCustomerID);
                GrdCustomerCompet.Refetch();
            }
        }
        #endregion

        #endregion

        #region Misc
        private void txtPreName_Leave(object sender, EventArgs e)
        {
            // Runs on leaving the prefix, first-name or surname box and rebuilds the report name.
            // Trim removes only the outer spaces. For example, "P", "" and "N" give "P  N" with
            // two spaces in the middle.
            txtCustomerName.Text = (txtPreName.Text + " " + txtCompanyName.Text + " " + txtCustName.Text).Trim();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Loads the detail groups of group type 1 for the current user code. Both the combo
            // and the code range come from this list.
            DetailGroupBS.DataSource = DetailGroupBS.DataSource = JalnovoAccData.DetailGroupData.SelectAllByGroupType(DORSANEX.CommonLibrary.AHelper.GuCode, 1);
        }
        private void btnNewCode_Click(object sender, EventArgs e)
        {
            DetailGroupModel DGM = (DetailGroupModel)DetailGroupBS.Current;
            // Asks for the next free code in the current group's range. An empty result means no
            // code is left, and the user is told so.
            txtCustNo.Text = JalnovoAccData.TblCustomerDAL.MaxCustomerNo(DGM);
            if (txtCustNo.Text == string.Empty)
                FMessageBox.Show("کد مناسبی برای ایجاد اشخاص جدید وجود ندارد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Only applies when SystemType is Argess. The surname box widens by the company box width plus
        /// the 2 px gap: 185 + 106 + 2 = 293, so it fills the space the hidden company box leaves.
        /// </summary>
        private void rdHaghighi_CheckedChanged(object sender, EventArgs e)
        {
            // Other system types keep the designer layout: the first-name box stays visible, and
            // the surname box stays 185 wide.
            if (AHelper.SystemType != Aplus.Argess)
                return;
            if (rdHaghighi.Checked)
            {
                // A natural person shows the separate first-name box beside the surname.
                txtCompanyName.Visible = true;
                txtCustName.Width = 185;
            }
            else
            {
                // The other person type hides the first-name box, and the surname box takes its
                // space.
                txtCompanyName.Visible = false;
                txtCustName.Width = 293;
            }
        }
        #endregion
    }
}
