/*
 * Runs a WinForms dialog that records, edits, deletes, shows or prints one service record. The
 * record has a header tied to a reception, branch, operator and customer, a grid of detail lines,
 * and a grid of master add and deduct elements. The constructor loads config and the record, then
 * a mode switch locks the form or prints it. Grid edits pass through shared text boxes and flags
 * into CellEdited, which chains CalculateUnitPrice, CalculatePrice, CalculatePrice_Master and
 * ElementEfects to keep line and form totals in step. Saving validates, spreads the master
 * elements over the lines and hands the model to CRMDoServiceBLL.
 */
using BuyAndSale;
using BuyAndSale.Business;
using BuyAndSale.Data;
using BuyAndSale.Entity;
using DORSANEX.CommonLibrary;
using DORSANEX.CRMBLL;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using TblCustomerDAL = DORSANEX.CRMDAL.TblCustomerDAL;
using DORSANEX.FastReports;
using Inventory.Data;
using Inventory.Entity;
using InventoryWin;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;


namespace DORSANEX.CRM.Win
{
    public partial class FormCRMDoServiceQuick : frmBase
    {
        /// <summary>
        /// Kala picker kept between ServiceCode button clicks. It is rebuilt only when the row's
        /// inventory id differs from the one it was built for, so reopening it for the same
        /// inventory reuses the same dialog.
        /// </summary>
        private FormKalaList frmKala = null;
        /// <summary>
        /// Sale settings read in InitForm for the current user. The value may be null, and every
        /// use in this form checks for that first.
        /// </summary>
        private ConfigEntity config;
        /// <summary>
        /// Element lists of the line that was current before the last position change.
        /// CRMDoServiceDetailBS_PositionChanged fills them and grdCRMDoServiceDetail_RecordAdded
        /// attaches them to the newly added line. The 3 list holds elements with CalcKindCode 3,
        /// which UpdateInitForm sums into OtherCost; the 4 list holds CalcKindCode 4, summed into
        /// Discount.
        /// </summary>
        private List<CRMDoServiceDetailElementModel> ListCRMDoServiceElementModel3;
        private List<CRMDoServiceDetailElementModel> ListCRMDoServiceElementModel4;
        /// <summary>
        /// QuantityChanged, Quantity2Changed and UnitPriceChanged are set by
        /// grdCRMDoServiceDetail_EndCustomEdit when the typed text differs from the cell's old
        /// value. grdCRMDoServiceDetail_CellEdited reads each flag and then clears it, so
        /// recalculation runs only for real changes.
        /// </summary>
        private bool QuantityChanged = false;
        private bool Quantity2Changed = false;
        /// <summary>
        /// Copied from config. When true, CalculatePrice applies SaleElementBLL.Calculate34Sale to
        /// every line, and CalculatePrice_Master rebuilds the master elements from SaleElementDAL
        /// instead of recomputing the existing ones.
        /// </summary>
        private bool ChangeSaleElement = false;
        private bool UnitPriceChanged = false;
        private List<SanadKalaEntity> LstDeleteSanadKala = new List<SanadKalaEntity>();
        /// <summary>
        /// Chosen by the caller. InitForm's switch, MSave, CanSaveMaster, btnDel_Click and
        /// SaveSaleFacture all branch on it.
        /// </summary>
        private FormMode m_FormMode;
        /// <summary>
        /// The record being worked on. It is a new model in New mode; otherwise UpdateInitForm
        /// reloads it through CRMDoServiceBLL.Select. SaveSaleFacture fills it from the controls
        /// before handing it to MSave.
        /// </summary>
        private CRMDoServiceModel m_CurrentCRMDoService;
        /// <summary>
        /// Bound line that was current at the last position change or add. When the detail list is
        /// empty it is a fresh empty model.
        /// </summary>
        private CRMDoServiceDetailModel m_CurrentCRMDoServiceDetail;

        /// <summary>
        /// Working copy of the line being edited. The column-button, custom-edit and price methods
        /// write into it as well as into the grid, and CalculatePrice falls back to the grid's
        /// current data row when it is null.
        /// </summary>
        private CRMDoServiceDetailModel CRMDoServiceDetail;
        public String _currentKalaCode { get; set; }


        /// <summary>
        /// Returns the saved record only once SaveSaleFacture has got through MSave without an
        /// exception. Before that it returns null, because m_CRMDoService is assigned nowhere else.
        /// </summary>
        public CRMDoServiceModel CRMDoService
        {
            get
            {
                return m_CRMDoService;
            }
        }
        private CRMDoServiceModel m_CRMDoService;
        /// <summary>
        /// Full sale element catalog, loaded once in InitForm. ElementEfects looks up each master
        /// element's ElementKindCode here.
        /// </summary>
        private List<SaleElementModel> SaleElementList;
        /// <summary>
        /// changeNo is set by txtNo_Leave when txtNo differs from oldNo, the text InsertInitForm
        /// recorded. In New mode, SaveSaleFacture keeps a typed number only when changeNo is true.
        /// </summary>
        private bool changeNo = false;
        private string oldNo = "";
        /// <summary>
        /// Both constructors run InitializeComponent before InitForm, because InitForm reads grid
        /// columns and sets values on controls that must already exist. This overload leaves
        /// m_PrintFileName empty.
        /// </summary>
        public FormCRMDoServiceQuick(FormMode formMode, CRMDoServiceModel CRMDoService)
        {
            InitializeComponent();
            m_FormMode = formMode;
            m_CurrentCRMDoService = CRMDoService;
            InitForm();
        }

        private string m_PrintFileName = "";
        /// <summary>
        /// Takes the report file name that PrintFactor appends to the ReportFiles folder under
        /// Application.StartupPath.
        /// </summary>
        public FormCRMDoServiceQuick(FormMode formMode, CRMDoServiceModel CRMDoService, string PrintFileName)
        {
            InitializeComponent();
            m_FormMode = formMode;
            m_CurrentCRMDoService = CRMDoService;
            m_PrintFileName = PrintFileName;
            InitForm();
        }

        /// <summary>
        /// Builds the form state once, from the constructor. It loads the element catalog and
        /// config, applies config to the detail grid's columns, then dispatches on the mode.
        /// Delete, Show and Print load the stored record with UpdateInitForm first and lock
        /// controls only afterwards, so the locked form still shows the data.
        /// </summary>
        private void InitForm()
        {
            SaleElementList = SaleElementDAL.SelectAll();
            BuyAndSale.CGolobalValue.getGlobalValue();
            // The date box is editable only when the global value AccessFactDate is true.
            // getGlobalValue is called just before that value is read.
            txtDate.ReadOnly = !BuyAndSale.CGolobalValue.globalValue.AccessFactDate;

            // Config is looked up under the SaleFactor key and the current user's GuCode. When it
            // is null, none of the column settings below run and the grid keeps its design-time
            // layout.
            config = SaleConfigDAL.Select("SaleFactor", BuyAndSale.CGolobalValue.GuCode);
            if (config != null)
            {
                txtNo.ReadOnly = !config.CanChangeFactNo;

                // Decimal places come from config. A Vahed1Decimal of 2 gives the format N2, so a
                // quantity of 1234.5 shows as 1,234.50 in both the cells and the total row.
                grdCRMDoServiceDetail.RootTable.Columns["Quantity"].FormatString = "N" + config.Vahed1Decimal;
                grdCRMDoServiceDetail.RootTable.Columns["Quantity"].TotalFormatString = "N" + config.Vahed1Decimal;

                // The second-unit columns are shown only when config declares exactly two units.
                // Calculate_Quantity2 still writes SecUnitQuantity whether or not the column is
                // visible.
                grdCRMDoServiceDetail.RootTable.Columns["SecUnitName"].Visible = config.VahedCount == 2;
                grdCRMDoServiceDetail.RootTable.Columns["SecUnitQuantity"].Visible = config.VahedCount == 2;

                grdCRMDoServiceDetail.RootTable.Columns["SecUnitQuantity"].FormatString = "N" + config.Vahed2Decimal;
                grdCRMDoServiceDetail.RootTable.Columns["SecUnitQuantity"].TotalFormatString = "N" + config.Vahed2Decimal;

                ChangeSaleElement = config.ChangeSaleElement;

                // One flag controls both columns. SaveSaleFacture replaces null SefareshNo and
                // RadyabiNo with empty strings whether they are shown or not.
                grdCRMDoServiceDetail.RootTable.Columns["SefareshNo"].Visible = config.ShowRadyabi;
                grdCRMDoServiceDetail.RootTable.Columns["RadyabiNo"].Visible = config.ShowRadyabi;

                // With NewRoPosition set, the grid's new-record row moves to the bottom; otherwise
                // the design-time position stays.
                if (config.NewRoPosition)
                    grdCRMDoServiceDetail.NewRowPosition = Janus.Windows.GridEX.NewRowPosition.BottomRow;
            }

            switch (m_FormMode)
            {
                case FormMode.New:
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
                    ShowInitForm();
                    break;

                case FormMode.Print:
                    UpdateInitForm();
                    ShowInitForm();
                    // Print mode prints from inside the constructor, and frmCRMDoServiceQuick_Load
                    // then closes the form as soon as it loads.
                    PrintFactor();
                    break;
            }
        }

        /// <summary>
        /// Builds the report data from the form's bound lists and header controls, converts each
        /// through ConvertObjectToDataSet, and opens FormFastReport modally. The DataSet holds
        /// tables in a fixed order: master, detail lines, elements (only when a table was produced
        /// for them), then customer. The report file must expect that order.
        /// </summary>
        private void PrintFactor()
        {
            using (FormFastReport frmRep = new FormFastReport())
            {
                var obj = CRMDoServiceDetailBS.DataSource;
                DataSet ds = ConvertObjectToDataSet(obj);

                var obj4 = CRMDoServiceElementBS.DataSource;
                List<TblCustomerModel> lstCust = new List<TblCustomerModel>();
                lstCust.Add(TblCustomerDAL.Select(m_CurrentCRMDoService.GCustomerID));
                List<CRMDoServiceModel> lstMain = new List<CRMDoServiceModel>();
                // The master is reloaded from storage by id, then branch name, date and number are
                // overwritten from the screen so the print shows what the form displays.
                var mMaster = CRMDoServiceDAL.Select(m_CurrentCRMDoService.GCRMDoServiceID);
                mMaster.BranchName = lblBranchName.Text;
                mMaster.CRMDoServiceDate = txtDate.Text;
                mMaster.CRMDoServiceNo = txtNo.Text;
                lstMain.Add(mMaster);
                var objCust = lstCust;
                var objMaster = lstMain;

                DataSet dsMaster = ConvertObjectToDataSet(objMaster);
                DataSet dsElement = ConvertObjectToDataSet(obj4);
                DataSet dsCust = ConvertObjectToDataSet(objCust);

                // Tables are copied because a DataTable can belong to only one DataSet at a time.
                DataSet dsParam = new DataSet();
                dsParam.Tables.Add(dsMaster.Tables[0].Copy());
                dsParam.Tables.Add(ds.Tables[0].Copy());
                if (dsElement.Tables.Count > 0)
                    dsParam.Tables.Add(dsElement.Tables[0].Copy());
                dsParam.Tables.Add(dsCust.Tables[0].Copy());
                List<DORSANEXParameter> paramReport = GetReportParameter();
                DORSANEXParameter param = new DORSANEXParameter();
                param.ParameterName = "SumPrice";
                // The sum parameters use the text of the total boxes, with its N0 group
                // separators, not their Value.
                param.ParameterValue = txtSumDetail.Text;
                paramReport.Add(param);
                DORSANEXParameter param2 = new DORSANEXParameter();
                param2.ParameterName = "SumEzafe";
                param2.ParameterValue = txtSumEzafe.Text;
                paramReport.Add(param2);
                DORSANEXParameter param3 = new DORSANEXParameter();
                param3.ParameterName = "SumKosor";
                param3.ParameterValue = txtSumKosoor.Text;
                paramReport.Add(param3);
                DORSANEXParameter param4 = new DORSANEXParameter();
                param4.ParameterName = "SumAll";
                param4.ParameterValue = txtSumAll.Text;
                paramReport.Add(param4);

                DORSANEXParameter param5 = new DORSANEXParameter();
                param5.ParameterName = "SumAllString";
                // Commas are stripped before NumberToString, so a total shown as 1,250,000 is
                // passed as 1250000.
                param5.ParameterValue = CGolobalValue.NumberToString(txtSumAll.Text.Replace(",", "")) + " ریال";
                paramReport.Add(param5);

                // The report path is Application.StartupPath, then the ReportFiles folder, then
                // m_PrintFileName. The logo is read from Logo.jpg in the same startup folder.
                frmRep.SetParam(dsParam, Application.StartupPath + "\\ReportFiles\\" + m_PrintFileName, paramReport, Application.StartupPath + "\\Logo.jpg", "", 131, m_CurrentCRMDoService.GCRMDoServiceID);
                frmRep.ShowDialog();
            }
        }

