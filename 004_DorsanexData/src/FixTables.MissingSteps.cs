// Steps that SetNewDataChange lists but whose T-SQL the program does not hold (no body, no
// schema text, no caller that names their objects). Each sends nothing, so the list runs on
// and every later step stays reachable.
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void CalendarEvents() { }
        private void Alter_Cities() { }
        private void SaleFactorSanad() { }
        private void SaleReport() { }
        private void Alter_SecCustomForms() { }
        private void CreateTorrevanExcelImporterV1() { }
    }

    public partial class FixTables_SoratMali
    {
        internal void CreateTableSoratMaliNew() { }
    }
}
