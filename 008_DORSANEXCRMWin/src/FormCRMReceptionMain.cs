/*
 * Lists reception receipts for the current financial year in an upper grid and the detail rows of
 * the selected receipt in a lower grid. Toolbar items and keys open modal dialogs that create,
 * edit, delete, view, print and export these receipts. The upper list is always reloaded through
 * btnUpdate_Click. Each move of the upper position, and each action that may change the details,
 * reruns CRMReceptionBS_PositionChanged to refill the lower grid. A separate menu pulls pending
 * receptions from a web site named in a settings record, inserts them locally, then posts the
 * inserted IDs back with a status. Add, edit and delete first check the button access that Load
 * reads using the form's Tag.
 */
using DORSANEX.CommonLibrary;
using DORSANEX.CRMDAL;
using DORSANEX.CRMModel;
using DORSANEX.Bussiness;
using DORSANEX.FastReports;
using Inventory.Data;
using Inventory.Entity;
using InventoryWin;
using Janus.Windows.GridEX;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Dorsanex.Win;

namespace DORSANEX.CRM.Win {
    public partial class FormCRMReceptionMain : frmBase {
        public CRMReceptionModel CRMReception { get; set; }

        public FormCRMReceptionMain() {
            InitializeComponent();
            // Loads the list before the handler is attached. Since rdNotEnd starts checked in the
            // designer, rdEnded.Checked is false and the unfinished receipts are shown first.
            btnUpdate_Click(null, null);
            CRMReceptionBS.PositionChanged += new EventHandler(CRMReceptionBS_PositionChanged);
            // Called by hand once so the detail grid matches the first row, because attaching the
            // handler does not raise it.
            CRMReceptionBS_PositionChanged(null, null);
        }

        #region *****فراخوانی رویداد ها*****
        /// <summary>
        /// Refills the detail grid for the current receipt by its GCRMReceptionID. The clear comes
        /// first so an empty or unpositioned list leaves the lower grid blank instead of showing
        /// the previous receipt's rows.
        /// </summary>
        private void CRMReceptionBS_PositionChanged(object sender, EventArgs e) {
            CRMReceptionDetailBS.Clear();
            if (CRMReceptionBS.Count == 0 || CRMReceptionBS.Position < 0) // Mono: -1 while a new list binds
                return;
            CRMReceptionModel _CRMReception = (CRMReceptionModel)CRMReceptionBS.Current;
            CRMReceptionDetailBS.DataSource = CRMReceptionDetailDAL.SelectByGCRMReceptionID(_CRMReception.GCRMReceptionID);
            grdCRMReceptionDetail.Refetch();
        }

        private void btnNew_Click(object sender, EventArgs e) {
            if (UserHasAccess(UserButtonAccess.Add) == false)
                return;
            // The dialog works on a fresh empty model and returns the result in
            // CurrentCRMReception. Only an OK result appends that object to the upper list.
            FormCRMReception frm = new FormCRMReception(FormMode.New, new CRMReceptionModel());
            if (frm.ShowDialog() == DialogResult.OK) {
                CRMReceptionBS.Add(frm.CurrentCRMReception);
                grdCRMReception.Refetch();
                grdCRMReceptionDetail.Refetch();
            }
        }

