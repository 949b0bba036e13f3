/*
 * Lists cost centers from dbo.tblCenterBase, ordered by code and optionally filtered by type, in
 * the lookup grid, and returns the chosen row as a CenterBaseModel.
 */
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>The cost centers (dbo.tblCenterBase); CurrentCenterBaseModel is the chosen one.</summary>
    public class FormCenterBaseMain : FormLookup
    {
        public CenterBaseModel CurrentCenterBaseModel { get { return (CenterBaseModel)Selected; } }

        /// <param name="Kind">type of the centers shown (CenterBaseTypeCode); 0 shows all</param>
        public FormCenterBaseMain(FormMode Mode, byte Kind) : base("مراکز هزینه")
        {
            Load += (s, e) =>
            {
                var cmd = ModuleConnection.Command(null, null, CGolobalValue.sqlconectionString);
                // With Kind 0 the first test is true for every row, so all centers are listed;
                // Kind 3 keeps only rows whose CenterBaseTypeCode is 3.
                cmd.CommandText = "SELECT GcbID, cbCode, cbName FROM dbo.tblCenterBase WHERE @Kind = 0 OR CenterBaseTypeCode = @Kind ORDER BY cbCode";
                cmd.Parameters.AddWithValue("@Kind", Kind);
                Show(ModuleRows.Read<CenterBaseModel>(cmd, null), "cbCode", "کد مرکز", "cbName", "نام مرکز");
            };
        }
    }
}
