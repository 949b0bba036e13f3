/*
 * Shows dbo.MasrafUnit as a pick list in the common lookup form and exposes the picked row as a
 * MasrafUnitModel.
 */
using DORSANEX.CommonLibrary;
using Inventory.Entity;

namespace InventoryWin
{
    /// <summary>The consuming units (dbo.MasrafUnit); MasrafUnit is the chosen one.</summary>
    public class FormMasrafUnitMain : FormLookup
    {
        public MasrafUnitModel MasrafUnit { get { return (MasrafUnitModel)Selected; } }

        public FormMasrafUnitMain(Aplus SystemType, FormMode Mode) : base("واحدهای مصرف کننده")
        {
            // Rows are read when the form loads, not in the constructor, and are sorted by code
            // before going to the base lookup's Show with the code and name columns.
            Load += (s, e) =>
            {
                var cmd = ModuleConnection.Command(null, null, CGolobalValue.sqlconectionString);
                cmd.CommandText = "SELECT MasrafUnitId, MasrafUnitCode, MasrafUnitName FROM dbo.MasrafUnit ORDER BY MasrafUnitCode";
                Show(ModuleRows.Read<MasrafUnitModel>(cmd, null), "MasrafUnitCode", "کد", "MasrafUnitName", "نام واحد مصرف کننده");
            };
        }
    }
}