        /// <summary>
        /// Round-trips an object through XML. XmlSerializer writes it to Temp.Xml in the startup
        /// folder, DataSet.ReadXml infers tables from that file, and the file is deleted. Every
        /// call reuses the same file name, so calls must run one after another. For a list of
        /// models, the inferred table's columns are the elements XmlSerializer wrote for each item.
        /// </summary>
        private DataSet ConvertObjectToDataSet(Object obj)
        {
            string fileName = Application.StartupPath + "\\Temp.Xml";
            var serializer = new System.Xml.Serialization.XmlSerializer(obj.GetType());

            TextWriter textWriter = new StreamWriter(fileName);
            serializer.Serialize(textWriter, obj);
            textWriter.Close();
            DataSet ds = new DataSet();
            ds.ReadXml(fileName);
            File.Delete(fileName);
            return ds;
        }

        /// <summary>
        /// Read-only view used by Show and Print. Saving, the header group, detail adding, editing
        /// and filtering, the element grid and the delete button are turned off after
        /// UpdateInitForm has filled them.
        /// </summary>
        private void ShowInitForm()
        {
            btnSave.Enabled = false;
            groupBox1.Enabled = false;

            grdCRMDoServiceDetail.AllowAddNew = Janus.Windows.GridEX.InheritableBoolean.False;
            grdCRMDoServiceDetail.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            grdCRMDoServiceDetail.FilterMode = Janus.Windows.GridEX.FilterMode.None;
            grdSaleFoctorElement.Enabled = false;
            btnDel.Enabled = false;
        }

        /// <summary>
        /// Prepares a blank record: today's date as a Shamsi string, the config branch if one is
        /// set, and one zero-valued master element for each sale element that
        /// SaleElementDAL.SelectAllByCalcKind returns for the arguments 1, 2, 0, 0. oldNo captures
        /// txtNo's starting text so txtNo_Leave can tell later whether the user typed a number.
        /// </summary>
        private void InsertInitForm()
        {
            m_CurrentCRMDoService = new CRMDoServiceModel();
            txtDate.Text = AHelper.ToShamsi(DateTime.Now);
            oldNo = txtNo.Text;
            // No reception is chosen yet: an empty key, as ChangeCustomers leaves it, so that a
            // line's price lookups before the choice do not parse the Designer's "0".
            txtReceptionNo.Tag = new Guid();

            if (config != null)
            {
                // An empty GBranchID in config means no default branch. The branch fields then
                // stay empty, and CanSaveMaster asks for a branch before saving.
                if (config.GBranchID != new Guid())
                {
                    txtBranchCode.Text = config.BranchCode;
                    txtBranchCode.Tag = config.GBranchID;
                    lblBranchName.Text = config.BranchName;
                }
            }

            // Elements start with zero price and percent. The user sets one of them in
            // grdSaleFoctorElement, and CalculatePrice_Master derives the other from the detail
            // totals.
            List<SaleElementModel> lstSaleEle = SaleElementDAL.SelectAllByCalcKind(1, 2, 0, 0);
            foreach (SaleElementModel item in lstSaleEle)
            {
                CRMDoServiceElementModel p = new CRMDoServiceElementModel();
                p.ElementName = item.ElementName;
                p.CalcKindCode = item.CalcKindCode;
                p.CalcPreority = item.CalcPreority;
                p.ElementKindCode = item.ElementKindCode;
                p.OperativeCode = item.OperativeCode;
                p.ElementPrice = 0;
                p.ElementPercent = 0;
                p.GSaleElementID = item.GSaleElementsID;
                CRMDoServiceElementBS.Add(p);
            }
            BuyAndSale.CGolobalValue.getGlobalValue();

            // Focus starts on the reception box, where F3 opens the reception picker through
            // txtCustNo_KeyDown.
            txtReceptionNo.Select();
        }

        /// <summary>
        /// Loads the stored record into the controls and both grids. If the stored branch no longer
        /// resolves, the branch falls back to the config branch and then to an empty BranchesModel,
        /// so the Tag and Text assignments below never get a null object.
        /// </summary>
        private void UpdateInitForm()
        {
            CRMDoServiceBLL CRMDoServiceBll = new CRMDoServiceBLL();
            m_CurrentCRMDoService = CRMDoServiceBll.Select(m_CurrentCRMDoService);
            txtNo.Text = m_CurrentCRMDoService.CRMDoServiceNo;
            txtDate.Text = m_CurrentCRMDoService.CRMDoServiceDate;
            txtDesc.Text = m_CurrentCRMDoService.CRMDoServiceDesc;
            txtReceptionNo.Text = m_CurrentCRMDoService.CRMReceptionNo;
            txtReceptionNo.Tag = m_CurrentCRMDoService.GCRMReceptionDetailID;
            lblKalaName.Text = m_CurrentCRMDoService.KalaName;
            lblSerialNo.Text = m_CurrentCRMDoService.SerialNo;
            txtOperator.Text = m_CurrentCRMDoService.OperatorName;
            txtOperator.Tag = m_CurrentCRMDoService.GOperatorID;

            var obj = BranchesDAL.Select(m_CurrentCRMDoService.GBranchID);
            if (obj == null)
            {
                var ObjConfig = SaleConfigDAL.Select("SaleFactor", BuyAndSale.CGolobalValue.GuCode);
                if (ObjConfig != null && ObjConfig.GBranchID != new Guid())
                    obj = BranchesDAL.Select(ObjConfig.GBranchID);
                else
                    obj = new BranchesModel();
            }
            txtBranchCode.Tag = obj.GBranchId;
            txtBranchCode.Text = obj.BranchCode;
            lblBranchName.Text = obj.BranchName;

            // A customer that is not found leaves the customer code, name and Tag empty.
            var objTblCustomer = TblCustomerDAL.Select(m_CurrentCRMDoService.GCustomerID);
            if (objTblCustomer != null)
            {
                txtCustNo.Text = objTblCustomer.CustNo;
                txtCustNo.Tag = objTblCustomer.GCustomerID;
                lblCustName.Text = objTblCustomer.CustName;
            }


            // Detail lines are bound first so their element lists can be attached below. Each line
            // gets its own kind 3 and kind 4 lists, filtered by its GCRMDoServiceDetailID, and
            // OtherCost and Discount are reset to those lists' sums. A line with kind 3 elements
            // of 40 and 60 therefore shows OtherCost 100, whatever value was stored on it.
            CRMDoServiceDetailBS.DataSource = CRMDoServiceDetailDAL.SelectByGCRMDoServiceID(m_CurrentCRMDoService.GCRMDoServiceID);

            var sfcElementList = CRMDoServiceDetailElementDAL.SelectByGCRMDoServiceID(m_CurrentCRMDoService.GCRMDoServiceID);
            foreach (CRMDoServiceDetailModel item in CRMDoServiceDetailBS)
            {
                item.ListCRMDoServiceElementModel3 = sfcElementList.Where(p => p.CalcKindCode == 3 && p.GCRMDoServiceDetailID == item.GCRMDoServiceDetailID).ToList();
                item.OtherCost = item.ListCRMDoServiceElementModel3.Sum(p => p.ElementPrice);
                item.ListCRMDoServiceElementModel4 = sfcElementList.Where(p => p.CalcKindCode == 4 && p.GCRMDoServiceDetailID == item.GCRMDoServiceDetailID).ToList();
                item.Discount = item.ListCRMDoServiceElementModel4.Sum(p => p.ElementPrice);
            }

            // Called directly because the detail PositionChanged handler is attached only in
            // frmCRMDoServiceQuick_Load. This call points CRMDoServiceDetail at the first loaded
            // line.
            CRMDoServiceDetailBS_PositionChanged(null, null);

            // TotPrice is rebuilt as the base each element's percent was applied to: ElementPrice
            // 100 at 10 percent gives 100 * 100 / 10 = 1000. frmCRMDoServiceQuick_Load later
            // recomputes ElementPrice from this base.
            CRMDoServiceElementBS.DataSource = CRMDoServiceElementDAL.SelectByGCRMDoServiceID(m_CurrentCRMDoService.GCRMDoServiceID);
            foreach (CRMDoServiceElementModel item in CRMDoServiceElementBS)
            {
                if (item.ElementPercent != 0)
                    item.TotPrice = (item.ElementPrice * 100 / item.ElementPercent);
                else
                    item.TotPrice = (item.ElementPrice * 100 / 100);
            }

            // Fills the four total boxes from the loaded lines and elements.
            ElementEfects();
        }

        /// <summary>
        /// Locks every editor and relabels the save button, so the only action left is confirming.
        /// SaveSaleFacture then routes that confirmation to CRMDoServiceBLL.Delete through MSave.
        /// </summary>
        private void DeleteInitForm()
        {
            btnSave.Text = "حذف";
            groupBox1.Enabled = false;
            grdCRMDoServiceDetail.Enabled = false;
            grdSaleFoctorElement.Enabled = false;
            btnDel.Enabled = false;
        }

        /// <summary>
        /// Branch picker. It puts the branch id in txtBranchCode.Tag, which SaveSaleFacture,
        /// CalculatePrice and CalculatePrice_Master parse as a Guid, and moves focus to the
        /// operator.
        /// </summary>
        private void btnBranch_Click(object sender, EventArgs e)
        {
            FormBranchesMain frmBranches = new FormBranchesMain(true, false);
            if (frmBranches.ShowDialog() == DialogResult.OK)
            {
                txtBranchCode.Text = frmBranches.m_CurrentBranches.BranchCode;
                txtBranchCode.Tag = frmBranches.m_CurrentBranches.GBranchId;
                lblBranchName.Text = frmBranches.m_CurrentBranches.BranchName;
                txtOperator.Focus();
            }
        }

        /// <summary>
        /// Takes the reception number, kala, serial and customer from the chosen reception in one
        /// step. The reception and customer ids go into the Tags that SaveSaleFacture parses as
        /// Guids.
        /// </summary>
        private void btnReception_Click(object sender, EventArgs e)
        {
            FormReceptionList frmRec = new FormReceptionList(2, false, new Guid());
            if (frmRec.ShowDialog() == DialogResult.OK)
            {
                txtReceptionNo.Text = frmRec.ReceptionSelect.CRMReceptionNo;
                txtReceptionNo.Tag = frmRec.ReceptionSelect.GCRMReceptionDetailID;
                lblKalaName.Text = frmRec.ReceptionSelect.KalaName;
                lblKalaName.Tag = frmRec.ReceptionSelect.GKalaID;
                lblSerialNo.Text = frmRec.ReceptionSelect.SerialNo;
                txtCustNo.Text = frmRec.ReceptionSelect.CustNo;
                txtCustNo.Tag = frmRec.ReceptionSelect.GCustomerID;
                lblCustName.Text = frmRec.ReceptionSelect.CustName;
                grdCRMDoServiceDetail.Focus();

                frmRec = null;
            }
        }

        /// <summary>
        /// Asks InvKalaDAL for a kala's stock in one inventory for the current year, passing this
        /// record's id and the form date. The result is also shown in label8.
        /// </summary>
        private decimal GetKalaAmount(Guid GKalaId, Guid GInvID)
        {
            decimal d = InvKalaDAL.SelectByKalaIDForSale(GKalaId, GInvID, CGolobalValue.year, m_CurrentCRMDoService.GCRMDoServiceID, txtDate.Text);
            label8.Text = d.ToString();
            return d;
        }

