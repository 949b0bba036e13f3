/*
 * Records and counts prints of a report in the PrintTimes table, keyed by operation id, operation
 * kind and report file name. Insert and GetCount each build a command and hand it to Run, which
 * adds the shared key parameters, executes, and closes the command's connection. An instance holds
 * only its constructor values and can call both methods repeatedly.
 */
using System;
using Dorsanex.Data;

namespace DORSANEX.FastReports
{
    /// <summary>Prints of one report for one operation, kept as rows of PrintTimes.</summary>
    public class PrintTimes
    {
        readonly Guid gOperID, guCode;
        readonly byte operKind;
        readonly string reportFileName;

        public PrintTimes(Guid GOperID, byte OperKind, string ReportFileName, Guid GuCode)
        {
            gOperID = GOperID; operKind = OperKind; reportFileName = ReportFileName; guCode = GuCode;
        }

        public void Insert()
        {
            var cmd = DorsanexConnectionManager.ConfigureCommand(null, null);
            cmd.CommandText = @"INSERT INTO PrintTimes (GOperID, OperKind, ReportFileName, GuCode, PrintDate)
VALUES (@GOperID, @OperKind, @ReportFileName, @GuCode, @PrintDate)";
            cmd.Parameters.AddWithValue("@PrintDate", DateTime.Now);
            cmd.Parameters.AddWithValue("@GuCode", guCode);
            Run(cmd, () => cmd.ExecuteNonQuery());
        }

        /// <summary>How many prints of this report are recorded for the operation.</summary>
        public int GetCount()
        {
            var cmd = DorsanexConnectionManager.ConfigureCommand(null, null);
            cmd.CommandText = "SELECT COUNT(*) FROM PrintTimes WHERE GOperID = @GOperID AND OperKind = @OperKind AND ReportFileName = @ReportFileName";
            // The filter leaves out GuCode, so prints by every user are counted, and with no
            // matching rows COUNT(*) gives 0.
            return Convert.ToInt32(Run(cmd, cmd.ExecuteScalar));
        }

        T Run<T>(System.Data.SqlClient.SqlCommand cmd, Func<T> exec)
        {
            cmd.Parameters.AddWithValue("@GOperID", gOperID);
            cmd.Parameters.AddWithValue("@OperKind", operKind);
            cmd.Parameters.AddWithValue("@ReportFileName", reportFileName);
            // An exception from exec still reaches the caller; finally only ensures the connection
            // is closed first.
            try { return exec(); }
            finally { DorsanexConnectionManager.CloseConnection(cmd.Connection, null); }
        }
    }
}
