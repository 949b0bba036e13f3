/*
 * Seeds the activity status list with codes 1 to 6, one command per row. View_CRMActivity joins
 * this table with INNER JOIN. As a result, an activity appears in the select procedures only when
 * its CRMActivityStatusCode matches one of these rows, so any other code hides that activity from
 * them.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {

        private void CRMActivityStatus()
        {
            string sql = "INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (1, N'شروع نشده')";
            ExecuteCommand(sql);

            sql = "INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (2, N'درحال انجام')";
            ExecuteCommand(sql);

            sql = "INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (3, N'تمام شده')";
            ExecuteCommand(sql);

            sql = "INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (4, N'مسدود شده')";
            ExecuteCommand(sql);

            sql = "INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (5, N'مشاهده شده')";
            ExecuteCommand(sql);

            sql = "INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (6, N'تائید شده')";
            ExecuteCommand(sql);
        }

    }
}