        /// <summary>
        /// Asks for confirmation, then closes with DialogResult.Cancel, so a caller can tell a
        /// closed form from a saved one, which ends with OK.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (FMessageBox.Show("آیا مایل به خروج هستید", "توجه", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// Recomputes the four totals from scratch. SumDetail adds every line's TotalPrice. Each
        /// master element counts as a deduction when its catalog ElementKindCode is 1 and as an
        /// addition when it is 2; other codes count in neither. Lines totalling 1000 with a
        /// deduction of 100 and an addition of 45 show 1000, 45, 100 and 945.
        /// </summary>
        private void ElementEfects()
        {
            decimal SumDetail = 0;
            decimal PlusPrice = 0;
            decimal MinusPrice = 0;

            foreach (CRMDoServiceDetailModel item in CRMDoServiceDetailBS)
            {
                SumDetail += item.TotalPrice;
            }

            foreach (CRMDoServiceElementModel item in CRMDoServiceElementBS)
            {
                // The kind comes from the first catalog entry with the same id, not from the
                // element itself.
                List<SaleElementModel> SaleElementItem = SaleElementList.Where(e => e.GSaleElementsID == item.GSaleElementID).ToList();
                if (SaleElementItem[0].ElementKindCode == 1)
                {
                    MinusPrice += item.ElementPrice;
                }
                else if (SaleElementItem[0].ElementKindCode == 2)
                {
                    PlusPrice += item.ElementPrice;
                }
            }

            txtSumDetail.Text = SumDetail.ToString();
            txtSumEzafe.Text = PlusPrice.ToString();
            txtSumKosoor.Text = MinusPrice.ToString();
            txtSumAll.Text = (SumDetail + PlusPrice - MinusPrice).ToString();
        }

        /// <summary>
        /// After confirmation, removes the current line, then recalculates the master elements and
        /// totals so they no longer include it. Does nothing in Delete mode, on an empty list, or
        /// when the user answers no.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            if (m_FormMode == FormMode.Delete)
                return;
            if (CRMDoServiceDetailBS.Count == 0)
                return;
            if (FMessageBox.Show("کالای انتخاب شده حذف گردد؟", "سؤال", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            CRMDoServiceDetailBS.RemoveCurrent();
            grdCRMDoServiceDetail.Refetch();
            CalculatePrice_Master(2);
            ElementEfects();
        }

        /// <summary>
        /// On Enter, refreshes the totals, but only when there is at least one detail line.
        /// </summary>
        private void gedCRMDoServiceElement_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (CRMDoServiceDetailBS.Count == 0)
                    return;
                ElementEfects();
            }
        }

        /// <summary>
        /// Focus moves to the reception box first, so the control the user was in raises its Leave
        /// event. When that control is txtNo, txtNo_Leave updates changeNo before SaveSaleFacture
        /// reads it. The form closes with OK only when saving returns true.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            txtReceptionNo.Focus();
            if (!SaveSaleFacture())
                return;

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Saves, updates or deletes the record and returns true when a non-empty id comes back.
        /// The steps run in a fixed order: check the date, settle the number, validate, copy the
        /// header into the model, stamp creator or updater, spread the master elements over the
        /// lines, recalculate each line's elements, then call MSave. A false return leaves the form
        /// open.
        /// </summary>
        private bool SaveSaleFacture()
        {
            bool ret = true;
            // Returns false when CheckYearDate rejects the date, before anything on the model
            // changes.
            if (!BuyAndSale.CGolobalValue.CheckYearDate(txtDate.Text))
                return false;

            // A typed number is kept in Update and Delete, and in New only when txtNo_Leave saw a
            // change. Otherwise CRMDoServiceDAL.SelectNextNo supplies the next number for the
            // year, which is shown in txtNo. This step must come before CanSaveMaster, whose
            // duplicate check reads txtNo.
            if (txtNo.Text != string.Empty && (changeNo || m_FormMode == FormMode.Update || m_FormMode == FormMode.Delete))
            {
                m_CurrentCRMDoService.CRMDoServiceNo = txtNo.Text;
            }
            else
            {
                m_CurrentCRMDoService.CRMDoServiceNo = CRMDoServiceDAL.SelectNextNo(CGolobalValue.year);
                txtNo.Text = m_CurrentCRMDoService.CRMDoServiceNo;
                m_CurrentCRMDoService.CreatedByName = CGolobalValue.User_Name;
            }


            if (!CanSaveMaster())
                return false;

            m_CurrentCRMDoService.CRMDoServiceDate = txtDate.Text;
            // The Tags hold Guids set by the pickers, loaders, InsertInitForm or ChangeCustomers,
            // and new Guid(string) parses their text form.
            m_CurrentCRMDoService.GBranchID = new Guid(txtBranchCode.Tag.ToString());
            m_CurrentCRMDoService.GCRMReceptionDetailID = new Guid(txtReceptionNo.Tag.ToString());
            m_CurrentCRMDoService.GCustomerID = new Guid(txtCustNo.Tag.ToString());
            m_CurrentCRMDoService.CustNo = txtCustNo.Text;
            m_CurrentCRMDoService.CustName = lblCustName.Text;
            m_CurrentCRMDoService.GOperatorID = new Guid(txtOperator.Tag.ToString());
            m_CurrentCRMDoService.OperatorName = txtOperator.Text;
            // Every save that passes validation sets status code 1 with its matching name,
            // including an update of an earlier record.
            m_CurrentCRMDoService.CRMDoServiceStatusCode = 1;
            m_CurrentCRMDoService.CRMDoServiceStatusName = "ثبت شده";
            m_CurrentCRMDoService.CRMDoServiceDesc = txtDesc.Text;
            m_CurrentCRMDoService.CRMReceptionNo = txtReceptionNo.Text;
            m_CurrentCRMDoService.AccYear = CGolobalValue.year;
            m_CurrentCRMDoService.BranchName = lblBranchName.Text;
            m_CurrentCRMDoService.SerialNo = lblSerialNo.Text;
            m_CurrentCRMDoService.KalaName = lblKalaName.Text;
            // The five extra descriptions, filled only through btnDesc_Click, are stored as empty
            // strings when never set.
            if (m_CurrentCRMDoService.CRMDoServiceDescript1 == null)
                m_CurrentCRMDoService.CRMDoServiceDescript1 = "";
            if (m_CurrentCRMDoService.CRMDoServiceDescript2 == null)
                m_CurrentCRMDoService.CRMDoServiceDescript2 = "";
            if (m_CurrentCRMDoService.CRMDoServiceDescript3 == null)
                m_CurrentCRMDoService.CRMDoServiceDescript3 = "";
            if (m_CurrentCRMDoService.CRMDoServiceDescript4 == null)
                m_CurrentCRMDoService.CRMDoServiceDescript4 = "";
            if (m_CurrentCRMDoService.CRMDoServiceDescript5 == null)
                m_CurrentCRMDoService.CRMDoServiceDescript5 = "";

            // New stamps the creator fields and blanks LastUpdatedDate. Update and Delete stamp
            // the updater fields instead. OkDate is blanked in both cases.
            if (m_FormMode == FormMode.New)
            {
                m_CurrentCRMDoService.GCreatedBy = BuyAndSale.CGolobalValue.GuCode;
                m_CurrentCRMDoService.CreatedByName = CGolobalValue.User_Name;
                m_CurrentCRMDoService.CreatedDate = AHelper.ToShamsi(DateTime.Now);
                m_CurrentCRMDoService.LastUpdatedDate = "";
                m_CurrentCRMDoService.OkDate = "";
            }
            else
            {
                m_CurrentCRMDoService.GLastUpdatedBy = BuyAndSale.CGolobalValue.GuCode;
                m_CurrentCRMDoService.LastUpdatedByName = CGolobalValue.User_Name;
                m_CurrentCRMDoService.LastUpdatedDate = AHelper.ToShamsi(DateTime.Now);
                m_CurrentCRMDoService.OkDate = "";
            }
            // SumDetail is the base for spreading the master additions and deductions over the
            // lines in proportion to each line's TotalPrice. A zero sum is replaced by 1 so the
            // division cannot fail.
            decimal SumDetail = 0;
            foreach (CRMDoServiceDetailModel item in CRMDoServiceDetailBS)
            {
                SumDetail += item.TotalPrice;
            }
            decimal Sum34 = 0, Sum34Kol = 0, CostSum = 0, DiscountSum = 0, CostSumKoli = 0, CostSumKol = 0;
            CostSum = (decimal)txtSumEzafe.Value;
            DiscountSum = (decimal)txtSumKosoor.Value;
            // Walks the lines by moving Current. Every line but the last gets its share truncated
            // to a whole number, and the last line takes the remainder so the shares add up
            // exactly. For lines of 100, 200 and 300 and additions of 50, the shares are 8, 16 and
            // 50 - 24 = 26; deductions are split the same way.
            CRMDoServiceDetailBS.MoveFirst();
            for (int i = 0; i < CRMDoServiceDetailBS.Count - 1; i++)
            {
                CostSumKoli = ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).TotalPrice * CostSum / (SumDetail == 0 ? 1 : SumDetail);
                Sum34 += (long)CostSumKoli;
                ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).OtherCost_Koli = (long)CostSumKoli;