        /// <summary>
        /// Deletion is refused when CRMDoServiceDAL.HaveDoing reports work on the receipt. The row
        /// leaves the list only after the Delete-mode dialog returns OK.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e) {
            if (UserHasAccess(UserButtonAccess.Delete) == false)
                return;
            if (CRMReceptionBS.Count == 0)
                return;
            CRMReceptionModel _CRMReception = (CRMReceptionModel)CRMReceptionBS.Current;
            if (CRMDoServiceDAL.HaveDoing(_CRMReception.GCRMReceptionID)) {
                FMessageBox.Show("این قبض دارای سرویس بوده و قابل ویرایش یا حذف نمی باشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            FormCRMReception frm = new FormCRMReception(FormMode.Delete, _CRMReception);
            if (frm.ShowDialog() == DialogResult.OK) {
                CRMReceptionBS.RemoveCurrent();
                grdCRMReception.Refetch();
                // After RemoveCurrent the position moves to a neighbouring row or to -1, so the
                // details are reloaded to match.
                CRMReceptionBS_PositionChanged(null, null);
            }
        }

        /// <summary>
        /// Uses the same HaveDoing guard as delete, so a receipt with service work can be neither
        /// edited nor deleted.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e) {
            if (UserHasAccess(UserButtonAccess.Edit) == false)
                return;
            if (CRMReceptionBS.Count == 0)
                return;
            CRMReceptionModel _CRMReception = (CRMReceptionModel)CRMReceptionBS.Current;
            if (CRMDoServiceDAL.HaveDoing(_CRMReception.GCRMReceptionID)) {
                FMessageBox.Show("این قبض دارای سرویس بوده و قابل ویرایش یا حذف نمی باشد.", "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            FormCRMReception frm = new FormCRMReception(FormMode.Edit, _CRMReception);
            if (frm.ShowDialog() == DialogResult.OK) {
                // Copies each field from the dialog's result onto the object already bound in the
                // list instead of replacing it. The list keeps the same instance, and Refetch
                // shows the new values.
                CRMReceptionModel Cur = (CRMReceptionModel)CRMReceptionBS.Current;
                Cur.CRMReceptionAtf = frm.CurrentCRMReception.CRMReceptionAtf;
                Cur.CRMReceptionDate = frm.CurrentCRMReception.CRMReceptionDate;
                Cur.CRMReceptionDesc = frm.CurrentCRMReception.CRMReceptionDesc;
                Cur.ExitDate = frm.CurrentCRMReception.ExitDate;
                Cur.CRMReceptionID = frm.CurrentCRMReception.CRMReceptionID;
                Cur.CRMReceptionNo = frm.CurrentCRMReception.CRMReceptionNo;
                Cur.CRMReceptionStatusCode = frm.CurrentCRMReception.CRMReceptionStatusCode;
                Cur.CRMReceptionStatusEnd = frm.CurrentCRMReception.CRMReceptionStatusEnd;
                Cur.CRMReceptionStatusName = frm.CurrentCRMReception.CRMReceptionStatusName;
                Cur.CustName = frm.CurrentCRMReception.CustName;
                Cur.CustNo = frm.CurrentCRMReception.CustNo;
                Cur.CustomerAddress = frm.CurrentCRMReception.CustomerAddress;
                Cur.CustomerMobile = frm.CurrentCRMReception.CustomerMobile;
                Cur.CustomerName = frm.CurrentCRMReception.CustomerName;
                Cur.CustomerPhone = frm.CurrentCRMReception.CustomerPhone;
                Cur.FinancialYear = frm.CurrentCRMReception.FinancialYear;
                Cur.GCRMReceptionID = frm.CurrentCRMReception.GCRMReceptionID;
                Cur.GCRMReceptionStatusID = frm.CurrentCRMReception.GCRMReceptionStatusID;
                Cur.GCustomerID = frm.CurrentCRMReception.GCustomerID;
                Cur.InstallationRequest = frm.CurrentCRMReception.InstallationRequest;
                Cur.CreatedBy = frm.CurrentCRMReception.CreatedBy;
                Cur.CreatedByName = frm.CurrentCRMReception.CreatedByName;
                Cur.CreatedDate = frm.CurrentCRMReception.CreatedDate;
                Cur.LastUpdatedDate = frm.CurrentCRMReception.LastUpdatedDate;
                Cur.LastUpdatedBy = frm.CurrentCRMReception.LastUpdatedBy;
                Cur.LastUpdateName = frm.CurrentCRMReception.LastUpdateName;
                grdCRMReception.Refetch();
                // Reruns the detail load because the edit may have changed the receipt's detail
                // rows or even its GCRMReceptionID.
                CRMReceptionBS_PositionChanged(null, null);
            }
        }

        private void btnClose_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Reached only through F10 in the key handler. Unlike add, edit and delete, it checks no
        /// access right.
        /// </summary>
        private void btnView_Click(object sender, EventArgs e) {
            if (CRMReceptionBS.Count == 0)
                return;
            CRMReceptionModel _CRMReception = (CRMReceptionModel)CRMReceptionBS.Current;
            FormCRMReception frmView = new FormCRMReception(FormMode.View, _CRMReception);
            frmView.ShowDialog();
        }

        private void btnUpTable_Click(object sender, EventArgs e) {
            // Exports every row of the upper grid through the base form's CreateXLSFile;
            // btnDownTable_Click does the same for the detail grid.
            CreateXLSFile("CRMReception.xls", grdCRMReception, ExportMode.AllRows);
        }

        /// <summary>
        /// Shared by the three print menu items, which differ only in the report file name. The
        /// report gets the current receipt and the detail data that the position handler last
        /// loaded. Its file is looked up as &lt;startup folder&gt;\ReportFiles\&lt;name&gt;, with a
        /// logo.jpg from the startup folder.
        /// </summary>
        private void Print(string PrtFileName) {
            if (CRMReceptionBS.Count == 0)
                return;
            string StartUpPath = Application.StartupPath;
            CRMReceptionModel modelCRMReception = (CRMReceptionModel)CRMReceptionBS.Current;
            object dsCRMReceptionDetail = CRMReceptionDetailBS.DataSource;
            FormFastReport frm =
                new FormFastReport(modelCRMReception,
                    dsCRMReceptionDetail,
                    StartUpPath + "\\ReportFiles\\" + PrtFileName,
                    GetReportParameter(),
                    StartUpPath + "\\logo.jpg", "");
            frm.ShowDialog();
        }

        private void btnDownTable_Click(object sender, EventArgs e) {
            CreateXLSFile("CRMReceptionDetail.xls", grdCRMReceptionDetail, ExportMode.AllRows);
        }

        /// <summary>
        /// The single reload path for the upper list, filtered by the global year and by whether
        /// the "ended" radio button is checked.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e) {
            CRMReceptionBS.DataSource = DORSANEX.CRMDAL.CRMReceptionDAL.SelectAll(CGolobalValue.year, rdEnded.Checked);
        }

        /// <summary>
        /// Each key is tested separately, so F4, F6, F8, F10 and Esc map to new, edit, delete, view
        /// and close in the same way as the toolbar.
        /// </summary>
        private void FormCRMReceptionMain_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F4)
                btnNew_Click(null, null);
            if (e.KeyCode == Keys.F6)
                btnEdit_Click(null, null);
            if (e.KeyCode == Keys.F8)
                btnDelete_Click(null, null);
            if (e.KeyCode == Keys.F10)
                btnView_Click(null, null);
            if (e.KeyCode == Keys.Escape)
                btnClose_Click(null, null);
        }

