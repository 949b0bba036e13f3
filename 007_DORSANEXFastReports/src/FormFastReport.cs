/*
 * Shows a report template in an embedded preview control, with its data, parameters and a logo
 * bound to it, and lets the user design, fax or email the result. Each constructor (or SetParam)
 * turns its input into DataSets, either directly or through XML serialization, and then calls
 * CheckFileExist and InitReport. CheckFileExist refreshes the local template file from the
 * database and, if the file is still absent, creates an empty template and inserts it. On Load the
 * form reads the print settings, may record a print and enables design, then calls PreviewReport.
 * PreviewReport and DesignReport each reload the template and call RegisterData again, so every
 * showing starts from the saved file. The FaxNumber argument also serves as a report GUID; when it
 * parses as one, the template comes from the RepGenReports table and is not written back after
 * design.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Net.Mail;
using System.Windows.Forms;
using System.Xml.Serialization;
using DORSANEX.CommonLibrary;
using Dorsanex.Data;
using DORSANEX.SendAndReceive;
using DORSANEX.SendAndReceive.Entity;
using FastReport;
using FastReport.Export.Image;
using FastReport.Export.Pdf;
using FastReport.Preview;
using FastReport.Utils;

// ReSharper disable once CheckNamespace

namespace DORSANEX.FastReports
{
    public partial class FormFastReport : Form
    {
        /// <summary>
        /// File-name part of the template path, set by CheckFileExist. It is the key for the
        /// ReportFile table and is also passed to PrintTimes.
        /// </summary>
        private string ReportFileName = "";
        /// <summary>
        /// Registered as "MasterData" on every load; m_DetailDataSet is registered as "DetailData"
        /// only in MasterDetail mode.
        /// </summary>
        private DataSet m_MasterDataSet = null;
        private DataSet m_DetailDataSet = null;
        /// <summary>
        /// Replaced by InitReport, which also binds it to previewControl1; it is disposed when the
        /// form closes.
        /// </summary>
        public Report FReport;
        private string FReportsFolder;
        /// <summary>
        /// Path of the local template; it is loaded before each preview and design, and its bytes
        /// are read for the database insert and update.
        /// </summary>
        private string FReportFile;
        private string m_ImagePath = "";
        /// <summary>
        /// AloneData for single-object or DataSet constructors, MasterDetail for the two-object
        /// ones; RegisterData uses it to decide whether DetailData is registered.
        /// </summary>
        private DataMode m_DataMode;
        /// <summary>
        /// May be null, in which case RegisterData sets no parameters.
        /// </summary>
        private List<DORSANEXParameter> m_Param;

        private string m_FaxNumber;
        private string m_FaxSubject;
        /// <summary>
        /// True when the FaxNumber argument parsed as a GUID. RepGenID then selects the
        /// RepGenReports row, and DesignReport skips writing the template back to ReportFile.
        /// </summary>
        private bool RepGen = false;
        Guid RepGenID = new Guid();

        /// <summary>
        /// This constructor leaves the data unset, so SetParam must be called before the form is
        /// shown, because Load calls PreviewReport on FReport.
        /// </summary>
        public FormFastReport()
        {
            // Redraw on resize and double-buffered painting, so the custom OnPaint background does
            // not flicker.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            InitializeComponent();
        }

        /// <summary>
        /// Re-initialises an already built form with the same steps as the OperKind constructor,
        /// including disposing and rebuilding FReport through InitReport.
        /// </summary>
        public void SetParam(DataSet DataSet, string FilePath, List<DORSANEXParameter> parameter, string ImagePath, string FaxNumber,
            byte OperKind, Guid GOperID)
        {

            // new Guid throws for a phone-number-like string and for null; the catch turns either
            // case into a normal, non-RepGen report. A well-formed GUID string sets RepGen to
            // true.
            try
            {
                RepGenID = new Guid(FaxNumber);
                RepGen = true;
            }
            catch
            {
                RepGen = false;
            }
            m_DataMode = DataMode.AloneData;
            m_MasterDataSet = DataSet;
            m_DetailDataSet = null;

            FReportFile = FilePath;
            FReportsFolder = Path.GetFullPath(FilePath);
            // Has to run before InitReport, because Report.Load needs the template file to exist
            // locally and ReportFileName must already be set.
            CheckFileExist(FilePath);
            m_Param = parameter;
            m_ImagePath = ImagePath;
            m_FaxNumber = FaxNumber;

            m_OperKind = OperKind;
            m_GOperID = GOperID;

            InitReport();
        }

        public static string UserName = string.Empty;

        /// <summary>
        /// Without OperKind and GOperID those fields keep their defaults (0 and the empty GUID), so
        /// the Load print record and the print-count watermark are both skipped.
        /// </summary>
        public FormFastReport(DataSet DataSet, string FilePath, List<DORSANEXParameter> parameter, string ImagePath, string FaxNumber)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            
            try
            {
                RepGenID = new Guid(FaxNumber);
                RepGen = true;
            }
            catch
            {
                RepGen = false;
            }
            m_DataMode = DataMode.AloneData;
            m_MasterDataSet = DataSet;
            m_DetailDataSet = null;

            FReportFile = FilePath;
            FReportsFolder = Path.GetFullPath(FilePath);
            CheckFileExist(FilePath);
            m_Param = parameter;
            m_ImagePath = ImagePath;
            m_FaxNumber = FaxNumber;
            InitReport();
        }

        /// <summary>
        /// Same as the previous constructor, but it stores OperKind and GOperID, which enables
        /// print recording and watermark checks on Load.
        /// </summary>
        public FormFastReport(DataSet DataSet, string FilePath, List<DORSANEXParameter> parameter, string ImagePath, string FaxNumber,
            byte OperKind, Guid GOperID)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            try
            {
                RepGenID = new Guid(FaxNumber);
                RepGen = true;
            }
            catch
            {
                RepGen = false;
            }
            m_DataMode = DataMode.AloneData;
            m_MasterDataSet = DataSet;
            m_DetailDataSet = null;

            FReportFile = FilePath;
            FReportsFolder = Path.GetFullPath(FilePath);
            CheckFileExist(FilePath);
            m_Param = parameter;
            m_ImagePath = ImagePath;
            m_FaxNumber = FaxNumber;

            m_OperKind = OperKind;
            m_GOperID = GOperID;

            InitReport();
        }

        /// <summary>
        /// FinancialYear and GCustomerID are only copied into the fax and email entities; the
        /// report itself does not use them.
        /// </summary>
        public FormFastReport(DataSet DataSet, string FilePath, List<DORSANEXParameter> parameter, string ImagePath, string FaxNumber,
            int FinancialYear, Guid GCustomerID, byte OperKind, Guid GOperID)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            try
            {
                RepGenID = new Guid(FaxNumber);
                RepGen = true;
            }
            catch
            {
                RepGen = false;
            }
            m_DataMode = DataMode.AloneData;
            m_MasterDataSet = DataSet;
            m_DetailDataSet = null;

            FReportFile = FilePath;
            FReportsFolder = Path.GetFullPath(FilePath);
            CheckFileExist(FilePath);
            m_Param = parameter;
            m_ImagePath = ImagePath;
            m_FaxNumber = FaxNumber;
            m_FinancialYear = FinancialYear;

            m_OperKind = OperKind;
            m_GOperID = GOperID;

            m_GCustomerID = GCustomerID;
            InitReport();
        }

        /// <summary>
        /// The object is converted to a DataSet through XML serialization before it is registered
        /// as MasterData.
        /// </summary>
        public FormFastReport(object AloneObject, string FilePath, List<DORSANEXParameter> parameter, string ImagePath, string FaxNumber)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            try
            {
                RepGenID = new Guid(FaxNumber);
                RepGen = true;
            }
            catch
            {
                RepGen = false;
            }
            m_DataMode = DataMode.AloneData;
            m_MasterDataSet = ConvertObjectToDataSet(AloneObject);
            m_DetailDataSet = null;

            FReportFile = FilePath;
            FReportsFolder = Path.GetFullPath(FilePath);
            CheckFileExist(FilePath);
            m_Param = parameter;
            m_ImagePath = ImagePath;
            m_FaxNumber = FaxNumber;
            InitReport();
        }

        public FormFastReport(object AloneObject, string FilePath, List<DORSANEXParameter> parameter, string ImagePath, string FaxNumber,
            byte OperKind, Guid GOperID)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            try
            {
                RepGenID = new Guid(FaxNumber);
                RepGen = true;
            }
            catch
            {
                RepGen = false;
            }
            m_DataMode = DataMode.AloneData;
            m_MasterDataSet = ConvertObjectToDataSet(AloneObject);
            m_DetailDataSet = null;

            FReportFile = FilePath;
            FReportsFolder = Path.GetFullPath(FilePath);
            CheckFileExist(FilePath);
            m_Param = parameter;
            m_ImagePath = ImagePath;
            m_FaxNumber = FaxNumber;

            m_OperKind = OperKind;
            m_GOperID = GOperID;

            InitReport();
        }

        /// <summary>
        /// Master and detail objects are converted separately and registered under two names, so a
        /// template can bind bands to both.
        /// </summary>
        public FormFastReport(object MasterObject, object DetailObject, string FilePath, List<DORSANEXParameter> parameter,
            string ImagePath, string FaxNumber)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            try
            {
                RepGenID = new Guid(FaxNumber);
                RepGen = true;
            }
            catch
            {
                RepGen = false;
            }
            m_DataMode = DataMode.MasterDetail;
            m_MasterDataSet = ConvertObjectToDataSet(MasterObject);
            m_DetailDataSet = ConvertObjectToDataSet(DetailObject);
            FReportFile = FilePath;
            FReportsFolder = Path.GetFullPath(FilePath);
            CheckFileExist(FilePath);
            m_Param = parameter;
            m_ImagePath = ImagePath;
            m_FaxNumber = FaxNumber;
            InitReport();
        }

        public FormFastReport(object MasterObject, object DetailObject, string FilePath, List<DORSANEXParameter> parameter,
            string ImagePath, string FaxNumber, byte OperKind, Guid GOperID)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            try
            {
                RepGenID = new Guid(FaxNumber);
                RepGen = true;
            }
            catch
            {
                RepGen = false;
            }
            m_DataMode = DataMode.MasterDetail;
            m_MasterDataSet = ConvertObjectToDataSet(MasterObject);
            m_DetailDataSet = ConvertObjectToDataSet(DetailObject);
            FReportFile = FilePath;
            FReportsFolder = Path.GetFullPath(FilePath);
            CheckFileExist(FilePath);
            m_Param = parameter;
            m_ImagePath = ImagePath;
            m_FaxNumber = FaxNumber;

            m_OperKind = OperKind;
            m_GOperID = GOperID;
            InitReport();
        }

        /// <summary>
        /// FaxSubject becomes the subject for both the fax and the email entity.
        /// </summary>
        public FormFastReport(object AloneObject, string FilePath, List<DORSANEXParameter> parameter, string ImagePath, string FaxNumber,
            string FaxSubject)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            try
            {
                RepGenID = new Guid(FaxNumber);
                RepGen = true;
            }
            catch
            {
                RepGen = false;
            }
            m_DataMode = DataMode.AloneData;
            m_MasterDataSet = ConvertObjectToDataSet(AloneObject);
            m_DetailDataSet = null;

            FReportFile = FilePath;
            FReportsFolder = Path.GetFullPath(FilePath);
            CheckFileExist(FilePath);
            m_Param = parameter;
            m_ImagePath = ImagePath;
            m_FaxNumber = FaxNumber;
            m_FaxSubject = FaxSubject;
            InitReport();
        }

        public FormFastReport(object AloneObject, string FilePath, List<DORSANEXParameter> parameter, string ImagePath, string FaxNumber,
            string FaxSubject, byte OperKind, Guid GOperID)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            try
            {
                RepGenID = new Guid(FaxNumber);
                RepGen = true;
            }
            catch
            {
                RepGen = false;
            }
            m_DataMode = DataMode.AloneData;
            m_MasterDataSet = ConvertObjectToDataSet(AloneObject);
            m_DetailDataSet = null;

            FReportFile = FilePath;
            FReportsFolder = Path.GetFullPath(FilePath);
            CheckFileExist(FilePath);
            m_Param = parameter;
            m_ImagePath = ImagePath;
            m_FaxNumber = FaxNumber;
            m_FaxSubject = FaxSubject;

            m_OperKind = OperKind;
            m_GOperID = GOperID;

            InitReport();
        }

        /// <summary>
        /// Convert Object To DataSet
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private DataSet ConvertObjectToDataSet(object obj)
        {
            // One fixed file in the application's startup folder, deleted before writing and again
            // after reading, so only one conversion can use it at a time.
            string Path = System.Windows.Forms.Application.StartupPath + @"\Temp.Xml";
            // XmlSerializer needs a public type with a parameterless constructor; a null obj
            // throws at GetType.
            XmlSerializer x = new XmlSerializer(obj.GetType());
            if (File.Exists(Path))
                File.Delete(Path);
            TextWriter TW = new StreamWriter(Path);
            // The writer is closed in finally so the XML is flushed and the file released before
            // ReadXml opens it.
            try
            {
                x.Serialize(TW, obj);
            }
            finally
            {
                TW.Close();
            }
            DataSet Dset = new DataSet();
            // ReadXml infers the table and column layout from the serialized elements, so the
            // table names the template sees follow the object's XML element names.
            Dset.ReadXml(Path);
            File.Delete(Path);

            return Dset;
        }

        private void CheckFileExist(string FilePath)
        {
            // For "C:\Reports\Invoice.frx" the split gives ReportFileName "Invoice.frx" and
            // FolderPath "C:\Reports\", which is created if it does not exist.
            string[] x = FilePath.Split('\\');
            ReportFileName = x[x.Length - 1];
            string FolderPath = FilePath.Replace(ReportFileName, "");
            if (!Directory.Exists(FolderPath))
                Directory.CreateDirectory(FolderPath);

            // When the flag is false, the database copy overwrites the local file each time. Any
            // failure, such as no connection, is swallowed and the existing local file is used.
            if (!AHelper.LocalPrintFile)
            {
                try
                {
                    using (IDataReader dataReader = GetReportFile(ReportFileName))
                    {
                        // Only the first matching row is read; FileMode.Create truncates any older
                        // local copy before the bytes are written.
                        if (dataReader.Read())
                        {
                            byte[] file = null;

                            file = (byte[]) dataReader["ReportFileDoc"];
                            FileStream fs = new FileStream(FilePath, FileMode.Create);
                            fs.Write(file, 0, file.Length);
                            fs.Flush();
                            fs.Close();
                        }
                    }
                }
                catch
                {
                    // ignored
                }
            }

            // The file exists either from the database or from an earlier run; only when it is
            // missing is an empty template created and stored.
            if (File.Exists(FilePath))
                return;

            Report fastReport = new Report();
            fastReport.Save(FilePath);
            fastReport.Dispose();

            // Reads the file back through FReportFile, which every constructor sets to the same
            // path before this method runs. The conditional insert keeps a second row with the
            // same name from being added.
            InsertReportFilesIntoDB();
        }

        /// <summary>
        /// Selects by RepGenID when RepGen is set, otherwise by file name. Without a transaction
        /// the reader is opened with CloseConnection, so disposing it in the caller's using block
        /// also closes the connection.
        /// </summary>
        private IDataReader GetReportFile(string ReportFileName, SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            if (RepGen)
            {
                sqlcmd.CommandText = "SELECT TOP 1 [ReportFileDoc] FROM [RepGenReports] " + @"WHERE GRepGenReportsId = @GRepGenReportsId";
                sqlcmd.Parameters.AddWithValue("GRepGenReportsId", RepGenID);
            }
            else
            {
                sqlcmd.CommandText = "SELECT TOP 1 [ReportFileDoc] FROM ReportFile" + @" WHERE ReportFileName = @ReportFileName";
                sqlcmd.Parameters.AddWithValue("ReportFileName", ReportFileName);
            }

            IDataReader dataReader = sqlcmd.ExecuteReader(sqlTran == null ? CommandBehavior.CloseConnection : CommandBehavior.Default);

            return dataReader;
        }

        private bool PrintWaterMark = false;
        private bool DesignOnlyAdmin = false;
        /// <summary>
        /// Reads the first row of the organisation settings; if there is no row, both flags keep
        /// their false defaults. bool.Parse works on the column's string form, and the finally
        /// block closes the reader and connection even if parsing throws.
        /// </summary>
        private void GetPrintParameters(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = "SELECT [PrintWaterMark], [DesignOnlyAdmin] FROM [tblOrganDesc]";
            IDataReader dataReader = sqlcmd.ExecuteReader();
            try
            {
                if (dataReader.Read())
                {
                    PrintWaterMark = bool.Parse(dataReader["PrintWaterMark"].ToString());
                    DesignOnlyAdmin = bool.Parse(dataReader["DesignOnlyAdmin"].ToString());
                }
            }
            finally
            {
                dataReader.Close();

                DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
            }
        }

        /// <summary>
        /// Disposes the previous report so that a repeat call from SetParam does not leave the old
        /// one bound to the preview control.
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

        /// <summary>
        /// These fields keep their defaults when a constructor does not supply them; an empty
        /// m_GOperID disables print recording and the print watermark.
        /// </summary>
        private Int32 m_FinancialYear = 1392;
        private Guid m_GCustomerID = new Guid();
        private byte m_OperKind = 0;
        private Guid m_GOperID = new Guid();
        /// <summary>
        /// The names "MasterData", "DetailData" and "Logo" are what templates bind to. Parameters
        /// are set after the data so that they apply to the freshly loaded report; each
        /// ParameterName must exist in the template.
        /// </summary>
        private void RegisterData()
        {
            FReport.RegisterData(m_MasterDataSet, "MasterData");
            if (m_DataMode == DataMode.MasterDetail)
                FReport.RegisterData(m_DetailDataSet, "DetailData");
            SetImage();
            if (m_Param == null)
                return;
            foreach (DORSANEXParameter param in m_Param)
            {
                FReport.SetParameterValue(param.ParameterName, param.ParameterValue);
            }
        }

        /// <summary>
        /// Reloads and re-registers data so the designer opens the saved template with live data.
        /// After Design returns, the edited file is uploaded (for non-RepGen reports) and previewed
        /// again.
        /// </summary>
        private void DesignReport()
        {
            if (FReport.IsRunning)
                return;
            FReport.Load(FReportFile);

            RegisterData();
            FReport.Design();
            if (!RepGen)
                UpdateDesignedRportFile();
            PreviewReport();
        }

        /// <summary>
        /// Overwrites the stored template with the local file's bytes. Both dates come from
        /// AHelper.ToShamsi, and the updater is the empty GUID. Errors are shown in a message box,
        /// and the connection is closed afterwards either way.
        /// </summary>
        private void UpdateDesignedRportFile(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = @"UPDATE ReportFile SET 
    ReportFileDoc = @ReportFileDoc,
    GLastUpdatedBy = @GLastUpdatedBy, 
    LastUpdatedDate = @LastUpdatedDate, 
    ChangeDate = @ChangeDate
WHERE ReportFileName = @ReportFileName";
            try
            {
                byte[] file;
                FileStream fs = new FileStream(FReportFile, FileMode.Open);
                file = new byte[fs.Length];
                int Length = fs.Read(file, 0, (int) fs.Length);
                fs.Close();
                sqlcmd.Parameters.AddWithValue("ReportFileName", ReportFileName);
                sqlcmd.Parameters.AddWithValue("ReportFileDoc", file);
                sqlcmd.Parameters.AddWithValue("GLastUpdatedBy", new Guid());
                sqlcmd.Parameters.AddWithValue("LastUpdatedDate", AHelper.ToShamsi(DateTime.Now));
                sqlcmd.Parameters.AddWithValue("ChangeDate", AHelper.ToShamsi(DateTime.Now));


                sqlcmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, @"اخطار", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }

        /// <summary>
        /// The IF NOT EXISTS guard makes a repeated call for the same name a no-op. Every exception
        /// is swallowed, so a failed insert leaves only the local file.
        /// </summary>
        private void InsertReportFilesIntoDB(SqlConnection sqlcon = null, SqlTransaction sqlTran = null, string DatabaseName = "")
        {
            SqlCommand sqlcmd = DorsanexConnectionManager.ConfigureCommand(sqlcon, sqlTran, DatabaseName);
            sqlcmd.CommandText = @"IF NOT EXISTS (SELECT * FROM ReportFile WHERE ReportFileName = @ReportFileName)
INSERT INTO ReportFile (ReportFileName, ReportFileDoc, GCreatedBy, CreatedDate, GLastUpdatedBy, LastUpdatedDate) 
          VALUES (@ReportFileName, @ReportFileDoc, @GCreatedBy, @CreatedDate, @GLastUpdatedBy, @LastUpdatedDate)";

            try
            {
                byte[] file;
                FileStream fs = new FileStream(FReportFile, FileMode.Open);
                file = new byte[fs.Length];
                int Length = fs.Read(file, 0, (int) fs.Length);
                fs.Close();
                sqlcmd.Parameters.AddWithValue("ReportFileName", ReportFileName);
                sqlcmd.Parameters.AddWithValue("ReportFileDoc", file);
                sqlcmd.Parameters.AddWithValue("GCreatedBy", new Guid());
                sqlcmd.Parameters.AddWithValue("CreatedDate", AHelper.ToShamsi(DateTime.Now));
                sqlcmd.Parameters.AddWithValue("GLastUpdatedBy", new Guid());
                sqlcmd.Parameters.AddWithValue("LastUpdatedDate", string.Empty);
                sqlcmd.ExecuteNonQuery();
            }
            catch
            {
                /* ignored */
            }
            DorsanexConnectionManager.CloseConnection(sqlcmd.Connection, sqlTran);
        }

        /// <summary>
        /// Skipped while the report is running. Otherwise it reloads from disk so the preview
        /// reflects the last saved design. The watermark is applied after data registration, and
        /// Show renders into previewControl1 because InitReport set it as the preview.
        /// </summary>
        public void PreviewReport()
        {
            if (FReport.IsRunning)
                return;
            FReport.Load(FReportFile);
            RegisterData();
            SetWaterMark();
            FReport.Show();
        }

        /// <summary>
        /// A non-empty WaterMarkStr always wins. Otherwise a watermark needs a non-empty m_GOperID
        /// and PrintWaterMark: preview-only mode gets one fixed text, and a real print gets another
        /// when the recorded count is 2 or more.
        /// </summary>
        private void SetWaterMark()
        {
            if (!string.IsNullOrEmpty(WaterMarkStr))
            {
                Watermark waterMark = new Watermark();

                waterMark.Enabled = true;
                waterMark.Text = WaterMarkStr;
                // Only the page named Page1 receives the watermark; other pages are left as they
                // are.
                ReportPage page1 = (ReportPage) FReport.FindObject("Page1");
                page1.Watermark = waterMark;
            }
            else
            {
                if (m_GOperID == new Guid())
                    return;
                if (!PrintWaterMark)
                    return;
                if (IsForPreShow)
                {
                    Watermark waterMark = new Watermark();

                    waterMark.Enabled = true;
                    waterMark.Text = @"پیش نمایش چاپ";
                    ReportPage page1 = (ReportPage) FReport.FindObject("Page1");
                    page1.Watermark = waterMark;
                }
                else
                {
                    PrintTimes printTime = new PrintTimes(m_GOperID, m_OperKind, ReportFileName, GuCode);
                    int prnCnt = printTime.GetCount();
                    // A count of 0 or 1 leaves the pages without a watermark.
                    if (prnCnt < 2)
                        return;
                    {
                        Watermark waterMark = new Watermark();

                        waterMark.Enabled = true;
                        waterMark.Text = @"چاپ بار دوم";
                        ReportPage page1 = (ReportPage) FReport.FindObject("Page1");
                        page1.Watermark = waterMark;
                    }
                }
            }
        }

        /// <summary>
        /// Stays the empty GUID; the same value is passed to PrintTimes when Load records a print
        /// and when SetWaterMark counts prints.
        /// </summary>
        private Guid GuCode = new Guid();

        /// <summary>
        /// Set on Load when the question dialog does not return OK. It suppresses the print record
        /// and selects the preview-only watermark.
        /// </summary>
        private bool IsForPreShow = false;

        /// <summary>
        /// Builds a one-row "Logo" table with an Image column named ImageLogo. If the file cannot
        /// be read, the row holds null and the report still loads.
        /// </summary>
        private void SetImage()
        {
            DataTable Logo = new DataTable("Logo");
            DataColumn ImageColum = new DataColumn("ImageLogo", typeof (Image));
            Logo.Columns.Add(ImageColum);
            DataRow Row;
            DataSet DSet = new DataSet();
            DSet.Tables.Add(Logo);
            Row = Logo.NewRow();
            Image Img = null;
            // A missing or unreadable logo file is swallowed and Img stays null. A copy of the
            // loaded image is kept, so the file is not left locked.
            try
            {
                using (Image tmpImg = Image.FromFile(m_ImagePath))
                    Img = new Bitmap(tmpImg);
            }
            catch
            {
                //ignored
            }
            Row["ImageLogo"] = Img;
            Logo.Rows.Add(Row);
            FReport.RegisterData(DSet, "Logo");
        }

        /// <summary>
        /// The FormPass dialog must return OK first. Then, when design is admin-only, only the user
        /// code "admin" (compared case-insensitively) may open the designer.
        /// </summary>
        private void btnDesign_Click(object sender, EventArgs e)
        {
            FormPass frmPass = new FormPass(CGlobalValue.User_Code, ReportFileName);
            if (frmPass.ShowDialog() != DialogResult.OK)
                return;

            if (DesignOnlyAdmin && CGlobalValue.User_Code.ToLower() != @"admin")
                MessageBox.Show(
                    "کاربر کرامی!" + Environment.NewLine + "دسترسی شما به این قسمت محدود شده است. برای اعمال تغییر در چاپ، به مدیر سیستم اطلاع دهید.",
                    "خطای دسترسی", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                DesignReport();
        }

        /// <summary>
        /// Casts the list position directly to UIStyle, so the combo items must stay in the same
        /// order as the enum values. The global Config.UIStyle also drives the form's OnPaint
        /// colours, hence the Refresh.
        /// </summary>
        private void CmbShowType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UIStyle style = (UIStyle) CmbShowType.SelectedIndex;
            Config.UIStyle = style;
            previewControl1.UIStyle = style;
            Refresh();
        }

        /// <summary>
        /// Setting SelectedIndex to 0 raises SelectedIndexChanged and applies the first style.
        /// GetPrintParameters must run before the watermark and design checks that read its flags.
        /// </summary>
        private void FormFastReport_Load(object sender, EventArgs e)
        {
            previewControl1.RightToLeft = RightToLeft.Yes;
            CmbShowType.SelectedIndex = 0;
            GetPrintParameters();
            Config.ReportSettings.ShowPerformance = true;

            // The question is asked only for a known operation when watermarks are enabled; any
            // answer other than OK switches the form to preview-only.
            if (m_GOperID != new Guid())
                if (PrintWaterMark)
                {
                    FormQuestion frmQustion = new FormQuestion();
                    if (frmQustion.ShowDialog() != DialogResult.OK)
                        IsForPreShow = true;
                }

            // A print is recorded for each opening of a known operation that is not preview-only,
            // before PreviewReport counts prints for the watermark.
            if (m_GOperID != new Guid() && !IsForPreShow)
            {
                PrintTimes PrintTime = new PrintTimes(m_GOperID, m_OperKind, ReportFileName, GuCode);
                PrintTime.Insert();
            }

            // The design button and the extra Edit, Watermark and Close preview buttons are shown
            // to everyone unless design is admin-only, in which case only "admin" sees them.
            if (!DesignOnlyAdmin || (CGlobalValue.User_Code.ToLower() == @"admin"))
            {
                btnDesign.Visible = true;
                previewControl1.Buttons = PreviewButtons.Print | PreviewButtons.Open | PreviewButtons.Save | PreviewButtons.Email |
                                          PreviewButtons.Find | PreviewButtons.Zoom | PreviewButtons.Outline | PreviewButtons.PageSetup |
                                          PreviewButtons.Edit | PreviewButtons.Watermark | PreviewButtons.Navigator | PreviewButtons.Close;
            }
            PreviewReport();
        }

        /// <summary>
        /// The report is disposed here because the form owns it; previewControl1 is released with
        /// the form's controls.
        /// </summary>
        private void FormFastReport_FormClosed(object sender, FormClosedEventArgs e)
        {
            FReport.Dispose();
        }

        /// <summary>
        /// Fills the whole client area with a colour chosen by the global style, falling back to
        /// ControlDark. It then draws a half-transparent white ellipse 220 pixels high, reaching
        /// 300 pixels past each side; at width 944 the ellipse rectangle spans x = -300 to 1244.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Color color = SystemColors.ControlDark;
            switch (Config.UIStyle)
            {
                case UIStyle.Default:
                case UIStyle.VisualStudio2005:
                    color = Color.FromArgb(150, 180, 224);
                    break;
                case UIStyle.Office2007Silver:
                    color = Color.FromArgb(156, 160, 167);
                    break;
                case UIStyle.Office2007Black:
                case UIStyle.VistaGlass:
                    color = Color.FromArgb(84, 84, 84);
                    break;
            }
            using (Brush brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, ClientRectangle);
            }
            using (Brush brush = new SolidBrush(Color.FromArgb(128, Color.White)))
            {
                g.FillEllipse(brush, new Rectangle(-300, -50, ClientRectangle.Width + 600, 220));
            }
        }

        /// <summary>
        /// Exports the prepared report to PDF and passes the file, the fax number and the stored
        /// operation fields to FormFaxInfo, which is shown modally.
        /// </summary>
        private void btnSendFax_Click(object sender, EventArgs e)
        {
            if (FReport.IsRunning)
                return;
            SendFaxEntity FaxEntity = new SendFaxEntity();
            FaxEntity.FaxFileName = ExportToPDF();
            FaxEntity.FaxNumber = m_FaxNumber;
            FaxEntity.FaxSubject = m_FaxSubject;
            FaxEntity.FinancialYear = m_FinancialYear;
            FaxEntity.GCustomerID = m_GCustomerID;
            FaxEntity.GOperID = m_GOperID;
            FaxEntity.OperKind = m_OperKind;
            FaxEntity.GuCode = CGlobalValue.GuCode;
            FormFaxInfo Info = new FormFaxInfo(FaxEntity);
            Info.ShowDialog();
        }

        /// <summary>
        /// Returns without action for an empty number. It connects to the fax server on the local
        /// machine, disconnects in finally even if sending throws, and logs either the success or
        /// the error, which is also shown to the user.
        /// </summary>
        private void SendFax(string FaxNumber, string RecipientName, string Subject, string PDFFileName)
        {
            if (FaxNumber == "") return;

            try
            {
                FAXCOMLib.FaxServer faxServer = new FAXCOMLib.FaxServerClass();
                faxServer.Connect(Environment.MachineName);
                try
                {
                    var faxDoc = (FAXCOMLib.FaxDoc)faxServer.CreateDocument(PDFFileName);
                    faxDoc.RecipientName = RecipientName;
                    faxDoc.FaxNumber = FaxNumber;
                    faxDoc.CoverpageSubject = Subject;
                    faxDoc.DisplayName = Subject;
                    faxDoc.RecipientTitle = Subject;
                    faxDoc.Tsid = Subject;
                    faxDoc.Send();
                }
                finally
                {
                    faxServer.Disconnect();
                }
                Logger.SaveReportLog(SendType.Fax, RecipientName + @"--" + FaxNumber, Subject,
                    ExecutiveResult.Succeed, DateTime.Now, @"فکس ارسال شد.");
            }
            catch (Exception exc)
            {
                Logger.SaveReportLog(SendType.Fax, RecipientName + @"--" + FaxNumber, Subject,
                    ExecutiveResult.Failed, DateTime.Now, exc.Message);
                MessageBox.Show(exc.Message, @"خطا در  ارسال فكس ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Exports the report pages as JPG and hands the returned name and the stored operation
        /// fields to FormMailInfo, which is shown modally.
        /// </summary>
        private void btnEmail_Click(object sender, EventArgs e)
        {
            if (FReport.IsRunning)
                return;
            SendMailEntity MailEntity = new SendMailEntity();
            MailEntity.MailFileName = ExportToJpg();
            MailEntity.MailSubject = m_FaxSubject;
            MailEntity.FinancialYear = m_FinancialYear;
            MailEntity.GCustomerID = m_GCustomerID;
            MailEntity.GOperID = m_GOperID;
            MailEntity.OperKind = m_OperKind;
            MailEntity.GuCode = CGlobalValue.GuCode;
            FormMailInfo Info = new FormMailInfo(MailEntity);
            Info.ShowDialog();
        }

        /// <summary>
        /// Names the file tmpMail plus a number below 10000 padded to four digits; for example, 37
        /// gives C:\EmailPDF\tmpMail0037.pdf. An existing file with the same name is overwritten by
        /// FileInfo.Create.
        /// </summary>
        private string ExportToPDF()
        {
            DirectoryInfo di = new DirectoryInfo(@"C:\EmailPDF");
            if (!di.Exists)
            {
                di.Create();
            }
            Random rnd = new Random();
            rnd.Next(10000);
            string FileName = di + @"\tmpMail" + rnd.Next(10000).ToString().PadLeft(4, '0') + @".pdf";
            FileInfo fi = new FileInfo(FileName);
            using (Stream s = fi.Create())
            {
                PDFExport pdfExport = new PDFExport();
                // Exports the report currently shown in the preview control, so the PDF matches
                // what the user sees.
                pdfExport.Export(previewControl1.Report, s);
            }
            return FileName;
        }

        private string ExportToJpg()
        {
            DirectoryInfo di = new DirectoryInfo(@"C:\EmailJPG");
            if (!di.Exists)
            {
                di.Create();
            }
            Random rnd = new Random();
            rnd.Next(10000);
            // The returned name does not include the ".jpg" that is appended only for the export
            // call.
            string FileName = di + @"\tmpMail" + rnd.Next(10000).ToString().PadLeft(4, '0');
            ImageExport imageExport = new ImageExport();
            imageExport.Export(previewControl1.Report, FileName + ".jpg");
            return FileName;
        }

        /// <summary>
        /// SmtpClient is created without a host, so the server settings come from the application
        /// configuration. Disposing the message also disposes the attachment. Success and failure
        /// are both logged, and a failure is also shown to the user.
        /// </summary>
        public static void SendEmail(string to, string Bcc, string subject, string body, string AttachmentAddress,
            string SenderEmailAddress)
        {
            try
            {
                using (MailMessage msg = new MailMessage())
                {
                    msg.To.Add(to);
                    msg.Subject = subject;

                    Attachment data = new Attachment(AttachmentAddress);
                    msg.Attachments.Add(data);

                    msg.Body = body;
                    msg.IsBodyHtml = false;

                    MailAddress FromAddress = new MailAddress(SenderEmailAddress);
                    msg.From = FromAddress;
                    using (SmtpClient smtp = new SmtpClient())
                    {
                        smtp.Send(msg);
                    }
                    Logger.SaveReportLog(SendType.Email, to, subject, ExecutiveResult.Succeed, DateTime.Now, "ایمیل ارسال شد.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ارسال ایمیل با مشکل مواجه شد" + Environment.NewLine + ex.Message, @"اخطار",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.SaveReportLog(SendType.Email, to, subject, ExecutiveResult.Failed, DateTime.Now, ex.Message);
            }
        }

        /// <summary>
        /// KeyPreview is on, so Escape closes the form even while the preview control has focus.
        /// </summary>
        private void FormFastReport_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                btnExit_Click(null, null);
        }
    }
}
