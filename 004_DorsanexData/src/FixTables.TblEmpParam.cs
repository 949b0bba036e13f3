/*
 * Brings the tblEmpParam table and its insert and update procedures up to date by running a fixed
 * series of SQL commands through ExecuteCommand. It adds two columns, rebuilds the primary key as
 * clustered on GEmpParamID, and then rewrites both procedures to take the new columns.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    /// <summary>
    /// Class for making sure the db is at the correct version.
    /// </summary>
    public partial class FixTables
    {
        private void Alter_TblEmpParam()
        {
            // Both new columns are NOT NULL, so each needs its DEFAULT for the ALTER to succeed on
            // a table that already has rows; existing rows receive 0 and 7.
            string command = "ALTER TABLE dbo.tblEmpParam ADD MinMazaya decimal(18, 0) NOT NULL CONSTRAINT DF_tblEmpParam_MinMazaya DEFAULT 0";
            ExecuteCommand(command);

            command = "ALTER TABLE dbo.tblEmpParam ADD MoafiatZarib int NOT NULL CONSTRAINT DF_tblEmpParam_MoafiatZarib DEFAULT 7";
            ExecuteCommand(command);

            // The drop must run before the add because the new key reuses the name PK_tblEmpParam,
            // and the table has no primary key between these two commands.
            command = "ALTER TABLE dbo.tblEmpParam DROP CONSTRAINT PK_tblEmpParam";
            ExecuteCommand(command);
            command = "ALTER TABLE dbo.tblEmpParam ADD CONSTRAINT\r\n\tPK_tblEmpParam PRIMARY KEY CLUSTERED\r\n\t(\r\n\tGEmpParamID\r\n\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]";
            ExecuteCommand(command);

            // The procedures name MinMazaya and MoafiatZarib, so they are altered only after those
            // columns exist. The insert creates the row key itself with NEWID() and returns it as
            // a one-column result named GEmpParamID.
            command =
@"ALTER PROCEDURE [dbo].[usp_EmpParamInsert]
(
    @name nvarchar(35),
    @bime numeric(1, 0),
    @maliat numeric(1, 0),
    @md_dar numeric(5, 2),
    @saati numeric(1, 0),
    @kargar numeric(5, 2),
    @karfar numeric(5, 2),
    @bikary numeric(5, 2),
    @maxbime numeric(12, 2),
    @MinMazaya decimal(18, 0),
    @f_bime varchar(15),
    @f_nonbime varchar(15),
    @moafiat numeric(5, 2),
    @Moafiat2_7 bit,
    @MoafiatZarib int
)
AS
SET NOCOUNT ON
DECLARE	@GEmpParamID uniqueidentifier
SET @GEmpParamID = NEWID()
INSERT INTO [tblEmpParam] (
    [GEmpParamID],
    [name],
    [bime],
    [maliat],
    [md_dar],
    [saati],
    [kargar],
    [karfar],
    [bikary],
    [maxbime],
    [MinMazaya],
    [f_bime],
    [f_nonbime],
    [moafiat],
    [Moafiat2_7],
    [MoafiatZarib]
) VALUES (
    @GEmpParamID,
    @name,
    @bime,
    @maliat,
    @md_dar,
    @saati,
    @kargar,
    @karfar,
    @bikary,
    @maxbime,
    @MinMazaya,
    @f_bime,
    @f_nonbime,
    @moafiat,
    @Moafiat2_7,
    @MoafiatZarib
)
SELECT @GEmpParamID AS GEmpParamID";
            ExecuteCommand(command);

            // Every column is overwritten for the row whose GEmpParamID matches, so callers must
            // pass all current values, not only the changed ones.
            command =
@"ALTER PROCEDURE [dbo].[usp_EmpParamUpdate]
(
    @GEmpParamID uniqueidentifier,
    @name nvarchar(35),
    @bime numeric(1, 0),
    @maliat numeric(1, 0),
    @md_dar numeric(5, 2),
    @saati numeric(1, 0),
    @kargar numeric(5, 2),
    @karfar numeric(5, 2),
    @bikary numeric(5, 2),
    @maxbime numeric(12, 2),
    @MinMazaya decimal(18, 0),
    @f_bime varchar(15),
    @f_nonbime varchar(15),
    @moafiat numeric(5, 2),
    @Moafiat2_7 bit,
    @MoafiatZarib int
)
AS
SET NOCOUNT ON
UPDATE
    [tblEmpParam]
SET
    [name] = @name,
    [bime] = @bime,
    [maliat] = @maliat,
    [md_dar] = @md_dar,
    [saati] = @saati,
    [kargar] = @kargar,
    [karfar] = @karfar,
    [bikary] = @bikary,
    [maxbime] = @maxbime,
    [MinMazaya] = @MinMazaya,
    [f_bime] = @f_bime,
    [f_nonbime] = @f_nonbime,
    [moafiat] = @moafiat,
    Moafiat2_7 = @Moafiat2_7,
    MoafiatZarib = @MoafiatZarib
WHERE
    [GEmpParamID] = @GEmpParamID";
            ExecuteCommand(command);
        }
    }
}
