/*
 * When the form loads, it queries dbo.tblEmploy for each employee's Guid, code, first name and
 * family name, sorted by code. It passes the rows to the base lookup with three labelled columns,
 * and CurrentEmployeeModel casts the base's Selected row back to an EmployeeModel.
 */
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>Choice of an employee (dbo.tblEmploy); CurrentEmployeeModel is the chosen one.</summary>
    public class FormEmployee : FormLookup
    {
        public EmployeeModel CurrentEmployeeModel { get { return (EmployeeModel)Selected; } }

        public FormEmployee() : base("انتخاب پرسنل")
        {
            Load += (s, e) =>
            {
                var cmd = ModuleConnection.Command(null, null, CGolobalValue.sqlconectionString);
                cmd.CommandText = "SELECT GempID, empCode, empName, empFamily FROM dbo.tblEmploy ORDER BY empCode";
                Show(ModuleRows.Read<EmployeeModel>(cmd, null), "empCode", "کد پرسنلی", "empName", "نام", "empFamily", "نام خانوادگی");
            };
        }
    }
}
