/*
 * Lists cost centers and projects joined to their sub-detail code and name, sorted by code, and
 * returns the chosen one as a CenterProjectModel.
 */
using ArgessAccModel;
using DORSANEX.CommonLibrary;

namespace ArgessAccWin
{
    /// <summary>Choice of a cost center or project; CurrentCenterProject is the chosen one.</summary>
    public class FormLovCenterProject : FormLookup
    {
        public CenterProjectModel CurrentCenterProject { get { return (CenterProjectModel)Selected; } }

        public FormLovCenterProject() : base("مراکز هزینه و پروژه ها")
        {
            Load += (s, e) =>
            {
                var cmd = ModuleConnection.Command(null, null, CGolobalValue.sqlconectionString);
                // gID is aliased to GID to match CenterProjectModel. The inner join drops any
                // center whose sub-detail has no tblSubDetailGroup row.
                cmd.CommandText = @"SELECT V.gID AS GID, S.SubDetailCode, S.SubDetailName FROM dbo.View_CenterProjects AS V
INNER JOIN dbo.tblSubDetailGroup AS S ON V.GSubDetailID = S.GSubDetailID ORDER BY S.SubDetailCode";
                Show(ModuleRows.Read<CenterProjectModel>(cmd, null), "SubDetailCode", "کد", "SubDetailName", "نام");
            };
        }
    }
}
