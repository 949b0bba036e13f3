/*
 * A Windows Forms window that loads a FastReport layout, feeds it a data table, a logo image and
 * named parameters, and shows it in the embedded preview control, with buttons to redesign the
 * layout, fax a PDF export and email a JPG export. Data enters through SetParam or the DataTable
 * constructor, which both store state and call InitReport; InitReport then calls RegisterData,
 * which calls SetImage. The Report constructor instead takes a ready report and shows it directly.
 * FReport is shared by every handler, so it must exist before any button is used. Print counting
 * and watermarks depend on m_GOperID, PrintWaterMark and IsForPreShow, set in the Load handler
 * before PreviewReport runs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Net.Mail;
using FastReport;
using FastReport.Data;
using FastReport.Export.Image;
using FastReport.Export.Pdf;
using FastReport.Preview;
using FastReport.Utils;
using System.Data.SqlClient;
using System.Collections.Generic;
using DORSANEX.SendAndReceive.Entity;
using FAXCOMLib;
using DORSANEX.CommonLibrary;
using Dorsanex.Data;
using DORSANEX.SendAndReceive;

namespace DORSANEX.FastReports
{
    public partial class FormFastReportAutoGenerate : Form
    {
        private DataTable m_MasterDataSet;
        private DataSet m_DetailDataSet;
        public Report FReport;
        private string FReportsFolder;
        private string FReportFile;
        private string m_ImagePath;
        private DataMode m_DataMode;
        private List<DORSANEXParameter> m_Param;
        private string m_FaxNumber;
        private string ReportFileName = "";
        private bool RepGen = false;
        /// <summary>
        /// Holds the parsed GUID when the fax-number argument is itself a GUID string; RepGen then
        /// suppresses writing the redesigned file back to the database.
        /// </summary>
        private Guid RepGenID = new Guid();
        /// <summary>
        /// Set in the Load handler when the user declines the question dialog; it switches the
        /// watermark to preview mode and skips recording a print.
        /// </summary>
        private bool IsForPreShow = false;
        private bool PrintWaterMark = false;
        private Guid GuCode = new Guid();
        private bool DesignOnlyAdmin = false;
        private string User_Code = "admin";
        private int m_FinancialYear = 1392;
        private Guid m_GCustomerID = new Guid();
        private byte m_OperKind = 0;
        private Guid m_GOperID = new Guid();

        /// <summary>
        /// FReport stays null with this constructor, so SetParam must run before the form is shown
        /// or any button or close handler touches FReport.
        /// </summary>
        public FormFastReportAutoGenerate()
        {
            // Double buffering plus ResizeRedraw makes the whole client area repaint on resize,
            // which the custom OnPaint background relies on to avoid smearing.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();
        }

        /// <summary>
        /// Same setup as the DataTable constructor but for an already built form, and it also
        /// stores OperKind and GOperID, which drive print counting and watermarks.
        /// </summary>
        public void SetParam(DataTable DataSet, string FilePath, List<DORSANEXParameter> parameter, string ImagePath, string FaxNumber, byte OperKind, Guid GOperID)
        {
            try
            {
                // new Guid throws on null or on any text that is not a GUID, so the catch turns
                // that into RepGen = false; e.g. "021-555" gives false, a GUID string gives true.
                RepGenID = new Guid(FaxNumber);
                RepGen = true;
            }
            catch { RepGen = false; }

            m_DataMode = DataMode.AloneData;
            m_MasterDataSet = DataSet;
            m_DetailDataSet = null;
            FReportFile = FilePath;
            FReportsFolder = Path.GetFullPath(FilePath);
            m_Param = parameter;
            m_ImagePath = ImagePath;
            m_FaxNumber = FaxNumber;
            m_OperKind = OperKind;
            m_GOperID = GOperID;

            // Reloads the layout from FilePath and registers the new data, replacing any report
            // built by an earlier call.
            InitReport();
        }

        public FormFastReportAutoGenerate(DataTable dt, string FilePath, List<DORSANEXParameter> parameter, string ImagePath, string FaxNumber)
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();

            try
            {
                RepGenID = new Guid(FaxNumber);
                RepGen = true;
            }
            catch { RepGen = false; }

            m_DataMode = DataMode.AloneData;
            m_MasterDataSet = dt;
            m_DetailDataSet = null;
            FReportFile = FilePath;
            FReportsFolder = Path.GetFullPath(FilePath);
            m_Param = parameter;
            m_ImagePath = ImagePath;
            m_FaxNumber = FaxNumber;

            InitReport();
        }

        /// <summary>
        /// The given report is used as is: no file path, parameters or data registration are
        /// applied, so a later DesignReport writes nothing to a meaningful ReportFileName.
        /// </summary>
        public FormFastReportAutoGenerate(Report report, List<DORSANEXParameter> parameter, string ImagePath, string FaxNumber)
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();

            try
            {
                RepGenID = new Guid(FaxNumber);
                RepGen = true;
            }
            catch { RepGen = false; }

            // A copy of the incoming report is written to the user's temp folder under a fixed
            // name, overwriting the previous copy each time.
            report.Save(Path.Combine(Path.GetTempPath(), "rptForTest.frx"));

            report.Preview = previewControl1;
            report.Show();

            FReport = report;
        }

        /// <summary>
        /// Round-trips an object through XmlSerializer into a temp file in the startup folder and
        /// reads it back with DataSet.ReadXml, so the object's public members become tables and
        /// columns; the temp file is deleted before and after.
        /// </summary>
        private DataSet ConvertObjectToDataSet(object obj)
        {
            string tempFile = Application.StartupPath + @"\Temp.Xml";
            XmlSerializer mySer = new XmlSerializer(obj.GetType());
            if (File.Exists(tempFile))
                File.Delete(tempFile);
            TextWriter writer = new StreamWriter(tempFile);
            try
            {
                mySer.Serialize(writer, obj);
            }
            finally
            {
                // Closing the writer in finally flushes the XML to disk before ReadXml opens the
                // same file.
                writer.Close();
            }
            DataSet ds = new DataSet();
            ds.ReadXml(tempFile);
            File.Delete(tempFile);
            return ds;
        }

        /// <summary>
        /// Disposes the previous report before replacing it, binds the new one to the preview
        /// control, loads the layout file and only then registers data, so the data lands in the
        /// freshly loaded report.
        /// </summary>
        private void InitReport()
        {
            if (FReport != null)
                FReport.Dispose();
            FReport = new Report();
            FReport.Preview = previewControl1;
            FReport.Load(FReportFile);
            RegisterData();
        }


        private void RegisterData()
        {
            // The master table is registered under its own TableName, so layouts must refer to
            // that name; the source is then explicitly enabled so the report can bind to it.
            FReport.RegisterData(m_MasterDataSet, m_MasterDataSet.TableName);
            FReport.GetDataSource(m_MasterDataSet.TableName).Enabled = true;
            if (m_DataMode == DataMode.MasterDetail)
                FReport.RegisterData(m_DetailDataSet, "DetailData");
            SetImage();
            // A null parameter list is allowed and simply leaves the report's parameters at their
            // layout defaults; data and logo are already registered at this point.
            if (m_Param == null)
                return;
            foreach (DORSANEXParameter param in m_Param)
            {
                // Each parameter is applied by name, so a later duplicate name overwrites the
                // value set by an earlier one.
                FReport.SetParameterValue(param.ParameterName, param.ParameterValue);
            }

        }

        /// <summary>
        /// Nothing happens while a report is still being built. Design opens the designer;
        /// afterwards the file is written to the database unless RepGen is set, and the report is
        /// shown again with watermark rules applied.
        /// </summary>
        private void DesignReport()
        {
            if (FReport.IsRunning)
                return;
            FReport.Design();
            if (!RepGen)
                UpdateDesignedRportFile();
            PreviewReport();
        }


        /// <summary>
        /// Reads the whole report file from disk and overwrites ReportFileDoc for the row whose
        /// ReportFileName matches, stamping the update date via AHelper.ToShamsi; a row that does
        /// not exist is not created here.
        /// </summary>
        private void UpdateDesignedRportFile(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            cmd.CommandText =
            " UPDATE ReportFile SET " +
            " ReportFileDoc = @ReportFileDoc," +
            " GLastUpdatedBy = @GLastUpdatedBy, " +
            " LastUpdatedDate = @LastUpdatedDate" +
            " WHERE ReportFileName = @ReportFileName";

            try
            {
                byte[] FileBytes;
                
                FileStream tmpFS = new FileStream(FReportFile, FileMode.Open);
                FileBytes = new byte[tmpFS.Length];
                int count = tmpFS.Read(FileBytes, 0, (int)tmpFS.Length);
                tmpFS.Close();


                cmd.Parameters.AddWithValue("ReportFileName", ReportFileName);
                cmd.Parameters.AddWithValue("ReportFileDoc", FileBytes);
                cmd.Parameters.AddWithValue("GLastUpdatedBy", new Guid());
                cmd.Parameters.AddWithValue("LastUpdatedDate", DORSANEX.CommonLibrary.AHelper.ToShamsi(DateTime.Now));
                
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Any failure in reading the file or running the UPDATE is reported to the user
                // but not rethrown, so the connection is still closed below.
                MessageBox.Show(ex.Message, "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }

        /// <summary>
        /// Inserts the report file as a new ReportFile row only when no row with that name exists
        /// yet; an existing row is left untouched, and any error is silently ignored.
        /// </summary>
        private void InsertReportFilesIntoDB(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, String DatabaseName = "")
        {
            SqlCommand cmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
           cmd.CommandText =
            "IF NOT EXISTS (SELECT * FROM ReportFile WHERE ReportFileName = @ReportFileName)" + 
            "INSERT INTO ReportFile (ReportFileName, ReportFileDoc, GCreatedBy, CreatedDate, GLastUpdatedBy, LastUpdatedDate) " +
                      "VALUES (@ReportFileName, @ReportFileDoc, @GCreatedBy, @CreatedDate, @GLastUpdatedBy, @LastUpdatedDate)";

            try
            {
                byte[] FileBytes;
                
                FileStream tmpFS = new FileStream(FReportFile, FileMode.Open);
                FileBytes = new byte[tmpFS.Length];
                int count = tmpFS.Read(FileBytes, 0, (int)tmpFS.Length);
                tmpFS.Close();


                cmd.Parameters.AddWithValue("ReportFileName", ReportFileName);
                cmd.Parameters.AddWithValue("ReportFileDoc", FileBytes);
                cmd.Parameters.AddWithValue("GCreatedBy", new Guid());
                cmd.Parameters.AddWithValue("CreatedDate", DORSANEX.CommonLibrary.AHelper.ToShamsi(DateTime.Now));
                cmd.Parameters.AddWithValue("GLastUpdatedBy", new Guid());
                // A freshly created row gets an empty last-updated date, while CreatedDate carries
                // the current date in the same ToShamsi form used by updates.
                cmd.Parameters.AddWithValue("LastUpdatedDate", string.Empty);
                
                cmd.ExecuteNonQuery();
            }
            catch { }

            DorsanexConnectionManager.CloseConnection(cmd.Connection, sqlTran);
        }

        /// <summary>
        /// Skips while a report is still building, otherwise applies the watermark rules and then
        /// shows the report in the bound preview control.
        /// </summary>
        private void PreviewReport()
        {
            if (FReport.IsRunning)
                return;
            SetWaterMark();
            FReport.Show();
        }

        private void SetWaterMark()
        {

            // Watermarks apply only when an operation id is set (not the empty Guid) and
            // PrintWaterMark is on; otherwise the page is left as designed.
            if (m_GOperID == new Guid() || !PrintWaterMark)
                return;
            if (IsForPreShow)
            {
                FastReport.Watermark objWaterMark = new Watermark();
                objWaterMark.Enabled = true;
                objWaterMark.Text = "پیش نمایش چاپ";
                // The watermark is attached to the object named Page1, so the layout must contain
                // a ReportPage with that name.
                FastReport.ReportPage PageForWatermark = (FastReport.ReportPage)FReport.FindObject("Page1");
                PageForWatermark.Watermark = objWaterMark;
            }
            else
            {
                PrintTimes objPT = new PrintTimes(m_GOperID, m_OperKind, ReportFileName, GuCode);
                // The count comes from PrintTimes for this operation, kind and report name; e.g. a
                // count of 1 leaves the page plain, while 2 or more adds the second watermark
                // text.
                int res = objPT.GetCount();
                if (res < 2)
                    return;
                FastReport.Watermark objWaterMark = new Watermark();
                objWaterMark.Enabled = true;
                objWaterMark.Text = "چاپ بار دوم";
                FastReport.ReportPage PageForWatermark = (FastReport.ReportPage)FReport.FindObject("Page1");
                PageForWatermark.Watermark = objWaterMark;
            }

        }

        /// <summary>
        /// Registers a one-row, one-column table named Logo whose ImageLogo cell holds the image
        /// from m_ImagePath, for layouts that bind a picture to it.
        /// </summary>
        private void SetImage()
        {
            DataTable dt = new DataTable("Logo");
            DataColumn LOGO = new DataColumn("ImageLogo", typeof(Image));
            dt.Columns.Add(LOGO);
            DataRow dr;
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            dr = dt.NewRow();
            Image img = null;
            try
            {
                // Copying into a new Bitmap lets the using block dispose the file-backed image,
                // which releases the lock Image.FromFile keeps on the file.
                using (Image tmpImg = Image.FromFile(m_ImagePath))
                    img = new Bitmap(tmpImg);
            }
            catch { }
            dr["ImageLogo"] = img;
            dt.Rows.Add(dr);
            FReport.RegisterData(ds, "Logo");
        }

        private void btnDesign_Click(object sender, EventArgs e)
        {

            // The password dialog must return OK before any design access; cancelling leaves the
            // report unchanged.
            FormPass pss = new FormPass(User_Code, ReportFileName);
            if (pss.ShowDialog() != DialogResult.OK)
                return;

            if (DesignOnlyAdmin)
            {
                // The comparison lowercases the user code, so "Admin" or "ADMIN" also count as the
                // administrator.
                if (User_Code.ToLower() == "admin")
                    DesignReport();
                else
                    System.Windows.Forms.MessageBox.Show("کاربر کرامی!\r\nدسترسی شما به این قسمت محدود شده است. برای اعمال تغییر در چاپ، به مدیر سیستم اطلاع دهید.", "خطای دسترسی", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                DesignReport();
        }

        private void CmbShowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected index is cast straight to UIStyle, so the combo box items must stay in
            // the same order as the enum values they stand for.
            FastReport.Utils.UIStyle st = (FastReport.Utils.UIStyle)CmbShowType.SelectedIndex;
            // Setting the global Config style also changes the background colour chosen in
            // OnPaint, and Refresh triggers that repaint.
            Config.UIStyle = st;
            previewControl1.UIStyle = st;
            this.Refresh();
        }

        private void FormFastReport_Load(object sender, EventArgs e)
        {
            // The question dialog decides between a counted print and a preview; only a
            // non-preview with a set operation id records a print through PrintTimes.Insert.
            Config.ReportSettings.ShowPerformance = true;
            if (m_GOperID != new Guid() && PrintWaterMark)
            {
                FormQuestion frmQ = new FormQuestion();
                if (frmQ.ShowDialog() != DialogResult.OK)
                    IsForPreShow = true;
            }
            if (m_GOperID != new Guid() && !IsForPreShow)
            {
                PrintTimes objPT = new PrintTimes(m_GOperID, m_OperKind, ReportFileName, GuCode);
                objPT.Insert();
            }
            // The designer already limits the preview toolbar; the full set is shown only when
            // design is unrestricted or the user code is admin in any letter case.
            if (!DesignOnlyAdmin || User_Code.ToLower() == "admin")
            {
                previewControl1.Buttons = PreviewButtons.All;
            }


        }

        private void FormFastReport_FormClosed(object sender, FormClosedEventArgs e)
        {
            FReport.Dispose();
        }

        static public string UserName = string.Empty;

        /// <summary>
        /// Fills the client area with a colour that follows Config.UIStyle and then paints a
        /// half-transparent white ellipse across the top as a highlight.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {

            // fill window with a color
            Graphics g = e.Graphics;
            Color c = SystemColors.ControlDark;
            // Styles not listed keep the default SystemColors.ControlDark.
            switch (Config.UIStyle)
            {
                case FastReport.Utils.UIStyle.VisualStudio2005:
                case FastReport.Utils.UIStyle.Office2003:
                    c = Color.FromArgb(150, 180, 224);
                    break;

                case FastReport.Utils.UIStyle.Office2007Blue:
                    c = Color.FromArgb(156, 160, 167);
                    break;

                case FastReport.Utils.UIStyle.Office2007Silver:
                case FastReport.Utils.UIStyle.Office2010Black:
                    c = Color.FromArgb(84, 84, 84);
                    break;
            }

            using (Brush backgroundBrush = new SolidBrush(c))
            {
                g.FillRectangle(backgroundBrush, this.ClientRectangle);
            }

            // draw concentrate 2D shapes to enhance picture
            using (Brush brush = new SolidBrush(Color.FromArgb(128, Color.White)))
            {
                // The ellipse starts 300 px left of the window and is 600 px wider than it; e.g. a
                // 944 px wide client gives x = -300, width 1544, height 220 from y = -50.
                g.FillEllipse(brush, new Rectangle(-300, -50, this.ClientRectangle.Width + 600, 220));
            }
        }




        /// <summary>
        /// Exports the current preview to a PDF, fills a SendFaxEntity with the stored fax number,
        /// operation and customer ids, and leaves the actual sending to the FormFaxInfo dialog.
        /// </summary>
        private void btnSendFax_Click(object sender, EventArgs e)
        {
            if (FReport.IsRunning)
                return;
            SendFaxEntity fe = new SendFaxEntity();
            fe.FaxFileName = ExportToPDF();
            fe.FaxNumber = m_FaxNumber;
            fe.FaxSubject = "";
            fe.FinancialYear = m_FinancialYear;
            fe.GCustomerID = m_GCustomerID;
            fe.GOperID = m_GOperID;
            fe.OperKind = m_OperKind;
            // The entity takes GuCode from CGlobalValue, not from this form's own GuCode field.
            fe.GuCode =CGlobalValue.GuCode;
            FormFaxInfo frm = new FormFaxInfo(fe);
            frm.ShowDialog();

        }

        /// <summary>
        /// Sends a PDF through the fax service on the local machine; an empty number does nothing,
        /// and both success and failure are logged via Logger.SaveReportLog.
        /// </summary>
        private void SendFax(string FaxNumber, string RecipientName, string Subject, string PDFFileName)
        {
            if (FaxNumber != "")
            {
                try
                {
                    FaxServer fs = new FaxServerClass();
                    fs.Connect(System.Environment.MachineName);
                    try
                    {
                        FaxDoc doc = (FaxDoc)fs.CreateDocument(PDFFileName);
                        doc.RecipientName = RecipientName;
                        doc.FaxNumber = FaxNumber;
                        doc.CoverpageSubject = Subject;
                        doc.DisplayName = Subject;
                        doc.RecipientTitle = Subject;
                        doc.Tsid = Subject;
                        doc.Send();
                    }
                    finally
                    {
                        // Disconnect runs in finally so the fax server connection is released even
                        // when Send throws; the outer catch then logs and shows the error.
                        fs.Disconnect();
                    }
                    Logger.SaveReportLog(SendType.Fax, RecipientName + "--" + FaxNumber, Subject, ExecutiveResult.Succeed, System.DateTime.Now, "فکس ارسال شد.");
                }
                catch (Exception ex)
                {
                    Logger.SaveReportLog(SendType.Fax, RecipientName + "--" + FaxNumber, Subject, ExecutiveResult.Failed, System.DateTime.Now, ex.Message);
                    MessageBox.Show(ex.Message, "خطا در  ارسال فكس ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }


        private void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Exports the preview to a JPG and hands the path to FormMailInfo inside a SendMailEntity;
        /// the recipient and subject are supplied in that dialog.
        /// </summary>
        private void btnEmail_Click(object sender, EventArgs e)
        {
            if (FReport.IsRunning)
                return;
            SendMailEntity me = new SendMailEntity();
            me.MailFileName = ExportToJpg();
            me.MailSubject = "";
            me.FinancialYear = m_FinancialYear;
            me.GCustomerID = m_GCustomerID;
            me.GOperID = m_GOperID;
            me.OperKind = m_OperKind;
            me.GuCode = CGlobalValue.GuCode;
            FormMailInfo frm = new FormMailInfo(me);
            frm.ShowDialog();
        }


        /// <summary>
        /// Writes the preview control's current report as a PDF into C:\EmailPDF, creating the
        /// folder if needed, and returns the full path.
        /// </summary>
        private String ExportToPDF()
        {
            // export
            DirectoryInfo dic = new DirectoryInfo(@"C:\EmailPDF");
            if (!dic.Exists)
                dic.Create();
            Random rn = new Random();
            rn.Next(10000);
            // The name is "tmpMail" plus a random 0 to 9999 value padded to four digits; e.g. 42
            // gives C:\EmailPDF\tmpMail0042.pdf, and FileInfo.Create overwrites any file already
            // there.
            string FilePath = dic + @"\tmpMail" + rn.Next(10000).ToString().PadLeft(4, '0') + ".pdf";
            FileInfo f = new FileInfo(FilePath);
            using (Stream s = f.Create())
            {
                PDFExport e = new PDFExport();
                e.Export(previewControl1.Report, s);
                s.Close();
            }

            return FilePath;
        }

        /// <summary>
        /// Exports the preview control's report as an image into C:\EmailJPG using the same random
        /// four-digit naming as the PDF export.
        /// </summary>
        private String ExportToJpg()
        {
            // export
            DirectoryInfo dic = new DirectoryInfo(@"C:\EmailJPG");
            if (!dic.Exists)
                dic.Create();
            Random rn = new Random();
            rn.Next(10000);

            string FilePath = dic + @"\tmpMail" + rn.Next(10000).ToString().PadLeft(4, '0');
            ImageExport ex = new ImageExport();
            ex.Export(previewControl1.Report, FilePath + ".jpg");

            // The returned path has no extension, even though the image was written with ".jpg"
            // appended, so callers receive the base name.
            return FilePath;
        }



        /// <summary>
        /// Builds a plain-text message with one recipient and one file attachment and sends it
        /// through an SmtpClient created with no arguments, so host and port come from application
        /// configuration.
        /// </summary>
        public static void SendEmail(String to, String Bcc, String subject, String body, String AttachmentAddress, String SenderEmailAddress)
        {
            try
            {
                using (System.Net.Mail.MailMessage mail = new MailMessage())
                {
                    mail.To.Add(to);
                    mail.Subject = subject;

                    Attachment att = new Attachment(AttachmentAddress);
                    mail.Attachments.Add(att);
                    mail.Body = body;
                    mail.IsBodyHtml = false;
                    MailAddress from = new MailAddress(SenderEmailAddress);
                    mail.From = from;
                    using (SmtpClient smt = new SmtpClient())
                        smt.Send(mail);
                }

                // The success log is written only after Send returns; any exception from address
                // parsing, the attachment or sending is shown to the user and logged as failed.
                Logger.SaveReportLog(SendType.Email, to, subject, ExecutiveResult.Succeed, System.DateTime.Now, "ایمیل ارسال شد.");

            }
            catch (Exception ex)
            {
                MessageBox.Show("ارسال ایمیل با مشکل مواجه شد\r\n" + ex.Message, "اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.SaveReportLog(SendType.Email, to, subject, ExecutiveResult.Failed, System.DateTime.Now, ex.Message);
            }

        }

        /// <summary>
        /// KeyPreview on the form lets Escape reach this handler even when a child control has
        /// focus, and it closes the form through the exit button's handler.
        /// </summary>
        private void FormFastReport_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                btnExit_Click(null, null);
            }
        }

    }
}