        private void FormCRMReceptionMain_Load(object sender, EventArgs e) {
            DORSANEX.CommonLibrary.AHelper.FarsiBuilt(grdCRMReception);
            DORSANEX.CommonLibrary.AHelper.FarsiBuilt(grdCRMReceptionDetail);
            // The form's Tag, set in the designer, is the key passed to SetUserAccess. Its result
            // is stored in BtnAccess.
            this.BtnAccess = CGolobalValue.SetUserAccess(this.Tag.ToString());
        }
        #endregion

        /// <summary>
        /// The designer wires both radio buttons to this handler, so switching between them raises
        /// it once for each button, and each call reloads the list.
        /// </summary>
        private void rdNotEnd_CheckedChanged(object sender, EventArgs e) {
            btnUpdate_Click(null, null);
        }

        private void btnSearch_Click(object sender, EventArgs e) {
            FormRadyabi frm = new FormRadyabi();
            frm.ShowDialog();
        }

        private void btnFactorService_Click(object sender, EventArgs e) {
            if (CRMReceptionBS.Count == 0)
                return;
            // Opens the quick service-invoice dialog for the current receipt only when there is a
            // row and CGolobalValue.HaveACoding returns true.
            if (!CGolobalValue.HaveACoding())
                return;
            CRMReceptionModel model = (CRMReceptionModel)CRMReceptionBS.Current;
            FormCRMFactorServiceQuick frm = new FormCRMFactorServiceQuick(FormMode.New, new CRMFactorServiceModel(), model);
            frm.ShowDialog();
        }

        private void btnFirstSerial_Click(object sender, EventArgs e) {
            FormFirstSerial frm = new FormFirstSerial();
            frm.ShowDialog();
        }

        private void btnPrint1_Click(object sender, EventArgs e) {
            Print("CRMReception.frx");
        }

        private void btnPrint2_Click(object sender, EventArgs e) {
            Print("CRMReception2.frx");
        }

        private void btnPrint3_Click(object sender, EventArgs e) {
            Print("CRMReception3.frx");
        }

        /// <summary>
        /// Sends a request with KeepAlive off and the given timeout. Any exception counts as
        /// offline, including a timeout, a DNS failure, or an error status that makes GetResponse
        /// throw a WebException. For example, a 404 from the URL returns false.
        /// </summary>
        public static bool CheckInternetConnection(int timeoutMs = 10000, string url = "https://google.com") {
            try {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.KeepAlive = false;
                request.Timeout = timeoutMs;
                using (var response = (HttpWebResponse)request.GetResponse())
                    return true;
            }
            catch {
                return false;
            }
        }

