namespace DORSANEX.CRM.Win
{
    /// <summary>Base of the CRM screens: the module base form (button access, Excel export, report header values).</summary>
    public class frmBase : DORSANEX.CommonLibrary.FormBase
    {
    }
}
