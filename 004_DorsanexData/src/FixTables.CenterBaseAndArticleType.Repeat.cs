/*
 * Applies schema changes by passing each SQL statement to ExecuteCommand as a separate call.
 * Alter_CenterBase changes the overhead rate column's type, and ArticleType creates and seeds the
 * article type table, then prunes and tops up its rows so that reruns do not add duplicates.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Data.Common;

namespace Dorsanex.Data
{
	public partial class FixTables
    {
		private void Alter_CenterBase()
		{
			// decimal(18, 8) keeps 8 of its 18 digits after the point, leaving 10 before it.
			String ALTER_TABLE_CENTER_BASE = "ALTER TABLE tblCenterBase ALTER COLUMN OverheadRate	decimal(18, 8)";
			ExecuteCommand(ALTER_TABLE_CENTER_BASE);
		}

		private void ArticleType()
		{
			String TABLE = "CREATE TABLE [dbo].[ArticleType](\r\n" +
				"	[ArticleTypeCode] [int] IDENTITY(0,1) NOT NULL,\r\n" +
				"	[ArticleTypeName] [nvarchar](50) NOT NULL,\r\n" +
				" CONSTRAINT [PK_ArticleType] PRIMARY KEY CLUSTERED\r\n" +
				"(\r\n" +
				"	[ArticleTypeCode] ASC\r\n" +
				")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
				") ON [PRIMARY]";

			// The seed insert runs only when ExecuteCommand reports that the create succeeded, so
			// a table that already exists is not reseeded.
			if (ExecuteCommand(TABLE))
			{
				// With IDENTITY(0,1), this first row takes code 0.
				TABLE = "INSERT INTO [dbo].[ArticleType] ([ArticleTypeName]) VALUES (N'سایر')";
				ExecuteCommand(TABLE);

				TABLE = "";
				ExecuteCommand(TABLE);
			}

			// Codes 0 and 1 are kept, and any later row with either name, such as code 3, is
			// removed.
			TABLE = "DELETE FROM [ArticleType] WHERE (ArticleTypeName = N'سایر' OR ArticleTypeName = N'پرداخت هزینه') AND ArticleTypeCode > 1";
			ExecuteCommand(TABLE);

			// The existence checks let these inserts run again without creating a second copy of
			// either name.
			TABLE = "IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[ArticleType] WHERE [ArticleTypeName] = N'نقدی')\r\n" +
				"	INSERT INTO [dbo].[ArticleType] ([ArticleTypeName]) VALUES (N'نقدی')";
			ExecuteCommand(TABLE);

			TABLE = "IF NOT EXISTS (SELECT TOP 1 1 FROM [dbo].[ArticleType] WHERE [ArticleTypeName] = N'نسیه')\r\n" +
				"	INSERT INTO [dbo].[ArticleType] ([ArticleTypeName]) VALUES (N'نسیه')";
			ExecuteCommand(TABLE);
		}
    }
}
