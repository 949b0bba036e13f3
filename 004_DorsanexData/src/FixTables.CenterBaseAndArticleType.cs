/*
 * Schema fix-ups for FixTables: one widens the precision of a rate column, and the other creates
 * and seeds the ArticleType lookup table so that reruns leave one row per listed name.
 */
namespace Dorsanex.Data {
    public partial class FixTables {
        void Alter_CenterBase() {
            string sql = $"ALTER TABLE tblCenterBase ALTER COLUMN OverheadRate\tdecimal(18, 8)";
            ExecuteCommand(sql);
        }

        void ArticleType() {
            // IDENTITY(0,1) numbers rows from 0, so the first row inserted below gets code 0 and
            // the next gets 1.
            string sql = "CREATE TABLE [dbo].[ArticleType](\r\n\t[ArticleTypeCode] [int] IDENTITY(0,1) NOT NULL,\r\n\t[ArticleTypeName] [nvarchar](50) NOT NULL,\r\n CONSTRAINT [PK_ArticleType] PRIMARY KEY CLUSTERED\r\n(\r\n\t[ArticleTypeCode] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            // Seeding runs only when ExecuteCommand returns true for the CREATE.
            if (ExecuteCommand(sql)) {
                sql = "INSERT INTO [dbo].[ArticleType] ([ArticleTypeName]) VALUES (N'سایر')";
                ExecuteCommand(sql);
                sql = "";
                ExecuteCommand(sql);
            }
            // Removes repeats of these two names above code 1, keeping the rows at codes 0 and 1.
            sql = "DELETE FROM [ArticleType] WHERE (ArticleTypeName = N'سایر' OR ArticleTypeName = N'پرداخت هزینه') AND ArticleTypeCode > 1";
            ExecuteCommand(sql);
            // The IF NOT EXISTS guard lets this insert, and the next one, run again without adding
            // duplicates.
            sql = "IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[ArticleType] WHERE [ArticleTypeName] = N'نقدی')\r\n\tINSERT INTO [dbo].[ArticleType] ([ArticleTypeName]) VALUES (N'نقدی')";
            ExecuteCommand(sql);
            sql = "IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[ArticleType] WHERE [ArticleTypeName] = N'نسیه')\r\n\tINSERT INTO [dbo].[ArticleType] ([ArticleTypeName]) VALUES (N'نسیه')";
            ExecuteCommand(sql);
        }
    }
}
