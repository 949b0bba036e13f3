/*
 * Installs one AFTER DELETE trigger on each of eighteen tables in a SQL Server database by sending
 * a separate CREATE TRIGGER script for each table through ExecuteCommand. Every trigger body only
 * runs a single-row SELECT against tblCustomer and changes no data. The scripts share one string
 * variable, and no trigger refers to another, so their order carries no dependency.
 */
using Dorsanex.Core.Security;
using Dorsanex.Core;
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Reuses one Script variable, overwriting it before each ExecuteCommand call. Each trigger
        /// is named after its table with a "_D" suffix, so tblSanad gets tblSanad_D.
        /// </summary>
        void Create_Trigger_Delete()
        {
            // An AFTER DELETE trigger fires once per DELETE statement, after the rows are removed,
            // even when the statement removes zero rows. The body returns the constant 1 for at
            // most one tblCustomer row, whichever table the trigger sits on.
            string Script = "CREATE TRIGGER [dbo].[tblCustomer_D] ON [dbo].[tblCustomer]\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            // Each script is sent alone because SQL Server requires CREATE TRIGGER to be the only
            // statement in its batch, so joining two trigger scripts into one string would be
            // rejected.
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[DaryaftDetail_D] ON [dbo].[DaryaftDetail]\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[OtherCostStock_D] ON [dbo].[OtherCostStock]\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[PardakhtDetail_D] ON [dbo].[PardakhtDetail]\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            // From here the table name after [dbo]. is written without brackets. This still
            // resolves because these names contain no spaces or reserved words.
            Script = "CREATE TRIGGER [dbo].[SaleFactorDetail_D] ON [dbo].SaleFactorDetail\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[SaleFactorDetailElement_D] ON [dbo].SaleFactorDetailElement\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[SaleFactorElement_D] ON [dbo].SaleFactorElement\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[SaleFactorMaster_D] ON [dbo].SaleFactorMaster\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[SaleFactorToVisitor_D] ON [dbo].SaleFactorToVisitor\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[tblChkd_D] ON [dbo].tblChkd\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[tblDaryaft_D] ON [dbo].tblDaryaft\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[tblOrderStock_D] ON [dbo].tblOrderStock\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[tblOrderStockItems_D] ON [dbo].tblOrderStockItems\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[tblPardakht_D] ON [dbo].tblPardakht\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[tblReceiptStock_D] ON [dbo].tblReceiptStock\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[tblReceiptStockItem_D] ON [dbo].tblReceiptStockItem\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[tblSanad_D] ON [dbo].tblSanad\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            ExecuteCommand(Script);

            Script = "CREATE TRIGGER [dbo].[tblSanadrad_D] ON [dbo].tblSanadrad\r\n" +
"AFTER DELETE\r\n" +
"AS\r\n" +
"BEGIN\r\n" +
"	SELECT TOP 1  1 FROM tblCustomer\r\n" +
"END";
            // Plain CREATE, not CREATE OR ALTER, is used throughout, so SQL Server raises an error
            // for any trigger name that already exists instead of replacing it.
            ExecuteCommand(Script);
        }
    }
}
