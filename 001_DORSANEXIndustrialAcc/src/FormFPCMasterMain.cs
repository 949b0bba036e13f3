/*
 * Lists every process chart from FPCMasterDAL.SelectAll when the form loads, showing diagram
 * number and title. CurrentFPCMaster casts the chosen row back to FPCMasterModel.
 */
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccDAL;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>The process charts (FPC); CurrentFPCMaster is the chosen one.</summary>
    public class FormFPCMasterMain : FormLookup
    {
        public FPCMasterModel CurrentFPCMaster { get { return (FPCMasterModel)Selected; } }

        public FormFPCMasterMain(FormMode Mode) : base("نمودار فرایند")
        {
            Load += (s, e) => Show(FPCMasterDAL.SelectAll(), "DiagramNo", "شماره نمودار", "Title", "عنوان");
        }
    }
}
