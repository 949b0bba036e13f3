using System;
using System.Globalization;

namespace DORSANEX.CommonLibrary
{
    /// <summary>Shared helpers and session values of the back office (dates are Shamsi text yyyy/MM/dd).</summary>
    public static class AHelper
    {
        static readonly PersianCalendar Pc = new PersianCalendar();

        /// <summary>Puts the sub-details that user code @GuCode may see into #Sdtl (dbo.SubDetailGroup); queries start with it.</summary>
        public const string SdtlCond = "SELECT * INTO #Sdtl FROM dbo.SubDetailGroup(@GuCode)\n";

        /// <summary>Config.LocalPrintFile: report files are read from disk only, not refreshed from ReportFile.</summary>
        public static bool LocalPrintFile;

        /// <summary>Edition of the running program, set at start.</summary>
        public static Aplus SystemType;

        /// <summary>Connection of the session's company database, set at start; the fallback of DorsanexConnectionManager.</summary>
        public static System.Data.SqlClient.SqlConnection SqlCon;

        /// <summary>GuCode of the logged-in user, set at start.</summary>
        public static Guid GuCode;

        /// <summary>Financial year of the session, set at start.</summary>
        public static int FinancialYear;

        /// <summary>When set, '+' typed in a number box of the forms stands for three zeros.</summary>
        public static bool Changekey;

        /// <summary>Shows the grid's group-by box, so the user can group its rows by a column.</summary>
        public static void Grouping(Janus.Windows.GridEX.GridEX grid)
        {
            grid.GroupByBoxVisible = true;
        }

        /// <summary>Lays a grid out right to left for its Farsi captions and data.</summary>
        public static void FarsiBuilt(Janus.Windows.GridEX.GridEX grid)
        {
            grid.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        }

        /// <summary>FarsiBuilt for a grid whose columns were just retrieved from its data.</summary>
        public static void FarsiBuilts(Janus.Windows.GridEX.GridEX grid)
        {
            FarsiBuilt(grid);
        }

        /// <summary>Opens the help file beside the program at the topic of a form's access code (its Tag).</summary>
        public static void Help(object tag)
        {
            System.Windows.Forms.Help.ShowHelp(null, System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Help.chm"),
                System.Windows.Forms.HelpNavigator.Topic, Convert.ToString(tag) + ".htm");
        }

        public static string ToShamsi(DateTime date)
        {
            return string.Format("{0:0000}/{1:00}/{2:00}", Pc.GetYear(date), Pc.GetMonth(date), Pc.GetDayOfMonth(date));
        }

        public static string ToShamsiDateTime(DateTime date)
        {
            return ToShamsi(date) + date.ToString(" HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static DateTime ToMiladi(string shamsi)
        {
            string[] p = shamsi.Trim().Split('/', '-');
            return Pc.ToDateTime(int.Parse(p[0]), int.Parse(p[1]), int.Parse(p[2]), 0, 0, 0, 0);
        }
    }
}
