/*
 * Seeds CRMActivityStatus with six rows, codes 1 through 6, sending each INSERT in its own
 * ExecuteCommand call.
 */
namespace Dorsanex.Data {
    public partial class FixTables {
        private void CRMActivityStatus() {
            // These codes are what View_CRMActivity inner-joins on CRMActivityStatusCode; an
            // activity whose code is not in this table drops out of the view and out of every
            // select procedure built on it.
            string commandText = @"INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (1, N'شروع نشده')";
            ExecuteCommand(commandText);

            commandText = @"INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (2, N'درحال انجام')";
            ExecuteCommand(commandText);

            commandText = @"INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (3, N'تمام شده')";
            ExecuteCommand(commandText);

            commandText = @"INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (4, N'مسدود شده')";
            ExecuteCommand(commandText);

            commandText = @"INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (5, N'مشاهده شده')";
            ExecuteCommand(commandText);

            commandText = @"INSERT INTO CRMActivityStatus (CRMActivityStatusCode, CRMActivityStatusName) VALUES (6, N'تائید شده')";
            ExecuteCommand(commandText);
        }
    }
}
