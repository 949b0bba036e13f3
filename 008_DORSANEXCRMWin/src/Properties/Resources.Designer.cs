using System.Drawing;
using System.Resources;

namespace DORSANEX.CRM.Win.Properties
{
    /// <summary>The program's images (Properties/Resources.resx).</summary>
    internal class Resources
    {
        static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new ResourceManager("DORSANEX.CRM.Win.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static Bitmap Bime { get { return (Bitmap)ResourceManager.GetObject("Bime"); } }
        internal static Bitmap Cancel { get { return (Bitmap)ResourceManager.GetObject("Cancel"); } }
        internal static Bitmap Cancel_Esc { get { return (Bitmap)ResourceManager.GetObject("Cancel_Esc"); } }
        internal static Bitmap Danload { get { return (Bitmap)ResourceManager.GetObject("Danload"); } }
        internal static Bitmap Excel2007 { get { return (Bitmap)ResourceManager.GetObject("Excel2007"); } }
        internal static Bitmap Find { get { return (Bitmap)ResourceManager.GetObject("Find"); } }
        internal static Bitmap Help { get { return (Bitmap)ResourceManager.GetObject("Help"); } }
        internal static Bitmap Macros { get { return (Bitmap)ResourceManager.GetObject("Macros"); } }
        internal static Bitmap Ok_F2 { get { return (Bitmap)ResourceManager.GetObject("Ok_F2"); } }
        internal static Bitmap RFM_AzDastNadeh { get { return (Bitmap)ResourceManager.GetObject("RFM_AzDastNadeh"); } }
        internal static Bitmap RFM_DarKhatar { get { return (Bitmap)ResourceManager.GetObject("RFM_DarKhatar"); } }
        internal static Bitmap RFM_Ghahreman { get { return (Bitmap)ResourceManager.GetObject("RFM_Ghahreman"); } }
        internal static Bitmap RFM_Hibernating { get { return (Bitmap)ResourceManager.GetObject("RFM_Hibernating"); } }
        internal static Bitmap RFM_KhabAlod { get { return (Bitmap)ResourceManager.GetObject("RFM_KhabAlod"); } }
        internal static Bitmap RFM_NeedAttention { get { return (Bitmap)ResourceManager.GetObject("RFM_NeedAttention"); } }
        internal static Bitmap RFM_Promising { get { return (Bitmap)ResourceManager.GetObject("RFM_Promising"); } }
        internal static Bitmap RFM_TazeVared { get { return (Bitmap)ResourceManager.GetObject("RFM_TazeVared"); } }
        internal static Bitmap RFM_ToVafadar { get { return (Bitmap)ResourceManager.GetObject("RFM_ToVafadar"); } }
        internal static Bitmap RFM_Vafadar { get { return (Bitmap)ResourceManager.GetObject("RFM_Vafadar"); } }
        internal static Bitmap Trruck { get { return (Bitmap)ResourceManager.GetObject("Trruck"); } }
        internal static Bitmap add { get { return (Bitmap)ResourceManager.GetObject("add"); } }
        internal static Bitmap addL { get { return (Bitmap)ResourceManager.GetObject("addL"); } }
        internal static Bitmap address_f2 { get { return (Bitmap)ResourceManager.GetObject("address_f2"); } }
        internal static Bitmap apply_f2 { get { return (Bitmap)ResourceManager.GetObject("apply_f2"); } }
        internal static Bitmap attach_f2 { get { return (Bitmap)ResourceManager.GetObject("attach_f2"); } }
        internal static Bitmap delete { get { return (Bitmap)ResourceManager.GetObject("delete"); } }
        internal static Bitmap delete1 { get { return (Bitmap)ResourceManager.GetObject("delete1"); } }
        internal static Bitmap edit { get { return (Bitmap)ResourceManager.GetObject("edit"); } }
        internal static Bitmap loading { get { return (Bitmap)ResourceManager.GetObject("loading"); } }
        internal static Bitmap lp { get { return (Bitmap)ResourceManager.GetObject("lp"); } }
        internal static Bitmap magnifying_glass1 { get { return (Bitmap)ResourceManager.GetObject("magnifying_glass1"); } }
        internal static Bitmap print { get { return (Bitmap)ResourceManager.GetObject("print"); } }
    }
}
