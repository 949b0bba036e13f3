using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>Personnel and machine time of a cost center on a formula or production.</summary>
    public class FormCenterbaseTime : FormTimes
    {
        public string PersonelFunction { get { return Boxes[0].Text; } }
        public string MachineFunction { get { return Boxes[1].Text; } }

        public FormCenterbaseTime(CenterBaseModel CenterBase, string PersonelFunction, string MachineFunction, bool FromProduction = false)
            : base(CenterBase.cbCode + " " + CenterBase.cbName, new[] { "کارکرد پرسنل", "کارکرد ماشین" }, new[] { PersonelFunction, MachineFunction })
        {
        }
    }
}
