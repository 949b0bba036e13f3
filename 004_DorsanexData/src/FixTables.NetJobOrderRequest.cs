
/*
 * Moves job-order request rows from integer links to GUID links for both the job order and the
 * request, copying each GUID from the parent table before the integer column goes. It then
 * redefines the insert and update procedures on those keys and builds a view that adds the request
 * number, hour and date. Each statement runs as its own command, so later statements see the
 * columns that earlier ones add.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void usp_NetJobOrderRequest()
        {
            // The GUID column is added first and takes each existing row's job order from the
            // integer link (a link already set is kept); only then is the integer link dropped.
            string query = " ALTER TABLE [dbo].[NetJobOrderRequest] ADD GNetJobOrderID uniqueidentifier ";
            this.ExecuteCommand(query);
            // The correlated subquery yields NULL when no job order has that integer ID, leaving
            // the row unlinked. If two job orders shared the ID, the subquery would return more
            // than one value and the whole UPDATE would fail.
            query = " UPDATE [dbo].[NetJobOrderRequest] SET GNetJobOrderID = ISNULL(GNetJobOrderID, (SELECT J.GNetJobOrderID FROM [dbo].[NetJobOrder] AS J WHERE J.NetJobOrderID = NetJobOrderRequest.NetJobOrderID)) ";
            this.ExecuteCommand(query);
            query = " ALTER TABLE [dbo].[NetJobOrderRequest] DROP COLUMN NetJobOrderID ";
            this.ExecuteCommand(query);
            // Same add, copy and drop for the request link.
            query = " ALTER TABLE [dbo].[NetJobOrderRequest] ADD GNetRequestID uniqueidentifier ";
            this.ExecuteCommand(query);
            // Same behaviour for requests: a request ID with no match leaves GNetRequestID NULL,
            // and a duplicated ID makes the UPDATE fail.
            query = " UPDATE [dbo].[NetJobOrderRequest] SET GNetRequestID = ISNULL(GNetRequestID, (SELECT R.GNetRequestID FROM [dbo].[NetRequest] AS R WHERE R.NetRequestID = NetJobOrderRequest.NetRequestID)) ";
            this.ExecuteCommand(query);
            query = " ALTER TABLE [dbo].[NetJobOrderRequest] DROP COLUMN NetRequestID ";
            this.ExecuteCommand(query);

            // Must already exist for ALTER to succeed. Phone is capped at 50 characters; the new
            // row key is generated here and returned as column id.
            query = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderRequestInsert] (
	                            @GNetJobOrderID uniqueidentifier,
	                            @GNetRequestID uniqueidentifier,
	                            @Phone nvarchar(50)
                            )
                            AS
                            SET NOCOUNT ON
                            Declare @GNetJobOrderRequestID uniqueidentifier
                            Set @GNetJobOrderRequestID = newid()
                            INSERT INTO [NetJobOrderRequest] (
	                            GNetJobOrderRequestID,
	                            [GNetJobOrderID],
	                            [GNetRequestID],
	                            [Phone]
                            ) VALUES (
	                            @GNetJobOrderRequestID,
	                            @GNetJobOrderID,
	                            @GNetRequestID,
	                            @Phone
                            )
                            SELECT @GNetJobOrderRequestID AS id "; ;
            this.ExecuteCommand(query);

            // Replaces the job order, request and phone of the row with the given key; no matching
            // row means no change.
            query = @"ALTER PROCEDURE [dbo].[usp_NetJobOrderRequestUpdate] (
	                        @GNetJobOrderRequestID uniqueidentifier,
	                        @GNetJobOrderID uniqueidentifier,
	                        @GNetRequestID uniqueidentifier,
	                        @Phone nvarchar(50)
                        )
                        AS
                        SET NOCOUNT ON
                        UPDATE
	                        [NetJobOrderRequest]
                        SET
	                        [GNetJobOrderID] = @GNetJobOrderID,
	                        [GNetRequestID] = @GNetRequestID,
	                        [Phone] = @Phone
                        WHERE
	                        [GNetJobOrderRequestID] = @GNetJobOrderRequestID "; ;
            this.ExecuteCommand(query);

            // Stub so the ALTER VIEW below has a view to replace.
            query = @"CREATE VIEW [dbo].[View_NetJobOrderRequest]
                        AS
                        Select 1 AS Id  ";
            this.ExecuteCommand(query);

            // Only the request is joined, by an inner join, so a row whose GNetRequestID is NULL
            // or unmatched is left out. The job-order link is shown as a bare GUID without a join.
            query = @"ALTER VIEW [dbo].[View_NetJobOrderRequest]
                            AS
                            SELECT        dbo.NetJobOrderRequest.NetJobOrderRequestID, dbo.NetJobOrderRequest.Phone, dbo.NetJobOrderRequest.GNetJobOrderRequestID, dbo.NetJobOrderRequest.GCompanyID,
                                                     dbo.NetJobOrderRequest.GNetJobOrderID, dbo.NetJobOrderRequest.GNetRequestID, dbo.NetRequest.NetRequestNo, dbo.NetRequest.NetRequestHour, dbo.NetRequest.NetRequestDate
                            FROM            dbo.NetJobOrderRequest INNER JOIN
                                                     dbo.NetRequest ON dbo.NetJobOrderRequest.GNetRequestID = dbo.NetRequest.GNetRequestID ";
            this.ExecuteCommand(query);
        }


    }
}
