/*
 * A form that creates, edits, deletes or shows one price list: a header of code, name and
 * description, plus detail rows edited in a Janus grid bound to CRMPriceListDetailBS. The
 * constructor stores the mode and list ID, then InitForm loads data through CRMPriceListBLL
 * according to the mode. In the grid, the KalaNo column is edited through txtCodeIng. A product
 * can be picked from FormKalaList (column button or F3) or typed in and looked up with KalaDAL,
 * and either way its name, unit and ID are filled into the row. btnOk_Click builds a new model
 * from the text boxes and bound rows, validates it, calls Insert, Update or Delete, and closes
 * with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DORSANEX.CRMBLL;
using DORSANEX.CRMModel;
using DORSANEX.CRM.Win;
using DORSANEX.CommonLibrary;
using Inventory.Entity;
using BuyAndSale;
using DORSANEX.CRMDAL;
using Janus.Windows.GridEX;

namespace DORSANEX.CRM.Win
{
    public partial class FormCRMPriceList : frmBase
    {
        /// <summary>
        /// Chooses both the setup InitForm runs and the branch btnOk_Click takes when saving.
        /// </summary>
        FormMode m_currentFormMode;
        /// <summary>
        /// The list key passed in; UpdateInitForm loads with it and IsInputDataValid sends it to
        /// the duplicate-code check.
        /// </summary>
        Guid m_currentCRMPriceListID;
        /// <summary>
        /// Holds the loaded list in Update, Delete and ViewInfo modes, and after a successful
        /// Insert or Update it is replaced by the model just saved.
        /// </summary>
        private CRMPriceListModel m_currentCRMPriceListModel = new CRMPriceListModel();
        public CRMPriceListModel CurrentCRMPriceList
        {
            get { return m_currentCRMPriceListModel; }
            set { m_currentCRMPriceListModel = value; }
        }

        #region Initialize
        /// <summary>
        /// InitializeComponent must run first because InitForm writes into the controls, and the
        /// mode must be stored before InitForm switches on it.
        /// </summary>
        public FormCRMPriceList(FormMode mode, Guid GID)
        {
            InitializeComponent();

            m_currentFormMode = mode;
            m_currentCRMPriceListID = GID;

            InitForm();
        }

        /// <summary>
        /// Delete and ViewInfo reuse UpdateInitForm to load the record and then lock the controls;
        /// Insert loads nothing.
        /// </summary>
        private void InitForm()
        {
            switch (m_currentFormMode)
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

                case FormMode.ViewInfo:
                    UpdateInitForm();
                    ViewInitForm();
                    break;
            }
        }
        /// <summary>
        /// Moves Cancel into Ok's place and hides Ok, so the only action left is to close the form.
        /// </summary>
        private void ViewInitForm()
        {
            this.btnCancel.Text = "بازگشت";
            this.btnCancel.Left = this.btnOk.Left;
            this.btnOk.Visible = false;
            grdCRMPriceListDetail.Enabled = false;
            groupBox1.Enabled = false;
        }

        /// <summary>
        /// Ok is relabelled for delete and all editing is disabled, so the shown record is what
        /// gets deleted.
        /// </summary>
        private void DeleteInitForm()
        {
            this.btnOk.Text = "حذف";
            grdCRMPriceListDetail.Enabled = false;
            groupBox1.Enabled = false;
        }

        /// <summary>
        /// Only the next code from MaxNumber is filled in. The grid starts empty because the
        /// binding source still holds only the item type set in the designer.
        /// </summary>
        private void InsertInitForm()
        {
            CRMPriceListBLL objectBLL = new CRMPriceListBLL();

            this.txtCode.Text = objectBLL.MaxNumber();
        }

        /// <summary>
        /// Select receives a model holding only the ID, and its result replaces the current model.
        /// The grid is then bound to that model's detail list, so grid edits change the list in
        /// place.
        /// </summary>
        private void UpdateInitForm()
        {
            m_currentCRMPriceListModel.GCRMPriceListID = m_currentCRMPriceListID;
            CRMPriceListBLL objectBLL = new CRMPriceListBLL();
            this. m_currentCRMPriceListModel= objectBLL.Select(m_currentCRMPriceListModel);
            txtName.Text = m_currentCRMPriceListModel.Name;
            txtCode.Text = m_currentCRMPriceListModel.Code;
            txtDesc.Text = m_currentCRMPriceListModel.Description;
            CRMPriceListDetailBS.DataSource = m_currentCRMPriceListModel.lstCRMPriceListDetail;
        }

        #endregion

        #region InputDataValid
        /// <summary>
        /// In Delete mode every check is skipped. Otherwise the name and the code must be non-empty
        /// and the code must pass the duplicate check; the first failure shows a message and
        /// returns false.
        /// </summary>
        private bool IsInputDataValid()
        {
            if (m_currentFormMode == FormMode.Delete )
                return true;
            if (txtName.Text == "")
            {
                FMessageBox.Show("نام شخص را وارد نمایید."); 
                return false;
            }
            // An empty description is written back into the text box as "_". This is why
            // btnOk_Click copies the description again after validation.
            if (txtDesc.Text == "")
            {
                txtDesc.Text = "_";
            }



            if (txtCode.Text == "")
            {
                FMessageBox.Show("کد فاکتور را وارد نمایید.");
                return false;
            }
            
            CRMPriceListModel tempCRMPriceListModel = new CRMPriceListModel();
            tempCRMPriceListModel.Code = txtCode.Text;
            tempCRMPriceListModel.GCRMPriceListID = m_currentCRMPriceListID;

            CRMPriceListBLL objectBLL = new CRMPriceListBLL();
            // A non-null Code in the returned model is treated as a duplicate.
            tempCRMPriceListModel = objectBLL.Tekrarinabudanekod(tempCRMPriceListModel);
            if (tempCRMPriceListModel.Code != null)
            {
                FMessageBox.Show("کد وارد شده تکراری می باشد.");
                return false;
            }
            
            return true;
        } 
        #endregion

        #region btnOk&Cancel
        /// <summary>
        /// The model is filled from the text boxes and every row in the binding source before
        /// validation runs. Errors from Insert or Update are shown and leave the form open. Delete
        /// has no catch, so its exceptions propagate to the caller.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            CRMPriceListModel AccCRMPriceListModel = new CRMPriceListModel();
            AccCRMPriceListModel.Name = txtName.Text; 
            AccCRMPriceListModel.Code =  txtCode.Text;
            AccCRMPriceListModel.Description = txtDesc.Text;

            foreach (CRMPriceListDetailModel item in CRMPriceListDetailBS)
                AccCRMPriceListModel.lstCRMPriceListDetail.Add(item);

            if (!IsInputDataValid())
                return;
            // Picks up the "_" that IsInputDataValid may have put in place of an empty
            // description.
            AccCRMPriceListModel.Description = txtDesc.Text;

            CRMPriceListBLL objectBLL = new CRMPriceListBLL();
            switch (m_currentFormMode)
            {
                case FormMode.Insert:
                    try
                    {
                        // Insert returns the new key, which is stored so the saved model exposed
                        // through CurrentCRMPriceList carries it.
                        AccCRMPriceListModel.GCRMPriceListID = objectBLL.Insert(AccCRMPriceListModel);
                        m_currentCRMPriceListModel = AccCRMPriceListModel;
                        DialogResult = DialogResult.OK;
                        this.Close();


                    }
                    catch (Exception ex)
                    {
                        FMessageBox.Show(ex.Message);
                    }


                    break;

                case FormMode.Update:
                    // Uses the ID of the model loaded by UpdateInitForm, since the freshly built
                    // model has none.
                    AccCRMPriceListModel.GCRMPriceListID = m_currentCRMPriceListModel.GCRMPriceListID;
                    try
                    {
                        objectBLL.Update(AccCRMPriceListModel);
                        m_currentCRMPriceListModel = AccCRMPriceListModel;
                        DialogResult = DialogResult.OK;
                        this.Close();

                    }
                    catch (Exception ex)
                    {
                        FMessageBox.Show(ex.Message);
                    }

                    break;

                case FormMode.Delete:
                    try
                    {
                        AccCRMPriceListModel.GCRMPriceListID = m_currentCRMPriceListModel.GCRMPriceListID;
                      
                                objectBLL.Delete(AccCRMPriceListModel);
                                DialogResult = DialogResult.OK;
                                Close();
                        
                    }
                    finally
                    {
                    }
                    break;
                 }
            } 
        #endregion

        #region grdCRMPriceListDetail

        /// <summary>
        /// Acts only when the current column is KalaNo. It opens FormKalaList with empty filters,
        /// and on OK writes the chosen product's number, name, unit and ID into the current grid
        /// row. The method also runs from F3 with null arguments, which works because it reads only
        /// grid state.
        /// </summary>
        private void grdCRMPriceListDetail_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            if (grdCRMPriceListDetail.CurrentColumn.DataMember=="KalaNo") { 

             System.Guid  m_searchKalaGID =System.Guid.Empty;
             Guid  m_searchStoreGID=System.Guid.Empty ;
             bool m_searchExpireDate= false  ;
             string m_searchSerial="";
             int m_searchRecordNo=0;
             Guid m_searchGFundReceiverDoreOpID = System.Guid.Empty;
             Guid m_searchGtolidKala = System.Guid.Empty;
             string m_searchHesabWhere = "";
             bool   onlySaleActiv =false ;

            FormKalaList frmKala = new FormKalaList(m_searchKalaGID, m_searchStoreGID, m_searchExpireDate, m_searchSerial, m_searchRecordNo, m_searchGFundReceiverDoreOpID, m_searchGtolidKala, m_searchHesabWhere, onlySaleActiv);
            if (frmKala.ShowDialog()==DialogResult.OK ) {
                    
                this.txtCodeIng.Text=frmKala.KalaSelect.KalaNo ;

                grdCRMPriceListDetail.SetValue("KalaNo",frmKala.KalaSelect.KalaNo);

                grdCRMPriceListDetail.SetValue("KalaName",frmKala.KalaSelect.KalaName);
                grdCRMPriceListDetail.SetValue("Vahed1",frmKala.KalaSelect.vahed1 );
                // The product ID is rebuilt as a Guid from its text form before it is stored.
                grdCRMPriceListDetail.SetValue("GKalaID", new Guid (frmKala.KalaSelect.GKalaID.ToString()));

                // On a real record row, the bound model is also updated directly, so the data
                // source matches the cells.
                if (grdCRMPriceListDetail.CurrentRow.RowType == RowType.Record ) {
                    this.txtCodeIng.Text=frmKala.KalaSelect.KalaNo;
                    ((CRMPriceListDetailModel)CRMPriceListDetailBS.Current).KalaNo =frmKala.KalaSelect.KalaNo;
                    ((CRMPriceListDetailModel)CRMPriceListDetailBS.Current).KalaName =frmKala.KalaSelect.KalaName;
                    ((CRMPriceListDetailModel)CRMPriceListDetailBS.Current).Vahed1 = frmKala.KalaSelect.vahed1;
                    ((CRMPriceListDetailModel)CRMPriceListDetailBS.Current).GKalaID = new Guid (frmKala.KalaSelect.GKalaID.ToString());
                   }

             }
            }
        }

        /// <summary>
        /// Makes txtCodeIng the editor for KalaNo cells. If editing began with a keystroke, the box
        /// starts with that character and the caret after it; for example, typing 7 shows "7".
        /// Otherwise it shows the cell's value fully selected, or empty if the value is null.
        /// </summary>
        private void grdCRMPriceListDetail_InitCustomEdit(object sender, Janus.Windows.GridEX.InitCustomEditEventArgs e)
        {
            if (e.Column.DataMember == "KalaNo")
            {
                if (e.EditChar != '\0' && !this.txtCodeIng.ReadOnly)
                { 
                    //محتويات سلول جاري در متن تحريک شده
                    //فقط يک بار و در لحظه فشردن کليد برای ورود به ويرايش
                    //فعال می گردد و مقدار کاراکتر تحريک شده را
                    //درون متن قرار می دهد  
                    this.txtCodeIng.Text = e.EditChar+"";
                    this.txtCodeIng.SelectionStart = this.txtCodeIng.Text.Length; 
                }
                //در کنترل متنی مخصوص ويرايش نمايش داده ميشود
                //مدنظر را  جايگزين سلول سلول جاري زمينه نوع اطلاعات
                else
                { 
                    if (e.Value == null)
                        this.txtCodeIng.Text = string.Empty;
                    else
                        this.txtCodeIng.Text = e.Value + "";
                    this.txtCodeIng.SelectionLength = this.txtCodeIng.Text.Length;
                }
                //کنترل مورد نظر را به کنترل ويرايش اختصاص می دهد
                //ميشودد نمايش يم سلول داخل ستون در مخصوص جديد متن مثل
                e.EditControl = this.txtCodeIng;
            }
        }

        /// <summary>
        /// Runs the lookup only when the edited text differs from the cell value. For example, with
        /// a cell holding "0012" and the text "0013", the row is marked changed and product "0013"
        /// is looked up. A match fills the name, unit and ID cells; no match shows a message and
        /// clears the number and the related fields.
        /// </summary>
        private void grdCRMPriceListDetail_EndCustomEdit(object sender, Janus.Windows.GridEX.EndCustomEditEventArgs e)
        {
            //تغيير برخورد نکردن با مقدار برابر بودن
            if (e.Value == null)
            {
                // A null cell with typed text is treated as an empty string so the comparison
                // below sees a change; a null cell with empty text means nothing was entered.
                if (this.txtCodeIng.Text != string.Empty)
                    e.Value = string.Empty;
                else
                    return;
            }

            //بودن مدنظر ستون آيا:
            if (e.Column.DataMember == "KalaNo")
            {

                //درون سلول جاري ????
                if (this.txtCodeIng.Text.CompareTo(e.Value + "") != 0)
                {
                    e.DataChanged = true;
                    e.Value = this.txtCodeIng.Text;

                    KalaModel m_KalaModel = new KalaModel();
                    m_KalaModel.KalaNo = txtCodeIng.Text;

                 // The lookup is scoped by AHelper.GuCode; a null result means no product has that
                 // number.
                 m_KalaModel=  Inventory.Data.KalaDAL.SelectByKalaNo(txtCodeIng.Text, DORSANEX.CommonLibrary.AHelper.GuCode);

                   if (m_KalaModel != null)
                   {
                        e.Row.Cells["KalaName"].Value = m_KalaModel.KalaName;
                        e.Row.Cells["Vahed1"].Value = m_KalaModel.vahed1;
                        e.Row.Cells[ "GKalaID"].Value  =m_KalaModel.GKalaID; 

                          
                    }
                   else 
                   {

                        FMessageBox.Show("این شماره کالا موجود نمیباشد");
                       txtCodeIng.Text = string.Empty;
                        e.Row.Cells[ "KalaNo"].Value =string.Empty;
                    e.Value = string.Empty;
                    // The bound model is reset too, with an empty Guid and empty name and unit, so
                    // no stale product stays on the record.
                    if (grdCRMPriceListDetail.CurrentRow.RowType == RowType.Record) {
                              ((CRMPriceListDetailModel)CRMPriceListDetailBS.Current).GKalaID =new Guid () ;
                                ((CRMPriceListDetailModel)CRMPriceListDetailBS.Current).KalaName= string.Empty;
                                 ((CRMPriceListDetailModel)CRMPriceListDetailBS.Current).Vahed1 = string.Empty;
                       }
                   }
                }
            }     
        }


        /// <summary>
        /// Cancels the delete whenever the message box result is anything other than Yes.
        /// </summary>
        private void grdCRMPriceListDetail_DeletingRecord(object sender, Janus.Windows.GridEX.RowActionCancelEventArgs e)
        {
            if (FMessageBox.Show("آیا از حذف مطمئن هستید؟ ") != DialogResult.Yes)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The designer attaches this handler to both AddingRecord and DeletingRecords, so either
        /// action is cancelled when the current row fails CanSaveRowGrdCRMPriceListDetail.
        /// </summary>
        private void grdCRMPriceListDetail_AddingRecord(object sender, CancelEventArgs e)
        {
            if (!(CanSaveRowGrdCRMPriceListDetail()))

                e.Cancel = true;
        }


        /// <summary>
        /// Checks the current grid row for a product number, a price and a description, in that
        /// order, and stops at the first that is missing with a warning.
        /// </summary>
        bool CanSaveRowGrdCRMPriceListDetail()
        {
          if (grdCRMPriceListDetail.GetValue("KalaNo") == null || grdCRMPriceListDetail.GetValue("KalaNo").ToString() == "")
                {
                    FMessageBox.Show("كد کالا را وارد نماييد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return false;
                }

          // The price is compared as text against "0", so only a missing value or one that prints
          // exactly as "0" is caught here.
          if (grdCRMPriceListDetail.GetValue("Price") == null || grdCRMPriceListDetail.GetValue("Price").ToString() == "0")
              { 

              FMessageBox.Show("قیمت کالا را وارد نماييد","توجه",MessageBoxButtons.OK,MessageBoxIcon.Warning);

              return false;
         }

          // An empty description fails here, unlike the header description, which is replaced with
          // "_".
          if (grdCRMPriceListDetail.GetValue("Description") == null || grdCRMPriceListDetail.GetValue("Description").ToString() == "")
                {
                    FMessageBox.Show("شرح را وارد نماييد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return false;
                }

            return true;
        }

        /// <summary>
        /// F3 opens the product lookup. F2 in the KalaNo column copies product fields from a nearby
        /// row: on the new row (Position -1) from the last bound item, otherwise from the next
        /// item. For example, with 3 items and the cursor on the new row, the fields come from
        /// index 2.
        /// </summary>
        private void grdCRMPriceListDetail_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                this.grdCRMPriceListDetail_ColumnButtonClick(
                    null, null);
            }
            //قبل سطر شماره کالای حسابداری سطر شماره کالا  شماره کالا ستون مقدار
            if (e.KeyCode == Keys.F2)
            {
                if (grdCRMPriceListDetail.CurrentColumn != null)
                {
                    string columnName = grdCRMPriceListDetail.CurrentColumn.Key.ToString();
                    if (columnName == "KalaNo")
                    {
                        string _Value;
                        // The new-row path writes through SetValue because that row is not yet an
                        // item in the binding source; it returns when there are no rows to copy
                        // from.
                        if (this.grdCRMPriceListDetail.CurrentRow.Position == -1)
                        {
                            if (this.grdCRMPriceListDetail.RowCount == 0)
                                return;
                            _Value = ((CRMPriceListDetailModel)(CRMPriceListDetailBS[this.grdCRMPriceListDetail.RowCount - 1])).KalaNo.ToString();
                            txtCodeIng.Text = _Value;
                            grdCRMPriceListDetail.SetValue("KalaNo", _Value);

                            _Value = ((CRMPriceListDetailModel)(CRMPriceListDetailBS[this.grdCRMPriceListDetail.RowCount - 1])).KalaName;
                            grdCRMPriceListDetail.SetValue("KalaName", _Value);
                            _Value = ((CRMPriceListDetailModel)(CRMPriceListDetailBS[this.grdCRMPriceListDetail.RowCount - 1])).GKalaID.ToString();

                            grdCRMPriceListDetail.SetValue("GKalaID", new Guid(_Value));

                            _Value = ((CRMPriceListDetailModel)(CRMPriceListDetailBS[this.grdCRMPriceListDetail.RowCount - 1])).Vahed1;
                            grdCRMPriceListDetail.SetValue("Vahed1", _Value);
                            
                            grdCRMPriceListDetail.Refresh();
                        }
                        else
                        {
                            // On the last item there is no next row to copy from, so nothing
                            // happens.
                            if (this.CRMPriceListDetailBS.Position == this.CRMPriceListDetailBS.Count - 1)
                                return;
                            Guid keyGKalaID = ((CRMPriceListDetailModel)(CRMPriceListDetailBS[CRMPriceListDetailBS.Position + 1])).GKalaID;
                            // txtCodeIng is overwritten several times; it ends holding the next
                            // row's KalaNo.
                            txtCodeIng.Text = keyGKalaID.ToString();
                            ((CRMPriceListDetailModel)(CRMPriceListDetailBS.Current)).GKalaID = keyGKalaID;
                            string keyCellValue = ((CRMPriceListDetailModel)(CRMPriceListDetailBS[CRMPriceListDetailBS.Position + 1])).KalaName;
                            txtCodeIng.Text = keyCellValue;
                            ((CRMPriceListDetailModel)(CRMPriceListDetailBS.Current)).KalaName = keyCellValue;
                            keyCellValue = ((CRMPriceListDetailModel)(CRMPriceListDetailBS[CRMPriceListDetailBS.Position + 1])).KalaNo;
                            txtCodeIng.Text = keyCellValue;
                            ((CRMPriceListDetailModel)(CRMPriceListDetailBS.Current)).KalaNo = keyCellValue;
                            keyCellValue = ((CRMPriceListDetailModel)(CRMPriceListDetailBS[CRMPriceListDetailBS.Position + 1])).Vahed1;
                            ((CRMPriceListDetailModel)(CRMPriceListDetailBS.Current)).Vahed1 = keyCellValue;
                            // Refresh is needed because the bound model was changed directly
                            // rather than through the grid.
                            grdCRMPriceListDetail.Refresh();
                        }
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
        }

        #endregion

         
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// F5 runs the same save path as Ok and Escape the same close path as Cancel, both called
        /// with null arguments that neither handler reads.
        /// </summary>
        private void FormCRMPriceList_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode==Keys.F5)
                this.btnOk_Click(null,null); 
            if(e.KeyCode==Keys.Escape)
                this.btnCancel_Click(null,null); 
        }

        private void txtCode_Leave(object sender, EventArgs e)
        {
            // Left-pads with zeros to four characters, so "7" becomes "0007"; a code of four or
            // more characters, such as "12345", is left unchanged.
            this.txtCode.Text=this.txtCode.Text.PadLeft(4,'0');
        }
   }
}
