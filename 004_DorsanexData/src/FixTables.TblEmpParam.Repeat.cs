/*
 * Applies a fixed sequence of schema changes to dbo.tblEmpParam, one SQL statement at a time, by
 * passing each to ExecuteCommand. A single Query variable is overwritten at each step. The order
 * matters: the columns must exist before the procedures that reference them are altered, and the
 * primary key must be dropped before it is re-created under the same name.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void Alter_TblEmpParam()
        {

            string Query;

            // NOT NULL with a DEFAULT lets the column be added to a table that already has rows,
            // and every existing row receives 0.
            Query = "ALTER TABLE dbo.tblEmpParam ADD MinMazaya decimal(18, 0) NOT NULL CONSTRAINT DF_tblEmpParam_MinMazaya DEFAULT 0";
            ExecuteCommand(Query);

            // Existing rows receive 7, as do later inserts that omit this column.
            Query = "ALTER TABLE dbo.tblEmpParam ADD MoafiatZarib int NOT NULL CONSTRAINT DF_tblEmpParam_MoafiatZarib DEFAULT 7";
            ExecuteCommand(Query);

            // Dropping the key first frees the name PK_tblEmpParam for reuse in the next step,
            // because adding a constraint under a name that is still in use fails.
            Query = "ALTER TABLE dbo.tblEmpParam DROP CONSTRAINT PK_tblEmpParam";
            ExecuteCommand(Query);

            // The key is clustered on GEmpParamID alone, so rows are physically ordered by that
            // uniqueidentifier. Because IGNORE_DUP_KEY is OFF, duplicate IDs are rejected rather
            // than silently skipped.
            Query = "ALTER TABLE dbo.tblEmpParam ADD CONSTRAINT\r\n\tPK_tblEmpParam PRIMARY KEY CLUSTERED\r\n\t(\r\n\tGEmpParamID\r\n\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]";
            ExecuteCommand(Query);

            // The procedure generates the key itself with NEWID() and returns it as a one-row
            // result. Callers must now pass @MinMazaya and @MoafiatZarib, because neither
            // parameter has a default.
            Query = "ALTER PROCEDURE [dbo].[usp_EmpParamInsert]\r\n(\r\n    @name nvarchar(35),\r\n    @bime numeric(1, 0),\r\n    @maliat numeric(1, 0),\r\n    @md_dar numeric(5, 2),\r\n    @saati numeric(1, 0),\r\n    @kargar numeric(5, 2),\r\n    @karfar numeric(5, 2),\r\n    @bikary numeric(5, 2),\r\n    @maxbime numeric(12, 2),\r\n    @MinMazaya decimal(18, 0),\r\n    @f_bime varchar(15),\r\n    @f_nonbime varchar(15),\r\n    @moafiat numeric(5, 2),\r\n    @Moafiat2_7 bit,\r\n    @MoafiatZarib int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE\t@GEmpParamID uniqueidentifier\r\nSET @GEmpParamID = NEWID()\r\nINSERT INTO [tblEmpParam] (\r\n    [GEmpParamID],\r\n    [name],\r\n    [bime],\r\n    [maliat],\r\n    [md_dar],\r\n    [saati],\r\n    [kargar],\r\n    [karfar],\r\n    [bikary],\r\n    [maxbime],\r\n    [MinMazaya],\r\n    [f_bime],\r\n    [f_nonbime],\r\n    [moafiat],\r\n    [Moafiat2_7],\r\n    [MoafiatZarib]\r\n) VALUES (\r\n    @GEmpParamID,\r\n    @name,\r\n    @bime,\r\n    @maliat,\r\n    @md_dar,\r\n    @saati,\r\n    @kargar,\r\n    @karfar,\r\n    @bikary,\r\n    @maxbime,\r\n    @MinMazaya,\r\n    @f_bime,\r\n    @f_nonbime,\r\n    @moafiat,\r\n    @Moafiat2_7,\r\n    @MoafiatZarib\r\n)\r\nSELECT @GEmpParamID AS GEmpParamID";
            ExecuteCommand(Query);

            // Overwrites every column of the row matched by @GEmpParamID. An ID that matches no
            // row changes nothing and raises no error.
            Query = "ALTER PROCEDURE [dbo].[usp_EmpParamUpdate]\r\n(\r\n    @GEmpParamID uniqueidentifier,\r\n    @name nvarchar(35),\r\n    @bime numeric(1, 0),\r\n    @maliat numeric(1, 0),\r\n    @md_dar numeric(5, 2),\r\n    @saati numeric(1, 0),\r\n    @kargar numeric(5, 2),\r\n    @karfar numeric(5, 2),\r\n    @bikary numeric(5, 2),\r\n    @maxbime numeric(12, 2),\r\n    @MinMazaya decimal(18, 0),\r\n    @f_bime varchar(15),\r\n    @f_nonbime varchar(15),\r\n    @moafiat numeric(5, 2),\r\n    @Moafiat2_7 bit,\r\n    @MoafiatZarib int\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n    [tblEmpParam]\r\nSET\r\n    [name] = @name,\r\n    [bime] = @bime,\r\n    [maliat] = @maliat,\r\n    [md_dar] = @md_dar,\r\n    [saati] = @saati,\r\n    [kargar] = @kargar,\r\n    [karfar] = @karfar,\r\n    [bikary] = @bikary,\r\n    [maxbime] = @maxbime,\r\n    [MinMazaya] = @MinMazaya,\r\n    [f_bime] = @f_bime,\r\n    [f_nonbime] = @f_nonbime,\r\n    [moafiat] = @moafiat,\r\n    Moafiat2_7 = @Moafiat2_7,\r\n    MoafiatZarib = @MoafiatZarib\r\nWHERE\r\n    [GEmpParamID] = @GEmpParamID";
            ExecuteCommand(Query);
        }
    }
}