        /// <summary>
        /// Sends the dictionary as a JSON object, for example {"&lt;id&gt;":"&lt;status&gt;"}. The
        /// writer is disposed before GetResponse, so the body is complete when the request is sent.
        /// With null param a POST goes out with no body. Network and HTTP errors are not caught and
        /// reach the caller.
        /// </summary>
        private string PostData(string url, Dictionary<string, string> param = null) {
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json";

            if (param != null) {
                using (var writer = new StreamWriter(request.GetRequestStream())) {
                    string jsonString = JsonConvert.SerializeObject(param);
                    writer.Write(jsonString);
                }
            }

            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream())) {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Builds a query string with escaped values and unescaped keys, leaving a trailing
        /// '&amp;'. For example, {a:"x y"} gives "?a=x%20y&amp;". With null param the URL is used
        /// as given. Errors propagate like in PostData.
        /// </summary>
        private string GetData(string url, Dictionary<string, string> param = null) {
            var parml = "";
            if (param != null) {
                parml = "?";
                foreach (var item in param) {
                    parml += item.Key + "=" + Uri.EscapeDataString(item.Value) + "&";
                }
            }
            var request = (HttpWebRequest)WebRequest.Create(url + parml);

            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream())) {
                return reader.ReadToEnd();
            }
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e) {
            // When no settings record exists, the settings dialog is shown. Cancelling it ends the
            // import with a message, so the code below always has a setting.
            CRMReceptionSettingModel setting = CRMReceptionSettingDAL.SelectTop();
            if (setting == null) {
                DORSANEX.CRM.Win.CRMReception.FormCRMReceptionSetting f = new DORSANEX.CRM.Win.CRMReception.FormCRMReceptionSetting();
                if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    setting = new CRMReceptionSettingModel();
                    setting = f.cRMReceptionSetting;
                }
                else {
                    FMessageBox.Show("آدرس سایت وارد نشده است");
                    return;
                }
            }

            var url = Path.Combine(setting.Url, "Handler/GetReceptions.ashx");
            // The reachability test targets the handler URL itself. Any failure there is reported
            // as no internet, and the handler is requested again by GetData below.
            if (!CheckInternetConnection(10000, url)) {
                FMessageBox.Show("اینترنت متصل نیست");
                return;
            }
            var var = "";
            List<CRMReceptionB2BModel> ReceptionList = new List<CRMReceptionB2BModel>();
            var = GetData(url);

            // The response is expected to be a JSON array of CRMReceptionB2BModel. A network error
            // or malformed JSON throws before anything is inserted.
            ReceptionList = JsonConvert.DeserializeObject<List<CRMReceptionB2BModel>>(var);
            #region ساخت هر قبض در اسان سرویس
            List<Guid> UpdatID = new List<Guid>();
            foreach (var r in ReceptionList) {
                CRMReceptionModel model = new CRMReceptionModel();
                // The local receipt reuses the remote GCRMReceptionID. That same ID is what gets
                // reported back to the server below.
                model.GCRMReceptionID = r.GCRMReceptionID;
                model.CustName = r.CustomerName;
                model.CustomerAddress = r.CustomerAddress;
                model.CustomerPhone = r.CustomerPhone;
                model.CustomerMobile = r.CustomerMobile;
                model.CustomerName = r.CustomerName;
                model.CRMReceptionDesc = r.CRMReceptionDesc;
                // The date and time strings are joined with a space, while CreatedDate further
                // down takes only the date part.
                model.CRMReceptionDate = r.CRMReceptionDate + " " + r.CRMReceptionTime;
                model.FinancialYear = CGolobalValue.year;
                // A new receipt number is requested for each imported row, so the numbers follow
                // the order of the remote list.
                model.CRMReceptionNo = CRMReceptionDAL.GetNewCode(CGolobalValue.year);
                model.GCRMReceptionStatusID = new Guid("E47A182D-2F8F-45C8-8607-16BD096BA1F2"); //جدید
                KalaModel Kala = KalaDAL.SelectKalaBySerial(r.KalaSerial);

                var detail = new CRMReceptionDetailModel();
                // When the serial is unknown locally, only the remote serial and product name are
                // kept and the product and serial IDs stay unset. When the product is found, its
                // local name, IDs, unit and number are used.
                if (Kala == null) {
                    detail.GCRMReceptionDetailID = Guid.NewGuid();
                    detail.SerialNo = r.KalaSerial;
                    detail.KalaName = r.KalaName;
                    foreach (var op in r.ReceptionToOpers) {
                        detail.DefectDesc += op.OperName + "-";
                    }

                }
                else {
                    detail.GCRMReceptionDetailID = Guid.NewGuid();
                    detail.SerialNo = r.KalaSerial;
                    detail.KalaName = Kala.KalaName;
                    detail.GKalaID = Kala.GKalaID;
                    detail.GSerialID = Kala.GSerialID;
                    detail.vahed1 = Kala.vahed1;
                    detail.KalaNo = Kala.KalaNo;
                    foreach (var op in r.ReceptionToOpers) {
                        detail.DefectDesc += op.OperName + "-";
                    }
                }

                // With no operations DefectDesc is still null, and Trim on null would throw a
                // NullReferenceException. An empty string is therefore set first.
                if (String.IsNullOrEmpty(detail.DefectDesc))
                    detail.DefectDesc = "";
                // Removes the trailing separator added in the loops. For example, operations "A"
                // and "B" give "A-B-" and then "A-B". A leading '-' in the first operation name is
                // stripped too.
                detail.DefectDesc = detail.DefectDesc.Trim(new Char[] { '-' });

                model.LstCRMReceptionDetail.Add(detail);

                model.CreatedBy = CGolobalValue.GUser_ID;
                model.CreatedDate = r.CRMReceptionDate;
                //add
                Guid _NewId = new CRMReceptionBLL().Insert(model);
                // Only receipts whose insert returned a non-empty ID are reported back, so a
                // failed insert leaves that reception unmarked on the server.
                if (_NewId != Guid.Empty) UpdatID.Add(r.GCRMReceptionID);
            }

            #endregion
            #region آماده سازی رکوردهای جاری
            Dictionary<string, string> Data = new Dictionary<string, string>();
            // Maps each inserted ID to the status value sent to the server. A repeated ID in
            // UpdatID would make Add throw an ArgumentException.
            foreach (var d in UpdatID) {
                Data.Add(d.ToString(), "e47a182d-2f8f-45c8-8607-16bd096ba1f2"); // E47A182D-2F8F-45C8-8607-16BD096BA1F2
            }
            #endregion
            #region به روز کردن سرورب2بی
            // The status update is skipped when nothing was inserted. If PostData throws, the
            // local inserts already done remain, and the reload below does not run.
            if (Data.Count > 0) {
                string uri = Path.Combine(setting.Url, "Handler/UpdateStatus.ashx");
                PostData(uri, Data);
            }
            #endregion
            // Reloads with the same filter as btnUpdate_Click so the imported receipts appear.
            CRMReceptionBS.DataSource = DORSANEX.CRMDAL.CRMReceptionDAL.SelectAll(CGolobalValue.year, rdEnded.Checked);
            grdCRMReception.Refetch();
        }

        /// <summary>
        /// Only shows the settings dialog. Its result is not used here, and saving is left to that
        /// dialog.
        /// </summary>
        private void toolStripMenuItem2_Click(object sender, EventArgs e) {
            DORSANEX.CRM.Win.CRMReception.FormCRMReceptionSetting f = new DORSANEX.CRM.Win.CRMReception.FormCRMReceptionSetting();
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK) {

            }
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e) {
            CRMReceptionSettingModel setting = CRMReceptionSettingDAL.SelectTop();
            if (setting == null) {
                DORSANEX.CRM.Win.CRMReception.FormCRMReceptionSetting f = new DORSANEX.CRM.Win.CRMReception.FormCRMReceptionSetting();
                if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    setting = new CRMReceptionSettingModel();
                    setting = f.cRMReceptionSetting;
                }
                else {
                    FMessageBox.Show("آدرس سایت وارد نشده است");
                    return;
                }
            }

            // Current is null when the list is empty, which is the case this check catches.
            CRMReceptionModel model = (CRMReceptionModel)CRMReceptionBS.Current;
            if (model == null) {
                FMessageBox.Show("ابتدا یک سطر را انتخاب نمایید");
                return;
            }
            string uri = Path.Combine(setting.Url, string.Format("FormCRMReceptionB2BDetail.aspx?id={0}&mode={1}", model.GCRMReceptionID, "View"));
            // Opens the site's detail page for the selected receipt in view mode through the
            // shell, which passes the URL to the system's default handler.
            System.Diagnostics.Process.Start(uri);
        }

        private void btnHelp_Click(object sender, EventArgs e) {
            // Passes the form's Tag, the same key used for access rights, to the shared help
            // routine.
            DORSANEX.CommonLibrary.AHelper.Help(this.Tag);
        }
    }
}
