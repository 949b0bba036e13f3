/*
 * Shows one campaign record in a dialog whose behaviour is fixed by the FormMode passed to the
 * constructor. The constructor binds the campaign types, then InitForm picks a setup by mode:
 * insert leaves the fields empty, while update, delete and view load the record through CampainBLL
 * and fill the controls, with delete and view then locking the input groups. btnOk_Click
 * validates, builds a new CampainModel from the controls and calls Insert, Update or Delete,
 * closing with DialogResult.OK on success or showing the exception message and staying open on
 * failure. The price list is chosen in a separate dialog, and its name and ID are kept in the Text
 * and Tag of txtCRMPriceListName.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DORSANEX.CRMModel;
using DORSANEX.CommonLibrary; 

namespace DORSANEX.CRM.Win
{
    public partial class FormCampain : frmBase 
    {
        /// <summary>
        /// Set once in the constructor and read by InitForm, IsInputDataValid and btnOk_Click to
        /// pick their branch.
        /// </summary>
        private FormMode m_currentFormMode;
        /// <summary>
        /// Only UpdateInitForm reads this, so in insert mode its value is never used.
        /// </summary>
        private Guid m_currentCampainID;
        /// <summary>
        /// After a successful insert or update this holds the model just saved, so the caller can
        /// read it once the dialog returns OK; after a delete it still holds the record loaded at
        /// startup.
        /// </summary>
        public CampainModel CurrentCampain
        {
            get { return m_currentCampainModel; }
            set { m_currentCampainModel = value; }
        }
        /// <summary>
        /// Starts as an empty model so insert mode never exposes null; UpdateInitForm replaces it
        /// with the model returned by Select.
        /// </summary>
        CampainModel m_currentCampainModel = new CampainModel();
        public FormCampain(FormMode mode, Guid ID)            
        { 
            InitializeComponent();
            m_currentFormMode = mode;
            m_currentCampainID = ID;
            // The types are bound before InitForm so that UpdateInitForm can select the stored
            // type through SelectedValue, which matches on GCampainTypeID.
            DORSANEX.CRMBLL.CampainTypeBLL campaintypebll = new DORSANEX.CRMBLL.CampainTypeBLL();
            campainTypeModelBindingSource.DataSource = campaintypebll.SelectAll("");
            InitForm();
        }
        void InitForm()
        { 
            // Delete and view reuse UpdateInitForm to fill the controls before locking them; a
            // mode outside these four cases leaves the form blank.
            switch (m_currentFormMode)
            {
                case FormMode.InsertForm:
                    InsertInitForm();
                    break;
                case FormMode.UpdateForm:
                    UpdateInitForm();
                    break;
                case FormMode.DeleteForm:
                    UpdateInitForm();
                    DeleteInitForm();
                    break; 
                case FormMode.ViewForm:
                    UpdateInitForm();
                    ViewInitForm();
                    break;
            }
        }
        /// <summary>
        /// The cancel button is moved to where the hidden OK button was, so the only button sits in
        /// the same place.
        /// </summary>
        void ViewInitForm()
        {
            btnCancel.Text = "بازگشت";
            btnCancel.Left = btnOk.Left;
            btnOk.Visible = false;
            groupBox1.Enabled = false;
            groupBox2.Enabled = false;
        }
        /// <summary>
        /// The fields stay visible but read-only, and the OK button now triggers the delete branch
        /// of btnOk_Click.
        /// </summary>
        void DeleteInitForm()
        {
            btnOk.Text = "حذف";
            groupBox1.Enabled = false;
            groupBox2.Enabled = false;
        }
        void InsertInitForm()
        {


        }
        /// <summary>
        /// Select receives a model that carries only the ID and returns the full record. Each time
        /// is stored as text "hour:minute", for example "09:05" splits to 9 and 5, so it must
        /// contain a colon, with an hour from 0 to 23 and a minute from 0 to 59, the Maximum values
        /// of the spinners.
        /// </summary>
        void UpdateInitForm()
        {
            m_currentCampainModel.GCampainID = m_currentCampainID;
            DORSANEX.CRMBLL.CampainBLL campainbll = new DORSANEX.CRMBLL.CampainBLL();
            m_currentCampainModel = campainbll.Select(m_currentCampainModel, "");
            txtName.Text                            = m_currentCampainModel.Name;
            txtAnswerCount.Text                     = m_currentCampainModel.AnswerCount.ToString();
            txtDesc.Text                            = m_currentCampainModel.Description;
            txtBudje.Text                           = m_currentCampainModel.Budje.ToString();
            txtSuggest.Text                         = m_currentCampainModel.Suggest;
            txtCost.Text                            = m_currentCampainModel.CostPishBini.ToString();
            string[] almoststart                    = m_currentCampainModel.AlmostStartTime.Split(':');
            txtAlmostStartHour.Value                = decimal.Parse(almoststart[0]);
            txtAlmostStartMinutes.Value             = decimal.Parse(almoststart[1]);
            string[] almostfinish                   = m_currentCampainModel.AlmostFinishTime.Split(':');
            txtAlmostFinishHour.Value               = decimal.Parse(almostfinish[0]);
            txtAlmostfinishMinutes.Value            = decimal.Parse(almostfinish[1]);
            string[] realstart                      = m_currentCampainModel.RealStartTime.Split(':');
            txtRealStartHour.Value                  = decimal.Parse(realstart[0]);
            txtRealStartMinutes.Value               = decimal.Parse(realstart[1]);
            string[] realfinish                     = m_currentCampainModel.RealFinishTime.Split(':');
            txtRealFinishHour.Value                 = decimal.Parse(realfinish[0]);
            txtRealFinishMinutes.Value              = decimal.Parse(realfinish[1]);
            // The stored status is the position of the item in cbxStatus, 0 to 3, in the order the
            // items were added.
            cbxStatus.SelectedIndex                 = m_currentCampainModel.status;
            cbxCampainTypeName.SelectedValue        = m_currentCampainModel.GCampainTypeID;
            txtCRMPriceListName.Text                = m_currentCampainModel.CRMPriceListName;
            // The price list ID is kept in Tag, because btnOk_Click rebuilds the Guid from
            // Tag.ToString().
            txtCRMPriceListName.Tag                 = m_currentCampainModel.GCRMPriceListID;
        }
        /// <summary>
        /// Checks run in order and stop at the first empty field with a message. Delete mode skips
        /// them because its fields are locked and only the ID is used. Only emptiness is checked;
        /// the later int and decimal parsing relies on the masked boxes being set to Numeric.
        /// </summary>
        bool IsInputDataValid()
        {
            if (m_currentFormMode == FormMode.DeleteForm) return true; 
            if (txtName.Text == "")
            {
                FMessageBox.Show("نام کمپین را وارد نمایید.");
                return false;
            }
            if (cbxCampainTypeName.Text == "")
            {
                FMessageBox.Show("نوع کمپین را انتخاب کنید");
                return false;
            }
            if (cbxStatus.Text == "")
            {
                FMessageBox.Show("نوع وضعیت را انتخاب کنید");
                return false;
            }
            if (txtAnswerCount.Text == "")
            {
                FMessageBox.Show("تعداد پاسخ مورد انتظار را وارد کنید");
                return false;
            }
            // The name and the Tag are only set together, here by UpdateInitForm or by the price
            // list dialog, so a non-empty name means Tag has an ID.
            if (txtCRMPriceListName.Text == "")
            {
                FMessageBox.Show("لیست قیمت را انتخاب کنید");
                return false;
            }
            if (txtSuggest.Text == "")
            {
                FMessageBox.Show("پیشنهاد را وارد کنید");
                return false;
            }
            if (txtDesc.Text == "")
            {
                FMessageBox.Show("شرح را وارد کنید");
                return false;
            }
            if (txtCost.Text == "")
            {
                FMessageBox.Show("هزینه پیش بینی شده را وارد کنید");
                return false;
            }
            if (txtBudje.Text == "")
            {
                FMessageBox.Show("بودجه را وارد کنید");
                return false;
            }          
            return true;
        }

        /// <summary>
        /// A fresh model is built from the controls in every mode, including delete, and replaces
        /// m_currentCampainModel only after a successful insert or update.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!IsInputDataValid())
                return;
            CampainModel campainmodel = new CampainModel();
            campainmodel.Name                              = txtName.Text;
            // Each part is padded to two digits, for example hour 9 and minute 5 become "09:05",
            // the format that UpdateInitForm splits on load.
            campainmodel.AlmostStartTime                   = txtAlmostStartHour.Value.ToString().PadLeft(2, '0') + ":" +
                                                          txtAlmostStartMinutes.Value.ToString().PadLeft(2, '0');
            campainmodel.AlmostFinishTime                  = txtAlmostFinishHour.Value.ToString().PadLeft(2, '0') + ":" +
                                                          txtAlmostfinishMinutes.Value.ToString().PadLeft(2, '0');
            campainmodel.RealStartTime                     = txtRealStartHour.Value.ToString().PadLeft(2, '0') + ":" +
                                                          txtRealStartMinutes.Value.ToString().PadLeft(2, '0');
            campainmodel.RealFinishTime                    = txtRealFinishHour.Value.ToString().PadLeft(2, '0') + ":" +
                                                          txtRealFinishMinutes.Value.ToString().PadLeft(2, '0');
            campainmodel.Description                       = txtDesc.Text;
            campainmodel.AnswerCount                       = int.Parse(txtAnswerCount.Text);
            campainmodel.Budje                             = decimal.Parse(txtBudje.Text);
            // The binding source's Current follows the combo's selection, so it gives both the
            // type ID and the type name.
            campainmodel.GCampainTypeID                    = ((CampainTypeModel)campainTypeModelBindingSource.Current).GCampainTypeID;
            campainmodel.CampainTypeName                   = ((CampainTypeModel)campainTypeModelBindingSource.Current).CampainTypeName;
            campainmodel.CostPishBini                      = decimal.Parse(txtCost.Text);                                          
            campainmodel.Suggest                           = txtSuggest.Text;
            campainmodel.GCRMPriceListID                   = new Guid(txtCRMPriceListName.Tag.ToString());
            campainmodel.CRMPriceListName                  = txtCRMPriceListName.Text;
            campainmodel.status                            = cbxStatus.SelectedIndex;
            DORSANEX.CRMBLL.CampainBLL campainbll = new DORSANEX.CRMBLL.CampainBLL();
            // In each branch DialogResult is set and the form closed only after the business call
            // returns; an exception skips both, so the user can correct the data and retry.
            switch (m_currentFormMode)
            {
                case FormMode.InsertForm:
                    try
                    {
                        // Insert returns the ID of the new record, which is stored on the model
                        // handed back through CurrentCampain.
                        campainmodel.GCampainID = campainbll.Insert(campainmodel, "");
                        m_currentCampainModel = campainmodel;
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    catch (Exception ex)
                    {
                        FMessageBox.Show(ex.Message);
                    }
                    break;
                case FormMode.UpdateForm:
                    // Update keeps the ID of the loaded record, since the rebuilt model starts
                    // without one.
                    campainmodel.GCampainID = m_currentCampainModel.GCampainID;
                    try
                    {
                        campainbll.Update(campainmodel, "");
                        m_currentCampainModel = campainmodel;
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    catch (Exception ex)
                    {
                        FMessageBox.Show(ex.Message);
                    }
                    break;
                // As with insert and update, a failure here is shown in a message box.
                case FormMode.DeleteForm:
                    try
                    {
                        // Only the ID of the loaded record is added; m_currentCampainModel is not
                        // replaced after the delete.
                        campainmodel.GCampainID = m_currentCampainModel.GCampainID;
                        campainbll.Delete(campainmodel, "");
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    catch (Exception ex)
                    {
                        FMessageBox.Show(ex.Message);
                    }
                    finally
                    { 

                    }
                    break;
            }
        }

        /// <summary>
        /// The form closes without setting DialogResult, so a caller using ShowDialog gets Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The text box and its Tag change only when the selection dialog returns OK; the dialog is
        /// disposed afterwards because a form shown with ShowDialog is not disposed when it closes.
        /// </summary>
        private void btnCRMPriceListName_Click(object sender, EventArgs e)
        {
            FormCRMPriceListMain frmselectpricelistmain = new FormCRMPriceListMain(1);
            if (frmselectpricelistmain.ShowDialog() == DialogResult.OK)
            {
                txtCRMPriceListName.Text = frmselectpricelistmain.CurrentCRMPriceList.Name;
                txtCRMPriceListName.Tag = frmselectpricelistmain.CurrentCRMPriceList.GCRMPriceListID;
            }
            frmselectpricelistmain.Dispose();
        }

        /// <summary>
        /// F5 saves and Escape cancels by calling the click handlers directly; the null arguments
        /// are fine because neither handler reads them.
        /// </summary>
        private void FormCampain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
                btnOk_Click(null, null);
            if (e.KeyCode == Keys.Escape)
                btnCancel_Click(null, null);
        }
    }
}