                CostSumKol = ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).TotalPrice * DiscountSum / (SumDetail == 0 ? 1 : SumDetail);
                Sum34Kol += (long)CostSumKol;
                ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Discount_Koli = (long)CostSumKol;


                CRMDoServiceDetailBS.MoveNext();
            }
            // MoveLast leaves Current on the last line. With one line the loop body never runs,
            // and that line takes the whole amounts.
            CRMDoServiceDetailBS.MoveLast();
            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).OtherCost_Koli = CostSum - Sum34;
            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Discount_Koli = DiscountSum - Sum34Kol;

            m_CurrentCRMDoService.LstCRMDoServiceDetail = new List<CRMDoServiceDetailModel>();
            m_CurrentCRMDoService.LstCRMDoServiceElement = new List<CRMDoServiceElementModel>();

            // Each line's elements are recalculated through SaleElementBLL.ReCalculate34Sale with
            // the customer, branch, quantity, unit price, date and the sums of its kind 3 and kind
            // 4 lists. The line model is passed in for that call to update. Null text fields are
            // then blanked before the line joins the save list.
            SaleElementBLL saleEBLL = new SaleElementBLL();
            foreach (CRMDoServiceDetailModel item in CRMDoServiceDetailBS)
            {
                decimal OtC = item.ListCRMDoServiceElementModel3.Sum(p => p.ElementPrice);
                decimal DiC = item.ListCRMDoServiceElementModel4.Sum(p => p.ElementPrice);

                saleEBLL.ReCalculate34Sale(item.GServiceID, m_CurrentCRMDoService.GCustomerID, m_CurrentCRMDoService.GBranchID, item.Quantity, item.UnitPrice, txtDate.Text, OtC, DiC, item);

                if (item.SefareshNo == null)
                    item.SefareshNo = "";
                if (item.RadyabiNo == null)
                    item.RadyabiNo = "";
                if (item.Descript == null)
                    item.Descript = "";
                m_CurrentCRMDoService.LstCRMDoServiceDetail.Add(item);
            }

            // Master elements are saved as they stand in the element grid.
            foreach (CRMDoServiceElementModel item in CRMDoServiceElementBS)
            {
                m_CurrentCRMDoService.LstCRMDoServiceElement.Add(item);
            }
            // MSave rethrows any failure. This catch turns it into an error message and a false
            // return, leaving the form open.
            try
            {
                m_CurrentCRMDoService.GCRMDoServiceID = MSave(m_CurrentCRMDoService);
            }
            catch (Exception ex)
            {
                FMessageBox.Show("خطا در ثبت سرویس\r\n" + ex.Message, "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            // The saved model is published through the CRMDoService property before the empty-id
            // check.
            m_CRMDoService = m_CurrentCRMDoService;
            if (m_CurrentCRMDoService.GCRMDoServiceID == new Guid())
                return false;
            else
                return ret;
        }

        /// <summary>
        /// Validates before saving and shows a message for the first failure; Delete mode skips
        /// every check. It requires a number not used elsewhere in the year (this record's own id
        /// is excluded), a branch, an operator Tag, a reception number, at least one line, and no
        /// two lines sharing both GServiceID and Descript.
        /// </summary>
        private bool CanSaveMaster()
        {
            if (m_FormMode == FormMode.Delete)
                return true;
            if (CRMDoServiceDAL.IsDuplicate(txtNo.Text, m_CurrentCRMDoService.GCRMDoServiceID, CGolobalValue.year))
            {
                FMessageBox.Show("شماره سرویس وارد شده تکراری میباشد", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (txtBranchCode.Text == string.Empty)
            {
                FMessageBox.Show("مرکز خدمات را انتخاب نمایید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (txtOperator.Tag == null)
            {
                FMessageBox.Show("اپراتور را انتخاب نمایید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (txtReceptionNo.Text == string.Empty)
            {
                FMessageBox.Show("مشتری را انتخاب نمایید", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (CRMDoServiceDetailBS.Count == 0)
            {
                FMessageBox.Show("ثبت سرویس بدون اقلام کالا امکان پذیر نمیباشد.", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Each line is compared with every line, itself included, so a unique line counts 1
            // and a repeat counts 2 or more. str collects 1-based row numbers, so a service
            // repeated in rows 2 and 5 reports 2, 5. Only the first repeated service is reported.
            int ifound = 0;
            foreach (CRMDoServiceDetailModel item in CRMDoServiceDetailBS)
            {
                ifound = 0;
                int i = 0;
                string str = "";
                foreach (CRMDoServiceDetailModel item0 in CRMDoServiceDetailBS)
                {
                    i++;
                    if (item.GServiceID == item0.GServiceID && item.Descript == item0.Descript)
                    {
                        ifound++;
                        str = str + i.ToString() + ", ";
                    }
                }
                if (ifound > 1)
                {
                    FMessageBox.Show("کالای " + item.ServiceName + " در لیست سرویس تکراری می باشد" + "\r\n" + "ردیف های: " + str, "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                }
            }
            if (ifound > 1)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Dispatches on the mode. New inserts with code 1 and takes the id from the model the BLL
        /// returns. Update passes code 2 and Delete calls Delete, and both keep the id already on
        /// the model. A success message is shown before the id is returned, and any exception
        /// passes to the caller.
        /// </summary>
        private Guid MSave(CRMDoServiceModel CRMDoService)
        {
            CRMDoServiceBLL CRMDoServiceBll = new CRMDoServiceBLL();
            try
            {
                switch (m_FormMode)
                {
                    case FormMode.New:
                        CRMDoService = CRMDoServiceBll.Insert_Update(CRMDoService, 1);
                        FMessageBox.Show("ثبت سرویس با موفقیت انجام شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;

                    case FormMode.Update:
                        CRMDoServiceBll.Insert_Update(CRMDoService, 2);
                        FMessageBox.Show("ویرایش سرویس با موفقیت انجام شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;

                    case FormMode.Delete:
                        CRMDoServiceBll.Delete(CRMDoService);
                        FMessageBox.Show("حذف سرویس با موفقیت انجام شد", "توجه", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return CRMDoService.GCRMDoServiceID;
        }

        /// <summary>
        /// Moving in the element grid refreshes the totals.
        /// </summary>
        private void CRMDoServiceElementBS_PositionChanged(object sender, EventArgs e)
        {
            ElementEfects();
        }

        /// <summary>
        /// Finishes setup once the form loads: AHelper.FarsiBuilt is applied to the element grid,
        /// and the form fills the primary screen's working area from the origin. In Print mode the
        /// report was already shown during construction, so the form closes here.
        /// </summary>
        private void frmCRMDoServiceQuick_Load(object sender, EventArgs e)
        {
            AHelper.FarsiBuilt(grdSaleFoctorElement);
            if (m_FormMode == FormMode.Print) this.Close();
            Location = new Point(0, 0);
            this.Size = Screen.PrimaryScreen.WorkingArea.Size;
            ListCRMDoServiceElementModel3 = new List<CRMDoServiceDetailElementModel>();
            ListCRMDoServiceElementModel4 = new List<CRMDoServiceDetailElementModel>();
            foreach (CRMDoServiceElementModel item in CRMDoServiceElementBS)
            {
                // Element amounts are recalculated from the base rebuilt in UpdateInitForm. An
                // element with a zero percent keeps its amount, which UpdateInitForm used as its
                // base.
                if (item.ElementPercent == 0)
                    item.ElementPrice = item.TotPrice;
                else
                    item.ElementPrice = item.ElementPercent * item.TotPrice / 100;
            }
            // The detail PositionChanged handler is attached only now, after loading, so the
            // DataSource changes in UpdateInitForm cannot reach it. The explicit call then picks
            // up the current line.
            CRMDoServiceDetailBS.PositionChanged += new EventHandler(CRMDoServiceDetailBS_PositionChanged);
            CRMDoServiceDetailBS_PositionChanged(null, null);
        }

        /// <summary>
        /// Before switching, copies the element lists of the previously current line into the
        /// form-level lists, which grdCRMDoServiceDetail_RecordAdded hands to a new line. Both
        /// current-line references then point to the bound current line, or to fresh empty models
        /// when there are no lines, and the totals are refreshed.
        /// </summary>
        private void CRMDoServiceDetailBS_PositionChanged(object sender, EventArgs e)
        {
            if (CRMDoServiceDetail != null)
            {
                ListCRMDoServiceElementModel3 = CRMDoServiceDetail.ListCRMDoServiceElementModel3;
                ListCRMDoServiceElementModel4 = CRMDoServiceDetail.ListCRMDoServiceElementModel4;
            }
            m_CurrentCRMDoServiceDetail = new CRMDoServiceDetailModel();
            CRMDoServiceDetail = new CRMDoServiceDetailModel();
            if (CRMDoServiceDetailBS.Count == 0)
                return;
            m_CurrentCRMDoServiceDetail = (CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current;
            CRMDoServiceDetail = (CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current;
            ElementEfects();
        }

        /// <summary>
        /// Enter moves to the next control like Tab and is marked handled so it goes no further.
        /// </summary>
        private void FormCRMDoServiceQuick_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(13))
            {
                this.ProcessTabKey(true);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Recalculates the current grid row's amounts from its cells. QFPrice is UnitPrice times
        /// Quantity. price and Discount come either from the row's own element lists or from
        /// SaleElementBLL.Calculate34Sale, and TotalPrice is QFPrice + price - Discount. For 4 at
        /// 250 with 90 added and 100 deducted, QFPrice is 1000 and TotalPrice 990. Returns at once
        /// when the service, quantity or unit price cell is null.
        /// </summary>
        private void CalculatePrice()
        {
            if (grdCRMDoServiceDetail.GetValue("GserviceID") == null || grdCRMDoServiceDetail.GetValue("Quantity") == null || grdCRMDoServiceDetail.GetValue("UnitPrice") == null)
                return;

            decimal price, Discount;
            decimal QFPrice = decimal.Parse(grdCRMDoServiceDetail.GetValue("UnitPrice").ToString()) * decimal.Parse(grdCRMDoServiceDetail.GetValue("Quantity").ToString()); ;
            price = Discount = 0;
            Guid GkalaId = new Guid(grdCRMDoServiceDetail.GetValue("GserviceID").ToString());
            Guid ReceptionId = new Guid(txtReceptionNo.Tag.ToString());
            Guid BranchId = new Guid(txtBranchCode.Tag.ToString());

            // The leading 0 lets an empty cell parse as 0 and leaves numbers such as 12.5
            // unchanged.
            decimal Quantity = decimal.Parse("0" + grdCRMDoServiceDetail.GetValue("Quantity").ToString());
            decimal Quantity2 = 0;
            if (grdCRMDoServiceDetail.GetValue("SecUnitQuantity") != null)
                Quantity2 = decimal.Parse("0" + grdCRMDoServiceDetail.GetValue("SecUnitQuantity").ToString());
            decimal UnitPrice = decimal.Parse(grdCRMDoServiceDetail.GetValue("UnitPrice").ToString());
            if (CRMDoServiceDetail == null)
                CRMDoServiceDetail = (CRMDoServiceDetailModel)grdCRMDoServiceDetail.GetRows()[grdCRMDoServiceDetail.CurrentRow.Position].DataRow;

            // Elements the user picked for the line are re-rated by their percentages on the new
            // amount, unless ChangeSaleElement asks for the sale rules to be applied again.
            if (!ChangeSaleElement && (CRMDoServiceDetail.ListCRMDoServiceElementModel3.Count != 0 || CRMDoServiceDetail.ListCRMDoServiceElementModel4.Count != 0))
            {
                CRMDoServiceDetail.Quantity = Quantity;
                CRMDoServiceDetail.SecUnitQuantity = Quantity2;
                CRMDoServiceDetail.UnitPrice = UnitPrice;
                CRMDoServiceDetail.QFPrice = QFPrice;
                Calculate34FromUserSet(CRMDoServiceDetail);
            }
            else
            {
                var SaleE = new SaleElementBLL();
                SaleE.Calculate34Sale(GkalaId, ReceptionId, BranchId, Quantity, UnitPrice, txtDate.Text, ref price, ref Discount, CRMDoServiceDetail);

                grdCRMDoServiceDetail.SetValue("OtherCost", price);
                grdCRMDoServiceDetail.SetValue("Discount", Discount);
                grdCRMDoServiceDetail.SetValue("TotalPrice", (QFPrice) + price - Discount);
                grdCRMDoServiceDetail.SetValue("QFPrice", QFPrice);

                // Only an existing record is written through to the bound model; on the new-record
                // row the grid cells carry the values until the row is added. SecUnitPrice is the
                // line amount per second unit, so 4 at 250 over 2 second units gives 500, and no
                // second quantity gives 0.
                if (grdCRMDoServiceDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                {
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Quantity = Quantity;
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).UnitPrice = UnitPrice;
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).SecUnitPrice = Quantity2 > 0 ? UnitPrice * Quantity / Quantity2 : 0;
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).OtherCost = price;
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Discount = Discount;
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).TotalPrice = (QFPrice) + price - Discount;
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).ListCRMDoServiceElementModel3 = CRMDoServiceDetail.ListCRMDoServiceElementModel3;
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).ListCRMDoServiceElementModel4 = CRMDoServiceDetail.ListCRMDoServiceElementModel4;
                }
            }
        }

        /// <summary>
        /// Re-rates the line's stored element lists on its QFPrice. Discounts come first, as
        /// percentages of QFPrice; other costs are then percentages of what remains. For 1000 with
        /// a 10 percent discount and a 9 percent other cost, Discount is 100, OtherCost is 9
        /// percent of 900, which is 81, and TotalPrice is 981.
        /// </summary>
        private void Calculate34FromUserSet(CRMDoServiceDetailModel CRMDoServiceDetail)
        {
            decimal Discount = 0;
            decimal price = 0;
            foreach (CRMDoServiceDetailElementModel element in CRMDoServiceDetail.ListCRMDoServiceElementModel4)
            {
                element.ElementPrice = CRMDoServiceDetail.QFPrice * element.ElementPercent / 100;
                Discount += element.ElementPrice;
            }
            foreach (CRMDoServiceDetailElementModel element in CRMDoServiceDetail.ListCRMDoServiceElementModel3)
            {
                element.ElementPrice = (CRMDoServiceDetail.QFPrice - Discount) * element.ElementPercent / 100;
                price += element.ElementPrice;
            }
            CRMDoServiceDetail.Discount = Discount;
            CRMDoServiceDetail.OtherCost = price;

            grdCRMDoServiceDetail.SetValue("OtherCost", price);
            grdCRMDoServiceDetail.SetValue("Discount", Discount);
            grdCRMDoServiceDetail.SetValue("TotalPrice", CRMDoServiceDetail.QFPrice + price - Discount);
            grdCRMDoServiceDetail.SetValue("QFPrice", CRMDoServiceDetail.QFPrice);

            if (grdCRMDoServiceDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
            {
                ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).UnitPrice = CRMDoServiceDetail.UnitPrice;
                ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).SecUnitPrice = CRMDoServiceDetail.SecUnitPrice;
                ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).OtherCost = price;
                ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Discount = Discount;
                ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).TotalPrice = CRMDoServiceDetail.QFPrice + price - Discount;

                // For an existing record, the bound line gets new element objects copied field by
                // field (kind, name, percent, price and element id) instead of sharing the
                // instances held by the working copy.
                List<CRMDoServiceDetailElementModel> LstNew3 = new List<CRMDoServiceDetailElementModel>();
                foreach (CRMDoServiceDetailElementModel item in CRMDoServiceDetail.ListCRMDoServiceElementModel3)
                {
                    CRMDoServiceDetailElementModel p = new CRMDoServiceDetailElementModel();
                    p.CalcKindCode = item.CalcKindCode;
                    p.ElementName = item.ElementName;
                    p.ElementPercent = item.ElementPercent;
                    p.ElementPrice = item.ElementPrice;
                    p.GElementID = item.GElementID;
                    LstNew3.Add(p);
                }
                ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).ListCRMDoServiceElementModel3 = LstNew3;

                List<CRMDoServiceDetailElementModel> LstNew4 = new List<CRMDoServiceDetailElementModel>();
                foreach (CRMDoServiceDetailElementModel item in CRMDoServiceDetail.ListCRMDoServiceElementModel4)
                {
                    CRMDoServiceDetailElementModel p = new CRMDoServiceDetailElementModel();
                    p.CalcKindCode = item.CalcKindCode;
                    p.ElementName = item.ElementName;
                    p.ElementPercent = item.ElementPercent;
                    p.ElementPrice = item.ElementPrice;
                    p.GElementID = item.GElementID;
                    LstNew4.Add(p);
                }
                ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).ListCRMDoServiceElementModel4 = LstNew4;
            }
        }

        /// <summary>
        /// Compares against oldNo, the text InsertInitForm recorded. In other modes oldNo stays
        /// empty, and SaveSaleFacture keeps the typed number whatever changeNo says.
        /// </summary>
        private void txtNo_Leave(object sender, EventArgs e)
        {
            if (oldNo != txtNo.Text)
                changeNo = true;
            else
                changeNo = false;
        }

        /// <summary>
        /// Form-level shortcuts: F12 opens the reception picker and F5 saves, each only while its
        /// button is enabled; Escape asks to close.
        /// </summary>
        private void FormCRMDoServiceQuick_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                if (btnReception.Enabled)
                    btnReception_Click(null, null);
            }
            if (e.KeyCode == Keys.F5)
                if (btnSave.Enabled)
                    btnSave_Click(null, null);
            if (e.KeyCode == Keys.Escape)
                btnClose_Click(null, null);
        }

        /// <summary>
        /// A line is valid when it has a non-empty inventory id, a non-empty service id, and a
        /// quantity whose text is not 0. A null Descript becomes an empty string, which
        /// grdCRMDoServiceDetail_AddingRecord relies on when it calls ToString on it and
        /// CanSaveMaster when it compares it.
        /// </summary>
        private bool IsValidDetail()
        {
            if (grdCRMDoServiceDetail.GetValue("GInvID") == null || grdCRMDoServiceDetail.GetValue("GInvID").ToString() == new Guid().ToString())
                return false;

            if (grdCRMDoServiceDetail.GetValue("GServiceID").ToString() == new Guid().ToString())
                return false;

            if (grdCRMDoServiceDetail.GetValue("Quantity").ToString() == "0")
                return false;

            if (grdCRMDoServiceDetail.GetValue("Descript") == null)
                grdCRMDoServiceDetail.SetValue("Descript", "");

            return true;
        }

        /// <summary>
        /// Handles the ellipsis button of whichever column is current, so it also serves F3 from
        /// grdCRMDoServiceDetail_KeyDown, which passes null arguments that nothing here reads. A
        /// branch must be chosen first. Each case writes the picked values into the grid cells,
        /// into the bound model when the row is an existing record, and into the working copy
        /// CRMDoServiceDetail.
        /// </summary>
        private void grdCRMDoServiceDetail_ColumnButtonClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            if (lblBranchName.Text == string.Empty)
            {
                FMessageBox.Show("مرکز خدمات انتخاب نشده است", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A new inventory clears the service fields, because a service picked from the old
            // inventory no longer applies.
            if (grdCRMDoServiceDetail.CurrentColumn.DataMember == "InvName")
            {
                FormLookUpInv frmInv = new FormLookUpInv(false);
                if (frmInv.ShowDialog() == DialogResult.OK)
                {
                    grdCRMDoServiceDetail.SetValue("GInvID", frmInv.CurrentInv.GInvID);
                    grdCRMDoServiceDetail.SetValue("InvName", frmInv.CurrentInv.InvName);
                    grdCRMDoServiceDetail.SetValue("GserviceID", new Guid());
                    grdCRMDoServiceDetail.SetValue("ServiceCode", "");
                    grdCRMDoServiceDetail.SetValue("GroupId", 0);
                    grdCRMDoServiceDetail.SetValue("ServiceName", "");
                    grdCRMDoServiceDetail.SetValue("Vahed", "");

                    CRMDoServiceDetail = new CRMDoServiceDetailModel();

                    if (grdCRMDoServiceDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).GInvID = frmInv.CurrentInv.GInvID;
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).InvName = frmInv.CurrentInv.InvName;
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).GServiceID = new Guid();
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).GroupId = 0;
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).ServiceName = "";
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Vahed = "";
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).ServiceCode = "";
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).SecUnitName = "";
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).GKalaSecUnitID = new Guid();
                        grdCRMDoServiceDetail.Refetch();
                    }

                    if (CRMDoServiceDetail == null)
                        CRMDoServiceDetail = new CRMDoServiceDetailModel();
                    CRMDoServiceDetail.GInvID = frmInv.CurrentInv.GInvID;
                    CRMDoServiceDetail.InvName = frmInv.CurrentInv.InvName;
                    CRMDoServiceDetail.GServiceID = new Guid();
                    CRMDoServiceDetail.GroupId = 0;
                    CRMDoServiceDetail.ServiceName = "";
                    CRMDoServiceDetail.Vahed = "";
                    CRMDoServiceDetail.ServiceCode = "";
                    CRMDoServiceDetail.GKalaSecUnitID = new Guid();
                    CRMDoServiceDetail.SecUnitName = "";
                }
            }
            else if (grdCRMDoServiceDetail.CurrentColumn.DataMember == "ServiceCode")
            {
                if (grdCRMDoServiceDetail.GetValue("GInvID") == null)
                    return;
                Guid GInvId = new Guid(grdCRMDoServiceDetail.GetValue("GInvID").ToString());
                // FormKalaList is built only when none exists yet or its gInvId differs from the
                // row's inventory.
                if ((frmKala == null) || (frmKala.gInvId != GInvId))
                {
                    frmKala = new FormKalaList(new Guid(), GInvId, false, "", 0, new Guid(), new Guid(), "",false);
                }

                if (frmKala.ShowDialog() == DialogResult.OK)
                {
                    // The chosen kala's first secondary unit, if it has one, becomes the line's
                    // second unit; otherwise an empty SecondaryUnitsModel supplies those fields.
                    // Quantity and both element amounts start again at 0.
                    var SecondaryUnitCol = SecondaryUnitsDAL.SelectByGKalaID(frmKala.KalaSelect.GKalaID);
                    SecondaryUnitsModel SecondaryUnit = new SecondaryUnitsModel();
                    if (SecondaryUnitCol.Count > 0)
                        SecondaryUnit = SecondaryUnitCol[0];
                    txtKalaNo.Text = frmKala.KalaSelect.KalaNo;
                    grdCRMDoServiceDetail.SetValue("GserviceID", frmKala.KalaSelect.GKalaID);
                    grdCRMDoServiceDetail.SetValue("ServiceCode", frmKala.KalaSelect.KalaNo);
                    grdCRMDoServiceDetail.SetValue("GroupId", frmKala.KalaSelect.GroupID);
                    grdCRMDoServiceDetail.SetValue("ServiceName", frmKala.KalaSelect.KalaName);
                    grdCRMDoServiceDetail.SetValue("Vahed", frmKala.KalaSelect.vahed1);
                    grdCRMDoServiceDetail.SetValue("Quantity", 0);
                    grdCRMDoServiceDetail.SetValue("Discount", 0);
                    grdCRMDoServiceDetail.SetValue("OtherCost", 0);
                    grdCRMDoServiceDetail.SetValue("SecUnitQuantity", 0);
                    grdCRMDoServiceDetail.SetValue("GKalaSecUnitID", SecondaryUnit.GSecUnitID);
                    grdCRMDoServiceDetail.SetValue("SecUnitName", SecondaryUnit.SecUnitName);

                    CRMDoServiceDetail = new CRMDoServiceDetailModel();
                    CRMDoServiceDetail.Quantity = 0;
                    CRMDoServiceDetail.OtherCost = 0;
                    CRMDoServiceDetail.Discount = 0;

                    if (grdCRMDoServiceDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).GServiceID = frmKala.KalaSelect.GKalaID;
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).GroupId = frmKala.KalaSelect.GroupID;
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).ServiceName = frmKala.KalaSelect.KalaName;
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Vahed = frmKala.KalaSelect.vahed1;
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).ServiceCode = frmKala.KalaSelect.KalaNo;
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).SecUnitName = SecondaryUnit.SecUnitName;
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).GKalaSecUnitID = SecondaryUnit.GSecUnitID;
                        grdCRMDoServiceDetail.Refetch();
                    }
                    if (CRMDoServiceDetail == null)
                        CRMDoServiceDetail = new CRMDoServiceDetailModel();
                    CRMDoServiceDetail.GServiceID = frmKala.KalaSelect.GKalaID;
                    CRMDoServiceDetail.GroupId = frmKala.KalaSelect.GroupID;
                    CRMDoServiceDetail.ServiceName = frmKala.KalaSelect.KalaName;
                    CRMDoServiceDetail.Vahed = frmKala.KalaSelect.vahed1;
                    CRMDoServiceDetail.ServiceCode = frmKala.KalaSelect.KalaNo;
                    CRMDoServiceDetail.GKalaSecUnitID = SecondaryUnit.GSecUnitID;
                    CRMDoServiceDetail.SecUnitName = SecondaryUnit.SecUnitName;
                }
            }
            else if (grdCRMDoServiceDetail.CurrentColumn.DataMember == "SecUnitName")
            {
                if (grdCRMDoServiceDetail.GetValue("GserviceID") == null || grdCRMDoServiceDetail.GetValue("GserviceID").ToString() == new Guid().ToString())
                    return;
                FormkalaUnit frmUnit = new FormkalaUnit(new Guid(grdCRMDoServiceDetail.GetValue("GserviceID").ToString()));
                if (frmUnit.ShowDialog() == DialogResult.OK)
                {
                    grdCRMDoServiceDetail.SetValue("SecUnitName", frmUnit.SecondaryUnit.SecUnitName);
                    grdCRMDoServiceDetail.SetValue("GKalaSecUnitID", frmUnit.SecondaryUnit.GSecUnitID);

                    if (grdCRMDoServiceDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).SecUnitName = frmUnit.SecondaryUnit.SecUnitName;
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).GKalaSecUnitID = frmUnit.SecondaryUnit.GSecUnitID;
                        grdCRMDoServiceDetail.Refetch();
                    }
                    if (CRMDoServiceDetail == null)
                        CRMDoServiceDetail = new CRMDoServiceDetailModel();

                    CRMDoServiceDetail.SecUnitName = frmUnit.SecondaryUnit.SecUnitName;
                    CRMDoServiceDetail.GKalaSecUnitID = frmUnit.SecondaryUnit.GSecUnitID;
                }
                // The second quantity is recomputed from Quantity even when the unit picker is
                // cancelled.
                Calculate_Quantity2(1);
            }
            else if (grdCRMDoServiceDetail.CurrentColumn.DataMember == "OtherCost")
            {
                // Other costs are chosen in FormSaleElementSelect with kind 3, given QFPrice - dis
                // and QFPrice. The returned rows replace the whole kind 3 list, and OtherCost
                // becomes their sum. With QFPrice 1000, a discount of 100 and picked amounts of 30
                // and 51, OtherCost is 81 and TotalPrice 981.
                if (grdCRMDoServiceDetail.GetValue("UnitPrice") == null || grdCRMDoServiceDetail.GetValue("Quantity") == null)
                    return;
                decimal jm = decimal.Parse(grdCRMDoServiceDetail.GetValue("UnitPrice").ToString()) * decimal.Parse("0" + grdCRMDoServiceDetail.GetValue("Quantity").ToString());
                decimal dis = decimal.Parse("0" + grdCRMDoServiceDetail.GetValue("Discount").ToString());

                decimal price;
                price = 0;
                Guid GkalaId = new Guid(grdCRMDoServiceDetail.GetValue("GserviceID").ToString());
                Guid ReceptionId = new Guid(txtReceptionNo.Tag.ToString());
                Guid BranchId = new Guid(txtBranchCode.Tag.ToString());

                decimal Quantity = decimal.Parse("0" + grdCRMDoServiceDetail.GetValue("Quantity").ToString());
                decimal UnitPrice = decimal.Parse(grdCRMDoServiceDetail.GetValue("UnitPrice").ToString());
                decimal QFPrice = Quantity * UnitPrice;

                if (grdCRMDoServiceDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                {
                    if (CRMDoServiceDetail == null)
                        CRMDoServiceDetail = new CRMDoServiceDetailModel();
                }
                else
                    CRMDoServiceDetail = (CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current;

                FormSaleElementSelect frmSE = new FormSaleElementSelect(BranchId, QFPrice - dis, QFPrice, txtDate.Text, 3, CRMDoServiceDetail.ListCRMDoServiceElementModel3, 1);
                if (frmSE.ShowDialog() == DialogResult.OK)
                {
                    CRMDoServiceDetail.ListCRMDoServiceElementModel3 = new List<CRMDoServiceDetailElementModel>();
                    // Each returned row gives the element its name, its percent from Prcnt, its
                    // amount from Amount as the dialog computed it, and its id.
                    foreach (DataRow item in frmSE.dt.Rows)
                    {
                        CRMDoServiceDetailElementModel p = new CRMDoServiceDetailElementModel();
                        p.ElementName = item["ElementName"].ToString();
                        p.ElementPercent = decimal.Parse(item["Prcnt"].ToString());
                        p.ElementPrice = decimal.Parse(item["Amount"].ToString());
                        p.GElementID = new Guid(item["GSaleElementsID"].ToString());
                        p.CalcKindCode = 3;
                        CRMDoServiceDetail.ListCRMDoServiceElementModel3.Add(p);
                        price += p.ElementPrice;
                    }

                    grdCRMDoServiceDetail.SetValue("OtherCost", price);
                    grdCRMDoServiceDetail.SetValue("TotalPrice", QFPrice + price - dis);
                    if (grdCRMDoServiceDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).OtherCost = price;
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).TotalPrice = QFPrice + price - dis;
                        grdCRMDoServiceDetail.Refetch();
                    }
                    CRMDoServiceDetail.OtherCost = price;

                    CalculatePrice_Master(2);
                    ElementEfects();
                }
            }
            else if (grdCRMDoServiceDetail.CurrentColumn.DataMember == "Discount")
            {
                // Discounts are chosen with kind 4 on QFPrice. Afterwards every kind 3 element is
                // re-rated on QFPrice minus the new discount, so other costs follow the discount.
                // In this case the local named Discount holds the other-cost total and
                // DiscountDetail holds the discount total.
                if (grdCRMDoServiceDetail.GetValue("UnitPrice") == null || grdCRMDoServiceDetail.GetValue("Quantity") == null)
                    return;
                decimal jm = decimal.Parse(grdCRMDoServiceDetail.GetValue("UnitPrice").ToString()) * decimal.Parse("0" + grdCRMDoServiceDetail.GetValue("Quantity").ToString());
                decimal dis = decimal.Parse("0" + grdCRMDoServiceDetail.GetValue("Discount").ToString());

                decimal Discount = 0;
                Guid GkalaId = new Guid(grdCRMDoServiceDetail.GetValue("GserviceID").ToString());
                Guid ReceptionId = new Guid(txtReceptionNo.Tag.ToString());
                Guid BranchId = new Guid(txtBranchCode.Tag.ToString());

                decimal Quantity = decimal.Parse("0" + grdCRMDoServiceDetail.GetValue("Quantity").ToString());
                decimal UnitPrice = decimal.Parse(grdCRMDoServiceDetail.GetValue("UnitPrice").ToString());
                decimal QFPrice = Quantity * UnitPrice;

                decimal DiscountDetail = 0;
                if (grdCRMDoServiceDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                {
                    if (CRMDoServiceDetail == null)
                        CRMDoServiceDetail = new CRMDoServiceDetailModel();
                }
                else
                    CRMDoServiceDetail = (CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current;

                FormSaleElementSelect frmSE = new FormSaleElementSelect(BranchId, QFPrice, QFPrice, txtDate.Text, 4, CRMDoServiceDetail.ListCRMDoServiceElementModel4, 1);

                if (frmSE.ShowDialog() == DialogResult.OK)
                {
                    CRMDoServiceDetail.ListCRMDoServiceElementModel4 = new List<CRMDoServiceDetailElementModel>();
                    foreach (DataRow item in frmSE.dt.Rows)
                    {
                        CRMDoServiceDetailElementModel p = new CRMDoServiceDetailElementModel();
                        p.ElementName = item["ElementName"].ToString();
                        p.ElementPercent = decimal.Parse(item["Prcnt"].ToString());
                        p.ElementPrice = decimal.Parse(item["Amount"].ToString());
                        p.GElementID = new Guid(item["GSaleElementsID"].ToString());
                        p.CalcKindCode = 4;
                        CRMDoServiceDetail.ListCRMDoServiceElementModel4.Add(p);
                        DiscountDetail += p.ElementPrice;
                    }
                    foreach (CRMDoServiceDetailElementModel p in CRMDoServiceDetail.ListCRMDoServiceElementModel3)
                    {
                        p.ElementPrice = (QFPrice - DiscountDetail) * p.ElementPercent / 100;
                        Discount += p.ElementPrice;
                    }

                    grdCRMDoServiceDetail.SetValue("OtherCost", Discount);
                    grdCRMDoServiceDetail.SetValue("Discount", DiscountDetail);
                    grdCRMDoServiceDetail.SetValue("TotalPrice", QFPrice + Discount - DiscountDetail);

                    if (grdCRMDoServiceDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).OtherCost = Discount;
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Discount = DiscountDetail;
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).TotalPrice = QFPrice + Discount - DiscountDetail;
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).ListCRMDoServiceElementModel3 = CRMDoServiceDetail.ListCRMDoServiceElementModel3;
                        ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).ListCRMDoServiceElementModel4 = CRMDoServiceDetail.ListCRMDoServiceElementModel4;
                    }

                    CRMDoServiceDetail.OtherCost = Discount;
                    CRMDoServiceDetail.Discount = DiscountDetail;
                    CRMDoServiceDetail.TotalPrice = QFPrice + Discount - DiscountDetail;

                    CalculatePrice_Master(2);
                    ElementEfects();
                }
            }
        }

        /// <summary>
        /// Runs when a custom-edited cell closes. It compares the shared edit box's text with the
        /// cell's old value and, when they differ, marks the data as changed and stores the text.
        /// ServiceCode changes are resolved here; Quantity, SecUnitQuantity and UnitPrice only
        /// raise flags that grdCRMDoServiceDetail_CellEdited reads afterwards.
        /// </summary>
        private void grdCRMDoServiceDetail_EndCustomEdit(object sender, Janus.Windows.GridEX.EndCustomEditEventArgs e)
        {
            if (lblBranchName.Text == string.Empty)
            {
                FMessageBox.Show("مرکز خدمات انتخاب نشده است", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (e.Column.DataMember == "ServiceCode")
            {
                // A null old value counts as empty when the box has text, so a first entry still
                // registers as a change. When both are empty nothing happens.
                if (e.Value == null)
                    if (txtKalaNo.Text != string.Empty)
                        e.Value = string.Empty;
                    else
                        return;
                if (txtKalaNo.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    e.DataChanged = true;
                    e.Value = txtKalaNo.Text;
                    // The trimmed code is looked up with KalaDAL.SelectByKalaNo. An unknown code
                    // leaves an empty service id, which IsValidDetail rejects, and a marker text
                    // in ServiceName.
                    KalaModel kal = KalaDAL.SelectByKalaNo(txtKalaNo.Text.Trim(), AHelper.GuCode);
                    if (kal == null)
                    {
                        e.Row.Cells["GserviceID"].Value = new Guid();
                        e.Row.Cells["ServiceName"].Value = "کالا پیدا نشد";
                        e.Row.Cells["Vahed"].Value = "";
                        e.Row.Cells["SecUnitName"].Value = "";
                        e.Row.Cells["GkalaSecUnitID"].Value = "";
                    }
                    else
                    {
                        var SecondaryUnitCol = SecondaryUnitsDAL.SelectByGKalaID(kal.GKalaID);
                        SecondaryUnitsModel SecondaryUnit = new SecondaryUnitsModel();
                        if (SecondaryUnitCol.Count > 0)
                            SecondaryUnit = SecondaryUnitCol[0];
                        e.Row.Cells["GserviceID"].Value = kal.GKalaID;
                        e.Row.Cells["GGroupId"].Value = kal.GGroupID;
                        e.Row.Cells["ServiceCode"].Value = kal.KalaNo;
                        e.Row.Cells["SecUnitName"].Value = SecondaryUnit.SecUnitName;
                        e.Row.Cells["GKalaSecUnitID"].Value = SecondaryUnit.GSecUnitID;
                        e.Row.Cells["GroupId"].Value = kal.GroupID;
                        e.Row.Cells["ServiceName"].Value = kal.KalaName;
                        e.Row.Cells["Vahed"].Value = kal.vahed1;
                        e.Row.Cells["Quantity"].Value = 0;
                        e.Row.Cells["Discount"].Value = 0;
                        e.Row.Cells["OtherCost"].Value = 0;
                        e.Row.Cells["SecUnitQuantity"].Value = 0;
                        // On the new-record row the bound current item is filled as well, and its
                        // element lists are reset to empty.
                        if (grdCRMDoServiceDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.NewRecord)
                        {
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).GServiceID = kal.GKalaID;
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).ServiceCode = kal.KalaNo;
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).SecUnitName = SecondaryUnit.SecUnitName;
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).GKalaSecUnitID = SecondaryUnit.GSecUnitID;
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).GroupId = kal.GroupID;
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).ServiceName = kal.KalaName;
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Vahed = kal.vahed1;
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Quantity = 0;
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Discount = 0;
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).OtherCost = 0;
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).SecUnitQuantity = 0;
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).ListCRMDoServiceElementModel3 = new List<CRMDoServiceDetailElementModel>();
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).ListCRMDoServiceElementModel4 = new List<CRMDoServiceDetailElementModel>();
                        }
                        CRMDoServiceDetail = new CRMDoServiceDetailModel();
                        CRMDoServiceDetail.GServiceID = kal.GKalaID;
                        CRMDoServiceDetail.ServiceCode = kal.KalaNo;
                        CRMDoServiceDetail.GKalaSecUnitID = SecondaryUnit.GSecUnitID;
                        CRMDoServiceDetail.SecUnitName = SecondaryUnit.SecUnitName;
                        CRMDoServiceDetail.GroupId = kal.GroupID;
                        CRMDoServiceDetail.ServiceName = kal.KalaName;
                        CRMDoServiceDetail.Vahed = kal.vahed1;
                        CRMDoServiceDetail.Quantity = 0;
                        CRMDoServiceDetail.Discount = 0;
                        CRMDoServiceDetail.OtherCost = 0;
                    }
                }
            }
            else
            {
                if (e.Value == null)
                    if (txtQuantity.Text != string.Empty)
                        e.Value = string.Empty;
                    else
                        return;
                // QuantityChanged and Quantity2Changed are reset before the comparison, so an
                // unchanged edit clears a stale flag. UnitPriceChanged is only ever set here;
                // grdCRMDoServiceDetail_CellEdited clears it.
                if (e.Column.DataMember == "Quantity")
                {
                    QuantityChanged = false;
                    if (txtQuantity.Text.CompareTo(e.Value.ToString()) != 0)
                    {
                        e.DataChanged = true;
                        QuantityChanged = true;
                        e.Value = txtQuantity.Text;
                    }
                }
                else if (e.Column.DataMember == "SecUnitQuantity")
                {
                    Quantity2Changed = false;
                    if (txtQuantity.Text.CompareTo(e.Value.ToString()) != 0)
                    {
                        e.DataChanged = true;
                        Quantity2Changed = true;
                        e.Value = txtQuantity.Text;
                    }
                }
                else if (e.Column.DataMember == "UnitPrice")
                {
                    if (txtQuantity.Text.CompareTo(e.Value.ToString()) != 0)
                    {
                        e.DataChanged = true;
                        UnitPriceChanged = true;
                        e.Value = txtQuantity.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Puts a shared TextBox in place of the grid's editor: txtKalaNo for ServiceCode, and
        /// txtQuantity for Quantity, SecUnitQuantity and UnitPrice. When editing starts with a
        /// typed key, the box holds that character with the caret after it; otherwise it holds the
        /// old value, fully selected.
        /// </summary>
        private void grdCRMDoServiceDetail_InitCustomEdit(object sender, Janus.Windows.GridEX.InitCustomEditEventArgs e)
        {
            if (e.Column.DataMember == "ServiceCode")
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
            if (e.Column.DataMember == "Quantity")
            {
                if (e.EditChar != 0 && !txtQuantity.ReadOnly)
                {
                    txtQuantity.Text = e.EditChar.ToString();
                    txtQuantity.SelectionStart = txtQuantity.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtQuantity.Text = string.Empty;
                    else
                        txtQuantity.Text = e.Value.ToString();
                    txtQuantity.SelectionLength = txtQuantity.Text.Length;
                }
                e.EditControl = txtQuantity;
            }
            if (e.Column.DataMember == "SecUnitQuantity")
            {
                if (e.EditChar != 0 && !txtQuantity.ReadOnly)
                {
                    txtQuantity.Text = e.EditChar.ToString();
                    txtQuantity.SelectionStart = txtQuantity.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtQuantity.Text = string.Empty;
                    else
                        txtQuantity.Text = e.Value.ToString();
                    txtQuantity.SelectionLength = txtQuantity.Text.Length;
                }
                e.EditControl = txtQuantity;
            }
            if (e.Column.DataMember == "UnitPrice")
            {
                if (e.EditChar != 0 && !txtQuantity.ReadOnly)
                {
                    txtQuantity.Text = e.EditChar.ToString();
                    txtQuantity.SelectionStart = txtQuantity.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtQuantity.Text = string.Empty;
                    else
                        txtQuantity.Text = e.Value.ToString();
                    txtQuantity.SelectionLength = txtQuantity.Text.Length;
                }
                e.EditControl = txtQuantity;
            }
        }

        /// <summary>
        /// Looks up a listed price for the row's service, reception, branch, date and quantity
        /// through StatementPriceDAL.SelectSpecial and takes Price from the first row. No data set,
        /// no rows, or a price of 0 or less leaves UnitPrice alone. A positive unit price that
        /// differs is replaced only if the user agrees; an empty or zero one is filled directly.
        /// </summary>
        private void CalculateUnitPrice()
        {
            if (grdCRMDoServiceDetail.GetValue("GserviceID") == null || grdCRMDoServiceDetail.GetValue("Quantity") == null)
                return;
            Guid GkalaId = new Guid(grdCRMDoServiceDetail.GetValue("GserviceID").ToString());
            Guid ReceptionId = new Guid(txtReceptionNo.Tag.ToString());
            Guid BranchId = new Guid(txtBranchCode.Tag.ToString());
            decimal Quantity = decimal.Parse(grdCRMDoServiceDetail.GetValue("Quantity").ToString());
            decimal Price = 0;

            DataSet Ds = StatementPriceDAL.SelectSpecial(GkalaId, ReceptionId, BranchId, txtDate.Text, Quantity, false,new Guid());
            if (Ds == null)
                Price = 0;
            else
            {
                if (Ds.Tables[0].Rows.Count == 0)
                    Price = 0;
                else
                {
                    DataRow dr = Ds.Tables[0].Rows[0];
                    Price = decimal.Parse("0" + dr["Price"].ToString());
                }
            }
            if (Price <= 0)
                return;
            if (grdCRMDoServiceDetail.GetValue("UnitPrice") != null && grdCRMDoServiceDetail.GetValue("UnitPrice").ToString() != "" && decimal.Parse(grdCRMDoServiceDetail.GetValue("UnitPrice").ToString()) > 0)
            {
                decimal up = decimal.Parse(grdCRMDoServiceDetail.GetValue("UnitPrice").ToString());
                if (Price != up)
                    if (FMessageBox.Show("مبلغ اعلامیه قیمت با مبلغ وارد شده مغایرات دارد." + "\r\n" + "مبلغ اعلامیه قیمت جایگزین شود؟", "سوال", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        grdCRMDoServiceDetail.SetValue("UnitPrice", Price);
                        // The line total uses the OtherCost and Discount already on the line. For
                        // price 300 and quantity 2 with 20 added and 50 deducted it is 600 + 20 -
                        // 50 = 570, until CalculatePrice re-rates the elements.
                        if (grdCRMDoServiceDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                        {
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Quantity = Quantity;
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).UnitPrice = Price;
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).QFPrice = Price * Quantity;
                            ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).TotalPrice = Price * Quantity + ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).OtherCost - ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Discount;
                        }
                    }
            }
            else
            {
                grdCRMDoServiceDetail.SetValue("UnitPrice", Price);
                if (grdCRMDoServiceDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                {
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Quantity = Quantity;
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).UnitPrice = Price;
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).QFPrice = Price * Quantity;
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).TotalPrice = Price * Quantity + ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).OtherCost - ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Discount;
                }
            }
        }

        private void grdCRMDoServiceDetail_AddingRecord(object sender, CancelEventArgs e)
        {
            // An invalid detail cancels the add and the code below does not run.
            if (!IsValidDetail())
            {
                e.Cancel = true;
                return;
            }

            // With TajmiKalaTekrari set and no elements picked for the new line, an existing line
            // with the same service, unit price and Descript absorbs the new quantity instead of a
            // second line being added. If the third line holds 2 and 3 more are entered, it
            // becomes 5, the add is cancelled, and the position and grid row move to index 2
            // before its price is recomputed.
            if (config != null && config.TajmiKalaTekrari && CRMDoServiceDetail.ListCRMDoServiceElementModel3.Count == 0 && CRMDoServiceDetail.ListCRMDoServiceElementModel4.Count == 0)
            {
                Guid GServiceID = new Guid(grdCRMDoServiceDetail.GetValue("GserviceID").ToString());
                decimal Quantity = decimal.Parse(grdCRMDoServiceDetail.GetValue("Quantity").ToString());
                decimal UnitPrice = decimal.Parse(grdCRMDoServiceDetail.GetValue("UnitPrice").ToString());
                string str = grdCRMDoServiceDetail.GetValue("Descript").ToString();
                bool bfound = false;
                int i = 0;

                foreach (CRMDoServiceDetailModel item in CRMDoServiceDetailBS)
                {
                    i++;
                    if (item.GServiceID == GServiceID && item.UnitPrice == UnitPrice && item.Descript == str)
                    {
                        item.Quantity = item.Quantity + Quantity;
                        bfound = true;
                        break;
                    }
                }
                if (bfound)
                {
                    e.Cancel = true;
                    grdCRMDoServiceDetail.Refetch();
                    CRMDoServiceDetailBS.Position = i - 1;
                    grdCRMDoServiceDetail.Row = i - 1;
                    grdCRMDoServiceDetail.Col = 1;
                    CalculateUnitPrice();
                    CalculatePrice();
                    grdCRMDoServiceDetail.Refresh();
                }
            }
            // Also runs when the add was merged, so the master elements and totals include the
            // merged quantity.
            CalculatePrice_Master(2);
            ElementEfects();
        }

        /// <summary>
        /// An invalid edit is cancelled, and the master elements and totals are recalculated either
        /// way.
        /// </summary>
        private void grdCRMDoServiceDetail_UpdatingRecord(object sender, CancelEventArgs e)
        {
            if (!IsValidDetail())
                e.Cancel = true;
            CalculatePrice_Master(2);
            ElementEfects();
        }

        /// <summary>
        /// Clears the reception and the kala taken from it, leaving empty Guids in their Tags.
        /// </summary>
        private void ChangeCustomers()
        {
            txtReceptionNo.Text = lblKalaName.Text = string.Empty;
            txtReceptionNo.Tag = lblKalaName.Tag = new Guid();

        }

        private void rdPersonel_CheckedChanged(object sender, EventArgs e)
        {

            ChangeCustomers();
        }

        /// <summary>
        /// The newly added line receives the element lists that
        /// CRMDoServiceDetailBS_PositionChanged saved from the previously current line.
        /// </summary>
        private void grdCRMDoServiceDetail_RecordAdded(object sender, EventArgs e)
        {
            m_CurrentCRMDoServiceDetail = (CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current;
            m_CurrentCRMDoServiceDetail.ListCRMDoServiceElementModel3 = ListCRMDoServiceElementModel3;
            m_CurrentCRMDoServiceDetail.ListCRMDoServiceElementModel4 = ListCRMDoServiceElementModel4;
            CalculatePrice_Master(2);
            ElementEfects();
        }

        private void grdCRMDoServiceDetail_RecordsDeleted(object sender, EventArgs e)
        {
            CalculatePrice_Master(2);
            ElementEfects();
        }

        private void grdCRMDoServiceDetail_RecordUpdated(object sender, EventArgs e)
        {
            CalculatePrice_Master(2);
            ElementEfects();
        }

        /// <summary>
        /// F8 deletes the current line, and F3 opens the current column's picker.
        /// </summary>
        private void grdCRMDoServiceDetail_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F8)
                btnDel_Click(null, null);
            if (e.KeyCode == Keys.F3)
                grdCRMDoServiceDetail_ColumnButtonClick(null, null);
        }

        /// <summary>
        /// Attached to txtReceptionNo's KeyDown in the form layout. F3 opens the reception picker
        /// while its button is enabled.
        /// </summary>
        private void txtCustNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
                if (btnReception.Enabled)
                    btnReception_Click(null, null);
        }

        /// <summary>
        /// txtQuantity edits the Quantity, SecUnitQuantity and UnitPrice columns, so this one key
        /// filter applies to all three.
        /// </summary>
        private void txtQuantity_KeyPress(object sender, KeyPressEventArgs e)
        {
            Commponet.MRM.CFormTools.ChekFloat(ref sender, ref e);
        }

        /// <summary>
        /// The five extra descriptions are edited in FormDescriptions and kept on the model until
        /// saving. Cancelling leaves them as they were.
        /// </summary>
        private void btnDesc_Click(object sender, EventArgs e)
        {
            FormDescriptions frmDesc = new FormDescriptions(m_CurrentCRMDoService.CRMDoServiceDescript1, m_CurrentCRMDoService.CRMDoServiceDescript2, m_CurrentCRMDoService.CRMDoServiceDescript3, m_CurrentCRMDoService.CRMDoServiceDescript4, m_CurrentCRMDoService.CRMDoServiceDescript5);
            if (frmDesc.ShowDialog() == DialogResult.OK)
            {
                m_CurrentCRMDoService.CRMDoServiceDescript1 = frmDesc.Description1;
                m_CurrentCRMDoService.CRMDoServiceDescript2 = frmDesc.Description2;
                m_CurrentCRMDoService.CRMDoServiceDescript3 = frmDesc.Description3;
                m_CurrentCRMDoService.CRMDoServiceDescript4 = frmDesc.Description4;
                m_CurrentCRMDoService.CRMDoServiceDescript5 = frmDesc.Description5;
            }
        }

        /// <summary>
        /// Reacts after a cell edit only when grdCRMDoServiceDetail_EndCustomEdit set the matching
        /// flag, and clears the flag afterwards. A quantity change converts between units, looks up
        /// the unit price, re-rates the line, then the master elements and totals. The order
        /// matters because each step reads what the one before wrote. A unit price change skips the
        /// conversion and the lookup.
        /// </summary>
        private void grdCRMDoServiceDetail_CellEdited(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            if (e.Column.DataMember == "Quantity")
            {
                if (QuantityChanged)
                {
                    Calculate_Quantity2(1);

                    CalculateUnitPrice();
                    CalculatePrice();
                    CalculatePrice_Master(2);
                    ElementEfects();
                }
                QuantityChanged = false;
            }
            if (e.Column.DataMember == "SecUnitQuantity")
            {
                if (Quantity2Changed)
                {
                    Calculate_Quantity2(2);

                    CalculateUnitPrice();
                    CalculatePrice();
                    CalculatePrice_Master(2);
                    ElementEfects();
                }
                Quantity2Changed = false;
            }
            if (e.Column.DataMember == "UnitPrice")
            {
                if (UnitPriceChanged)
                {
                    CalculatePrice();
                    CalculatePrice_Master(2);
                    ElementEfects();
                }
                UnitPriceChanged = false;
            }
        }

        /// <summary>
        /// Converts between the current row's main and second units using its secondary unit
        /// record. Kind 1 derives SecUnitQuantity from Quantity as SecUnitAmt * Quantity /
        /// MainUnitAmt, so 3 with amounts 1 and 12 gives 36; kind 2 does the reverse, so 24 gives
        /// 2. No service ends the call, no second unit sets SecUnitQuantity to 0, and an empty or
        /// zero source quantity leaves the other one unchanged.
        /// </summary>
        private void Calculate_Quantity2(int kind)
        {
            if (grdCRMDoServiceDetail.GetValue("GserviceID") == null || grdCRMDoServiceDetail.GetValue("GserviceID").ToString() == "" || new Guid(grdCRMDoServiceDetail.GetValue("GserviceID").ToString()) == new Guid())
                return;
            if (grdCRMDoServiceDetail.GetValue("GkalaSecUnitID") == null || grdCRMDoServiceDetail.GetValue("GkalaSecUnitID").ToString() == "" || new Guid(grdCRMDoServiceDetail.GetValue("GkalaSecUnitID").ToString()) == new Guid())
            {
                grdCRMDoServiceDetail.SetValue("SecUnitQuantity", 0);
                return;
            }
            Guid SecondaryUnitsId = new Guid(grdCRMDoServiceDetail.GetValue("GkalaSecUnitID").ToString());
            TblSecondaryUnitsModel SecU = TblSecondaryUnitsDAL.Select(SecondaryUnitsId);

            if (kind == 1)
            {
                if (grdCRMDoServiceDetail.GetValue("Quantity") == null || grdCRMDoServiceDetail.GetValue("Quantity").ToString() == "" || grdCRMDoServiceDetail.GetValue("Quantity").ToString() == "0")
                    return;

                decimal Quantity = decimal.Parse(grdCRMDoServiceDetail.GetValue("Quantity").ToString());
                decimal Quantity2 = SecU.SecUnitAmt * Quantity / SecU.MainUnitAmt;
                grdCRMDoServiceDetail.SetValue("SecUnitQuantity", Quantity2);

                if (grdCRMDoServiceDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                {
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).SecUnitQuantity = Quantity2;
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Quantity = Quantity;
                }
            }
            if (kind == 2)
            {
                if (grdCRMDoServiceDetail.GetValue("SecUnitQuantity") == null || grdCRMDoServiceDetail.GetValue("SecUnitQuantity").ToString() == "" || grdCRMDoServiceDetail.GetValue("SecUnitQuantity").ToString() == "0")
                    return;
                decimal Quantity2 = decimal.Parse(grdCRMDoServiceDetail.GetValue("SecUnitQuantity").ToString());
                decimal Quantity = SecU.MainUnitAmt * Quantity2 / SecU.SecUnitAmt;
                grdCRMDoServiceDetail.SetValue("Quantity", Quantity);
                if (grdCRMDoServiceDetail.CurrentRow.RowType == Janus.Windows.GridEX.RowType.Record)
                {
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).Quantity = Quantity;
                    ((CRMDoServiceDetailModel)CRMDoServiceDetailBS.Current).SecUnitQuantity = Quantity2;
                }

            }
        }

        /// <summary>
        /// Same shared-box pattern as the detail grid, using txtElement for both ElementPercent and
        /// ElementPrice.
        /// </summary>
        private void grdSaleFoctorElement_InitCustomEdit(object sender, Janus.Windows.GridEX.InitCustomEditEventArgs e)
        {
            if (e.Column.DataMember == "ElementPercent")
            {
                if (e.EditChar != 0 && !txtElement.ReadOnly)
                {
                    txtElement.Text = e.EditChar.ToString();
                    txtElement.SelectionStart = txtElement.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtElement.Text = string.Empty;
                    else
                        txtElement.Text = e.Value.ToString();
                    txtElement.SelectionLength = txtElement.Text.Length;
                }
                e.EditControl = txtElement;
            }
            if (e.Column.DataMember == "ElementPrice")
            {
                if (e.EditChar != 0 && !txtElement.ReadOnly)
                {
                    txtElement.Text = e.EditChar.ToString();
                    txtElement.SelectionStart = txtElement.Text.Length;
                }
                else
                {
                    if (e.Value == null)
                        txtElement.Text = string.Empty;
                    else
                        txtElement.Text = e.Value.ToString();
                    txtElement.SelectionLength = txtElement.Text.Length;
                }
                e.EditControl = txtElement;
            }
        }

        /// <summary>
        /// Writes a changed percent or price into the current master element and recalculates.
        /// CalculatePrice_Master derives the other of the two according to OperativeCode. When
        /// ChangeSaleElement is set, that call rebuilds the element list, so a typed value does not
        /// survive.
        /// </summary>
        private void grdSaleFoctorElement_EndCustomEdit(object sender, Janus.Windows.GridEX.EndCustomEditEventArgs e)
        {
            if (e.Value == null)
                if (txtElement.Text != string.Empty)
                    e.Value = string.Empty;
                else
                    return;
            if (e.Column.DataMember == "ElementPercent")
            {
                if (txtElement.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    e.DataChanged = true;
                    e.Value = txtElement.Text;
                    ((CRMDoServiceElementModel)CRMDoServiceElementBS.Current).ElementPercent = decimal.Parse("0" + txtElement.Text);
                    CalculatePrice_Master(2);
                }
            }
            else if (e.Column.DataMember == "ElementPrice")
            {
                if (txtElement.Text.CompareTo(e.Value.ToString()) != 0)
                {
                    e.DataChanged = true;
                    e.Value = txtElement.Text;
                    ((CRMDoServiceElementModel)CRMDoServiceElementBS.Current).ElementPrice = decimal.Parse("0" + txtElement.Text);
                    CalculatePrice_Master(2);
                }
            }
        }

        /// <summary>
        /// Brings the master elements into line with the current detail totals. Sum starts as the
        /// sum of the lines' TotalPrice, and elements are taken in list order, so each percentage
        /// applies to the running amount. OperativeCode 1 keeps the amount and derives the percent,
        /// 2 keeps the percent and derives the amount, and 3 and 4 change nothing. Afterwards the
        /// grid is refetched and ElementEfects refreshes the boxes.
        /// </summary>
        private void CalculatePrice_Master(int kind)
        {
            decimal QFPrice = 0;
            decimal Sum = 0;
            decimal PlusPrice = 0;
            decimal MinusPrice = 0;
            foreach (CRMDoServiceDetailModel item in CRMDoServiceDetailBS)
            {
                Sum += item.TotalPrice;
                QFPrice += item.QFPrice;
            }
            if (!ChangeSaleElement)
            {
                foreach (CRMDoServiceElementModel item in CRMDoServiceElementBS)
                {
                    // CalcKindCode 1 elements move Sum. A 10 percent deduction on 1000 is 100 and
                    // leaves 900, so a following 5 percent addition is 45, rated on 900. An amount
                    // of 50 on 1000 with OperativeCode 1 gets a percent of 5.
                    if (item.CalcKindCode == 1)
                    {
                        switch (item.OperativeCode)
                        {
                            case 1:
                                item.ElementPercent = item.ElementPrice / (Sum == 0 ? 1 : Sum) * 100;
                                if (item.ElementKindCode == 1)
                                {
                                    MinusPrice += item.ElementPrice;
                                    Sum -= item.ElementPrice;
                                }
                                if (item.ElementKindCode == 2)
                                {
                                    PlusPrice += item.ElementPrice;
                                    Sum += item.ElementPrice;
                                }
                                break;
                            case 2:
                                item.ElementPrice = Sum * item.ElementPercent / 100;
                                if (item.ElementKindCode == 1)
                                {
                                    MinusPrice += item.ElementPrice;
                                    Sum -= item.ElementPrice;
                                }
                                if (item.ElementKindCode == 2)
                                {
                                    PlusPrice += item.ElementPrice;
                                    Sum += item.ElementPrice;
                                }
                                break;
                            case 3:
                                break;
                            case 4:
                                break;
                        }
                    }
                    // CalcKindCode 2 elements are rated on Sum as it stands but add to or subtract
                    // from QFPrice instead, so they never change the base for later elements.
                    if (item.CalcKindCode == 2)
                    {
                        switch (item.OperativeCode)
                        {
                            case 1:
                                item.ElementPercent = item.ElementPrice / (Sum == 0 ? 1 : Sum) * 100;
                                if (item.ElementKindCode == 1)
                                {
                                    MinusPrice += item.ElementPrice;
                                    QFPrice -= item.ElementPrice;
                                }
                                if (item.ElementKindCode == 2)
                                {
                                    PlusPrice += item.ElementPrice;
                                    QFPrice += item.ElementPrice;
                                }
                                break;
                            case 2:
                                item.ElementPrice = Sum * item.ElementPercent / 100;
                                if (item.ElementKindCode == 1)
                                {
                                    MinusPrice += item.ElementPrice;
                                    QFPrice -= item.ElementPrice;
                                }
                                if (item.ElementKindCode == 2)
                                {
                                    PlusPrice += item.ElementPrice;
                                    QFPrice += item.ElementPrice;
                                }
                                break;
                            case 3:
                                break;
                            case 4:
                                break;
                        }
                    }
                }
            }
            else
            {
                // With ChangeSaleElement set, the list is cleared and rebuilt from
                // SaleElementDAL.SelectAllOtherCostDiscount for the branch, the date and the
                // current Sum. Rows apply in the order returned, each moving Sum as a kind 1
                // element does above. OperativeCode 1 rows carry an amount and 2 rows a percent,
                // so a value of 3 on 2000 gives 60.
                CRMDoServiceElementBS.Clear();
                Guid BranchId = new Guid(txtBranchCode.Tag.ToString());
                string Date = txtDate.Text;
                DataSet ds = SaleElementDAL.SelectAllOtherCostDiscount(BranchId, Date, 1, 2, Sum);
                foreach (DataRow item in ds.Tables[0].Rows)
                {
                    decimal Elementvalue = 0;
                    decimal ElementPercent = 0;
                    switch (item["OperativeCode"].ToString())
                    {
                        case "1":
                            Elementvalue = decimal.Parse(item["ElementValue"].ToString());
                            // A zero Sum divides by 1 instead, so the division never throws.
                            ElementPercent = Elementvalue / (Sum == 0 ? 1 : Sum) * 100;
                            break;
                        case "2":
                            Elementvalue = Sum * decimal.Parse(item["ElementValue"].ToString()) / 100;
                            ElementPercent = decimal.Parse(item["ElementValue"].ToString());
                            break;
                    }
                    CRMDoServiceElementModel p = new CRMDoServiceElementModel();
                    p.ElementName = item["ElementName"].ToString();
                    p.ElementPercent = ElementPercent;
                    p.ElementPrice = Elementvalue;
                    p.GSaleElementID = new Guid(item["GSaleElementsID"].ToString());
                    CRMDoServiceElementBS.Add(p);
                    if (item["ElementKindCode"].ToString() == "1")
                    {
                        Sum -= Elementvalue;
                        MinusPrice += Elementvalue;
                    }
                    else if (item["ElementKindCode"].ToString() == "2")
                    {
                        Sum += Elementvalue;
                        PlusPrice += Elementvalue;
                    }
                }
            }
            grdSaleFoctorElement.Refetch();
            ElementEfects();
        }

        /// <summary>
        /// Operator picker. The operator id goes into txtOperator.Tag, which CanSaveMaster checks
        /// and SaveSaleFacture parses.
        /// </summary>
        private void btnOperator_Click(object sender, EventArgs e)
        {
            FormPersonToOperator frmOperator = new FormPersonToOperator(true);
            if (frmOperator.ShowDialog() == DialogResult.OK)
            {
                txtOperator.Text = frmOperator.m_CurrentPersonToOperator.OperatorName;
                txtOperator.Tag = frmOperator.m_CurrentPersonToOperator.GOperatorID;
            }
        }
    }
}
