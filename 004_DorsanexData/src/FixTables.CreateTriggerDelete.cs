/*
 * Adds an AFTER DELETE trigger to each of seventeen dbo tables by sending one CREATE TRIGGER
 * script at a time through ExecuteCommand. Each trigger body only runs a one-row select against
 * tblCustomer and changes no data.
 */
using System.Data.SqlClient;
using System.Data.Common;
using DORSANEX.CommonLibrary;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
		/// <summary>
		/// Each trigger needs its own ExecuteCommand call because SQL Server requires CREATE
		/// TRIGGER to be the first statement in its batch, so the scripts cannot be joined into one
		/// command. Nothing here checks whether a trigger already exists, and SQL Server rejects a
		/// CREATE TRIGGER whose name is already taken in the schema.
		/// </summary>
		private void Create_Trigger_Delete()
		{
			// Each trigger is named after its table with an _D suffix. SELECT TOP 1 1 returns one
			// row holding 1 when tblCustomer has rows, or an empty result otherwise. SQL Server
			// runs it once per DELETE statement, even one that removes no rows.
			string e = "CREATE TRIGGER [dbo].[tblCustomer_D] ON [dbo].[tblCustomer]\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[DaryaftDetail_D] ON [dbo].[DaryaftDetail]\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[OtherCostStock_D] ON [dbo].[OtherCostStock]\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[PardakhtDetail_D] ON [dbo].[PardakhtDetail]\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			// From here on the table names have no brackets, which SQL Server accepts because they
			// are plain identifiers.
			e = "CREATE TRIGGER [dbo].[SaleFactorDetail_D] ON [dbo].SaleFactorDetail\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[SaleFactorDetailElement_D] ON [dbo].SaleFactorDetailElement\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[SaleFactorElement_D] ON [dbo].SaleFactorElement\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[SaleFactorMaster_D] ON [dbo].SaleFactorMaster\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[SaleFactorToVisitor_D] ON [dbo].SaleFactorToVisitor\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[tblChkd_D] ON [dbo].tblChkd\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[tblDaryaft_D] ON [dbo].tblDaryaft\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[tblOrderStock_D] ON [dbo].tblOrderStock\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[tblOrderStockItems_D] ON [dbo].tblOrderStockItems\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[tblPardakht_D] ON [dbo].tblPardakht\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[tblReceiptStock_D] ON [dbo].tblReceiptStock\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[tblReceiptStockItem_D] ON [dbo].tblReceiptStockItem\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[tblSanad_D] ON [dbo].tblSanad\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			ExecuteCommand(e);
			e = "CREATE TRIGGER [dbo].[tblSanadrad_D] ON [dbo].tblSanadrad\r\nAFTER DELETE\r\nAS\r\nBEGIN\r\n\tSELECT TOP 1  1 FROM tblCustomer\r\nEND";
			// Every trigger body reads tblCustomer, not the table the trigger is attached to.
			ExecuteCommand(e);
		}
	}
}
