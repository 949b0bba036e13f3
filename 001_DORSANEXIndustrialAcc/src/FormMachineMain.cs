/*
 * Loads all machines into FormLookup's Show on Load, passing pairs of property name and column
 * header. CurrentMachine casts the base's Selected to MachineModel.
 */
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>The machines; CurrentMachine is the chosen one.</summary>
    public class FormMachineMain : FormLookup
    {
        public MachineModel CurrentMachine { get { return (MachineModel)Selected; } }

        public FormMachineMain(FormMode Mode) : base("ماشین آلات")
        {
            Load += (s, e) => Show(MachineDAL.SelectAll(), "MachineCode", "کد ماشین", "MachineName", "نام ماشین");
        }
    }
}
