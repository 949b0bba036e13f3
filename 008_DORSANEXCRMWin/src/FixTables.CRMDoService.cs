/*
 * Moves each service order's link from a whole reception to a single reception detail row, then
 * rebuilds the order numbering and the four stored procedures that read and write the table. The
 * method sends a fixed series of SQL batches through ExecuteCommand, reusing one string variable
 * for each step. The order matters. The copy step needs the old reception column, so it runs
 * before the drop. The unique index can only be built once duplicate numbers are gone. The
 * procedures reference only the new detail column, so they are altered last.
 */
using System.Windows.Forms;
using DORSANEX.CommonLibrary;
using DORSANEX.CRMDAL;
using DORSANEX.CRM.Win.Properties;
using System.Data.OleDb;
using Janus.Windows.GridEX;
using System.Data.SqlClient;

namespace DORSANEX.CRM.Win
{
    public partial class FixTables
    {
        private void CRMDoService()
        {
            string commandString;
            // The new column is nullable, so every existing order starts with NULL. The copy step
            // below relies on this: its WHERE fills only rows that are still NULL.
            commandString = "ALTER TABLE dbo.CRMDoService ADD GCRMReceptionDetailID uniqueidentifier";
            ExecuteCommand(commandString);
            // Each existing order takes a detail row of its old reception before the reception
            // column is dropped (only while that column exists, and only orders with no detail
            // link yet). Orders whose reception has no detail rows keep NULL.
            commandString = @"IF COL_LENGTH('dbo.CRMDoService', 'GCRMReceptionID') IS NOT NULL
EXEC('UPDATE dbo.CRMDoService SET GCRMReceptionDetailID = (SELECT TOP 1 D.GCRMReceptionDetailID FROM dbo.CRMReceptionDetail AS D WHERE D.GCRMReceptionID = CRMDoService.GCRMReceptionID ORDER BY D.GCRMReceptionDetailID) WHERE GCRMReceptionDetailID IS NULL')";
            // The UPDATE sits inside EXEC. SQL Server then resolves the GCRMReceptionID name only
            // when the dynamic string runs, so the batch still compiles after that column has been
            // dropped. The ORDER BY makes the choice repeatable: it picks the lowest detail ID by
            // uniqueidentifier ordering, not the first detail that was entered.
            ExecuteCommand(commandString);
            commandString = "ALTER TABLE dbo.CRMDoService DROP COLUMN GCRMReceptionID";
            // From here on, an order reaches its reception only through CRMReceptionDetail, and
            // all four procedures below join that way.
            ExecuteCommand(commandString);
            // Runs only when some AccYear has a repeated CRMDoServiceNo. In that case every order
            // is renumbered, not just the repeated ones. Numbering restarts at 1 for each year and
            // follows date, then old number, then internal ID, padded to six digits. Example: the
            // seventh order of a year gets RIGHT('000000' + '7', 6), which is '000007'.
            commandString = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[CRMDoService] GROUP BY AccYear, CRMDoServiceNo HAVING COUNT(*) > 1)
BEGIN
	UPDATE CRMDoService SET [CRMDoServiceNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM CRMDoService INNER JOIN (
		SELECT GCRMDoServiceID, ROW_NUMBER() OVER (PARTITION BY AccYear ORDER BY CRMDoServiceDate, CRMDoServiceNo, CRMDoServiceID) AS NID
		FROM CRMDoService) AS PPT ON CRMDoService.GCRMDoServiceID = PPT.GCRMDoServiceID
END";
            ExecuteCommand(commandString);
            // The pair (CRMDoServiceNo, AccYear) becomes unique. Creating the index fails if any
            // pair is still repeated, which is why the renumbering runs first. With IGNORE_DUP_KEY
            // OFF, a later insert or update that repeats a pair raises an error instead of being
            // silently skipped.
            commandString = @"CREATE UNIQUE NONCLUSTERED INDEX IX_CRMDoServiceNo ON dbo.CRMDoService
	(
	CRMDoServiceNo,
	AccYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(commandString);
            // ALTER PROCEDURE requires the procedure to already exist. The insert now takes a
            // reception detail ID instead of a reception ID. It creates the row key itself with
            // NEWID and returns it as a one-row result set in the GCRMDoServiceID column. SET
            // NOCOUNT ON keeps the insert's row-count message out of the results the caller reads.
            commandString = @"ALTER PROCEDURE [dbo].[usp_CRMDoServiceInsert] 
(
    @CRMDoServiceNo nvarchar(50),
    @CRMDoServiceDate nvarchar(10),
    @GCRMReceptionDetailID uniqueidentifier,
    @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @CRMDoServiceStatusCode tinyint,
    @CRMDoServiceDesc nvarchar(150),
    @GOperatorID uniqueidentifier,
    @GCRMFactorServiceID uniqueidentifier,
    @AccYear int,
    @GCompanyID uniqueidentifier,
    @GCreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10),
    @GOkBy uniqueidentifier,
    @OkDate nvarchar(10),
    @CRMDoServiceDescript1 nvarchar(1000),
    @CRMDoServiceDescript2 nvarchar(1000),
    @CRMDoServiceDescript3 nvarchar(1000),
    @CRMDoServiceDescript4 nvarchar(1000),
    @CRMDoServiceDescript5 nvarchar(1000)
)
AS
        
SET NOCOUNT ON
        
DECLARE @GCRMDoServiceID uniqueidentifier
SET @GCRMDoServiceID = NEWID()
        
INSERT INTO [CRMDoService] (
    [GCRMDoServiceID],
    [CRMDoServiceNo],
    [CRMDoServiceDate],
    [GCRMReceptionDetailID],
    [GBranchID],
    [GCustomerID],
    [CRMDoServiceStatusCode],
    [CRMDoServiceDesc],
    [GOperatorID],
    [GCRMFactorServiceID],
    [AccYear],
    [GCompanyID],
    [GCreatedBy],
    [CreatedDate],
    [GLastUpdatedBy],
    [LastUpdatedDate],
    [GOkBy],
    [OkDate],
    [CRMDoServiceDescript1],
    [CRMDoServiceDescript2],
    [CRMDoServiceDescript3],
    [CRMDoServiceDescript4],
    [CRMDoServiceDescript5]
) VALUES (
    @GCRMDoServiceID,
    @CRMDoServiceNo,
    @CRMDoServiceDate,
    @GCRMReceptionDetailID,
    @GBranchID,
    @GCustomerID,
    @CRMDoServiceStatusCode,
    @CRMDoServiceDesc,
    @GOperatorID,
    @GCRMFactorServiceID,
    @AccYear,
    @GCompanyID,
    @GCreatedBy,
    @CreatedDate,
    @GLastUpdatedBy,
    @LastUpdatedDate,
    @GOkBy,
    @OkDate,
    @CRMDoServiceDescript1,
    @CRMDoServiceDescript2,
    @CRMDoServiceDescript3,
    @CRMDoServiceDescript4,
    @CRMDoServiceDescript5
)
        
SELECT @GCRMDoServiceID AS GCRMDoServiceID";
            ExecuteCommand(commandString);
            // The procedure starts with a LEFT OUTER JOIN to TUA_User, so a missing creator leaves
            // CreatedByName NULL. A row comes back only when the reception detail, reception,
            // branch and operator all match. Item, approver, last editor and customer are optional.
            commandString = @"ALTER PROCEDURE [dbo].[usp_CRMDoServiceSelect] 
(
@GCRMDoServiceID uniqueidentifier
)
AS
        
SET NOCOUNT ON
        
SELECT dbo.CRMDoService.CRMDoServiceID, dbo.CRMDoService.GCRMDoServiceID, dbo.CRMDoService.CRMDoServiceNo, dbo.CRMDoService.CRMDoServiceDate, 
    dbo.CRMDoService.GCRMReceptionDetailID, dbo.CRMDoService.GBranchID, dbo.CRMDoService.GCustomerID, dbo.CRMDoService.CRMDoServiceStatusCode, 
    dbo.CRMDoService.CRMDoServiceDesc, dbo.CRMDoService.GOperatorID, dbo.CRMDoService.GCRMFactorServiceID, dbo.CRMDoService.AccYear, 
    dbo.CRMDoService.GCompanyID, dbo.CRMDoService.GCreatedBy, dbo.CRMDoService.CreatedDate, dbo.CRMDoService.GLastUpdatedBy, 
    dbo.CRMDoService.LastUpdatedDate, dbo.CRMDoService.GOkBy, dbo.CRMDoService.OkDate, dbo.CRMDoService.CRMDoServiceDescript1, 
    dbo.CRMDoService.CRMDoServiceDescript2, dbo.CRMDoService.CRMDoServiceDescript3, dbo.CRMDoService.CRMDoServiceDescript4, dbo.CRMReceptionDetail.GSerialID,
    dbo.CRMDoService.CRMDoServiceDescript5, dbo.View_Operators.GSubDetailID, dbo.View_Operators.OperatorTypeName, dbo.View_Operators.OperatorCode, 
    dbo.View_Operators.OperatorName, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkByName, 
    dbo.Branches.BranchCode, dbo.Branches.BranchName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.CRMReception.CRMReceptionNo, dbo.CRMReceptionDetail.GKalaID,
    dbo.CRMReception.CRMReceptionDate, dbo.CRMReception.CRMReceptionAtf, dbo.CRMReceptionDetail.SerialNo, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1
FROM  dbo.CRMDoService LEFT OUTER JOIN 
    dbo.TUA_User ON dbo.TUA_User.GuCode = dbo.CRMDoService.GCreatedBy INNER JOIN
    dbo.CRMReceptionDetail ON dbo.CRMDoService.GCRMReceptionDetailID = dbo.CRMReceptionDetail.GCRMReceptionDetailID INNER JOIN
    dbo.CRMReception ON dbo.CRMReception.GCRMReceptionID = dbo.CRMReceptionDetail.GCRMReceptionID INNER JOIN
    dbo.Branches ON dbo.CRMDoService.GBranchID = dbo.Branches.GBranchId INNER JOIN
    dbo.View_Operators ON dbo.CRMDoService.GOperatorID = dbo.View_Operators.GOperatorID LEFT OUTER JOIN
    dbo.tblKala ON dbo.tblKala.GKalaID = dbo.CRMReceptionDetail.GKalaID LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON dbo.CRMDoService.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON dbo.CRMDoService.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.CRMDoService.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE  [GCRMDoServiceID] = @GCRMDoServiceID";
            // The list procedure filters by year and, optionally, by reception. Passing NULL for
            // @GCRMReceptionID returns every order of that AccYear. A reception filter matches
            // through the detail row's parent reception, so it returns orders for any detail of
            // that reception. Its inner joins on detail, reception, branch and operator drop any
            // order whose GCRMReceptionDetailID is still NULL after the copy step, since NULL
            // never matches a join. The creator join is a LEFT join placed at the end, so a
            // missing creator leaves CreatedByName NULL without removing the row.
            ExecuteCommand(commandString);
            commandString = @"ALTER PROCEDURE [dbo].[usp_CRMDoServiceSelectAll] 
(
    @AccYear int, 
    @GCRMReceptionID uniqueidentifier
)
AS
        
SET NOCOUNT ON
        
SELECT dbo.CRMDoService.CRMDoServiceID, dbo.CRMDoService.GCRMDoServiceID, dbo.CRMDoService.CRMDoServiceNo, dbo.CRMDoService.CRMDoServiceDate, 
    dbo.CRMDoService.GCRMReceptionDetailID, dbo.CRMDoService.GBranchID, dbo.CRMDoService.GCustomerID, dbo.CRMDoService.CRMDoServiceStatusCode, 
    dbo.CRMDoService.CRMDoServiceDesc, dbo.CRMDoService.GOperatorID, dbo.CRMDoService.GCRMFactorServiceID, dbo.CRMDoService.AccYear, 
    dbo.CRMDoService.GCompanyID, dbo.CRMDoService.GCreatedBy, dbo.CRMDoService.CreatedDate, dbo.CRMDoService.GLastUpdatedBy, 
    dbo.CRMDoService.LastUpdatedDate, dbo.CRMDoService.GOkBy, dbo.CRMDoService.OkDate, dbo.CRMDoService.CRMDoServiceDescript1, 
    dbo.CRMDoService.CRMDoServiceDescript2, dbo.CRMDoService.CRMDoServiceDescript3, dbo.CRMDoService.CRMDoServiceDescript4, dbo.CRMReceptionDetail.GSerialID,
    dbo.CRMDoService.CRMDoServiceDescript5, dbo.View_Operators.GSubDetailID, dbo.View_Operators.OperatorTypeName, dbo.View_Operators.OperatorCode, 
    dbo.View_Operators.OperatorName, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkByName, 
    dbo.Branches.BranchCode, dbo.Branches.BranchName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.CRMReception.CRMReceptionNo, dbo.CRMReceptionDetail.GKalaID,
    dbo.CRMReception.CRMReceptionDate, dbo.CRMReception.CRMReceptionAtf, dbo.CRMReceptionDetail.SerialNo, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1
FROM  dbo.CRMDoService INNER JOIN
    dbo.CRMReceptionDetail ON dbo.CRMDoService.GCRMReceptionDetailID = dbo.CRMReceptionDetail.GCRMReceptionDetailID INNER JOIN
    dbo.CRMReception ON dbo.CRMReception.GCRMReceptionID = dbo.CRMReceptionDetail.GCRMReceptionID INNER JOIN
    dbo.Branches ON dbo.CRMDoService.GBranchID = dbo.Branches.GBranchId INNER JOIN
    dbo.View_Operators ON dbo.CRMDoService.GOperatorID = dbo.View_Operators.GOperatorID LEFT OUTER JOIN
    dbo.tblKala ON dbo.tblKala.GKalaID = dbo.CRMReceptionDetail.GKalaID LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON dbo.CRMDoService.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON dbo.CRMDoService.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.CRMDoService.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN 
	dbo.TUA_User ON dbo.TUA_User.GuCode = dbo.CRMDoService.GCreatedBy 
WHERE CRMDoService.AccYear = @AccYear
    AND (CRMReception.GCRMReceptionID = @GCRMReceptionID OR @GCRMReceptionID IS NULL)";
            ExecuteCommand(commandString);
            // The update overwrites every column, including creator and created date, with
            // whatever the caller passes. A caller must therefore send back the existing values it
            // wants to keep, because a NULL argument clears that field. An unknown
            // @GCRMDoServiceID matches no row and changes nothing, with no error. Changing the
            // number or year can fail on the unique index created above.
            commandString = @"ALTER PROCEDURE [dbo].[usp_CRMDoServiceUpdate] 
(
    @GCRMDoServiceID uniqueidentifier,
    @CRMDoServiceNo nvarchar(50),
    @CRMDoServiceDate nvarchar(10),
    @GCRMReceptionDetailID uniqueidentifier,
    @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @CRMDoServiceStatusCode tinyint,
    @CRMDoServiceDesc nvarchar(150),
    @GOperatorID uniqueidentifier,
    @GCRMFactorServiceID uniqueidentifier,
    @AccYear int,
    @GCompanyID uniqueidentifier,
    @GCreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10),
    @GOkBy uniqueidentifier,
    @OkDate nvarchar(10),
    @CRMDoServiceDescript1 nvarchar(1000),
    @CRMDoServiceDescript2 nvarchar(1000),
    @CRMDoServiceDescript3 nvarchar(1000),
    @CRMDoServiceDescript4 nvarchar(1000),
    @CRMDoServiceDescript5 nvarchar(1000)
)
AS
        
SET NOCOUNT ON
        
UPDATE
    [CRMDoService]
SET
    [CRMDoServiceNo] = @CRMDoServiceNo,
    [CRMDoServiceDate] = @CRMDoServiceDate,
    [GCRMReceptionDetailID] = @GCRMReceptionDetailID,
    [GBranchID] = @GBranchID,
    [GCustomerID] = @GCustomerID,
    [CRMDoServiceStatusCode] = @CRMDoServiceStatusCode,
    [CRMDoServiceDesc] = @CRMDoServiceDesc,
    [GOperatorID] = @GOperatorID,
    [GCRMFactorServiceID] = @GCRMFactorServiceID,
    [AccYear] = @AccYear,
    [GCompanyID] = @GCompanyID,
    [GCreatedBy] = @GCreatedBy,
    [CreatedDate] = @CreatedDate,
    [GLastUpdatedBy] = @GLastUpdatedBy,
    [LastUpdatedDate] = @LastUpdatedDate,
    [GOkBy] = @GOkBy,
    [OkDate] = @OkDate,
    [CRMDoServiceDescript1] = @CRMDoServiceDescript1,
    [CRMDoServiceDescript2] = @CRMDoServiceDescript2,
    [CRMDoServiceDescript3] = @CRMDoServiceDescript3,
    [CRMDoServiceDescript4] = @CRMDoServiceDescript4,
    [CRMDoServiceDescript5] = @CRMDoServiceDescript5
WHERE
    [GCRMDoServiceID] = @GCRMDoServiceID";
            ExecuteCommand(commandString);
        }
    }
}
