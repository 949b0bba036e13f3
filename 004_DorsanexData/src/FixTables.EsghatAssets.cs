/*
 * Creates the AssetsEsghat header table and its AssetsEsghatDetail line table, each keyed by an
 * int identity with a separate GUID column that defaults to NEWID(). A header stores its number,
 * letter number, register and letter dates, and optional company and other GUID references. A
 * GSanadId column is added afterwards by its own ALTER. Detail rows carry GAssetsEsghatID and
 * GChattelsID values. Each statement runs as a separate batch, and each default is attached only
 * after its table exists.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void EsghatAssets()
        {
            var strSql = "";
            strSql = "";
            // The clustered primary key is the identity column. The GUID column is filled by a
            // default but has no unique constraint of its own.
            strSql += "CREATE TABLE[dbo].[AssetsEsghat] (" + "\r\n";
            strSql += "                                [AssetsEsghatID][int] IDENTITY(1, 1) NOT NULL," + "\r\n";
            strSql += "                                [AssetsEsghatNo] [nvarchar] (50) NOT NULL," + "\r\n";
            strSql += "                                [AssetsEsghatLetterNo] [nvarchar] (50) NOT NULL," + "\r\n";
            strSql += "                                [DateRegister] [datetime] NOT NULL," + "\r\n";
            strSql += "                                [DateLetter] [datetime] NOT NULL," + "\r\n";
            strSql += "                                [GAssetsEsghatID] [uniqueidentifier] ROWGUIDCOL NOT NULL," + "\r\n";
            strSql += "	                            [GCompanyID][uniqueidentifier] NULL," + "\r\n";
            strSql += "	                            [GcbID][uniqueidentifier] NULL," + "\r\n";
            strSql += "	                            [GstID][uniqueidentifier] NULL," + "\r\n";
            strSql += "                             CONSTRAINT[PK_AssetsEsghat] PRIMARY KEY CLUSTERED" + "\r\n";
            strSql += "                            (" + "\r\n";
            strSql += "                                [AssetsEsghatID] ASC" + "\r\n";
            strSql += "                            ) ON[PRIMARY]" + "\r\n";
            strSql += "                            ) ON[PRIMARY] ";



            ExecuteCommand(strSql);

            strSql = "";
            strSql += "ALTER TABLE[dbo].[AssetsEsghat] ADD CONSTRAINT [DF_AssetsEsghat_GAssetsEsghatID]  DEFAULT(newid()) FOR[GAssetsEsghatID]";


            ExecuteCommand(strSql);


            strSql = "";
            // GSanadId is added after the table and its default and gets no default value.
            strSql += "ALTER TABLE [dbo].[AssetsEsghat] ADD [GSanadId] [uniqueidentifier]";


            ExecuteCommand(strSql);


            strSql = "";
            // Same layout as the header: an identity clustered key plus a GUID column whose
            // NEWID() default is attached in the next batch; all reference columns are nullable.
            strSql += "CREATE TABLE[dbo].[AssetsEsghatDetail] (" + "\r\n";
            strSql += "                            [AssetsEsghatDetailID][int] IDENTITY(1, 1) NOT NULL," + "\r\n";
            strSql += "	                        [GAssetsEsghatDetailID][uniqueidentifier] ROWGUIDCOL NOT NULL," + "\r\n";
            strSql += "	                        [GCompanyID][uniqueidentifier] NULL," + "\r\n";
            strSql += "	                        [GAssetsEsghatID][uniqueidentifier] NULL," + "\r\n";
            strSql += "	                        [GChattelsID][uniqueidentifier] NULL," + "\r\n";
            strSql += "                         CONSTRAINT[PK_AssetsEsghatDetail] PRIMARY KEY CLUSTERED" + "\r\n";
            strSql += "                        (" + "\r\n";
            strSql += "                            [AssetsEsghatDetailID] ASC" + "\r\n";
            strSql += "                        ) ON[PRIMARY]" + "\r\n";
            strSql += "                        ) ON[PRIMARY] ";




            ExecuteCommand(strSql);

            strSql = "";
            strSql += "ALTER TABLE[dbo].[AssetsEsghatDetail] ADD CONSTRAINT[DF_AssetsEsghatDetail_GAssetsEsghatDetailID]  DEFAULT(newid()) FOR[GAssetsEsghatDetailID]";

            ExecuteCommand(strSql);
        }

    }
}
