namespace DORSANEX.Transfer.Properties
{
    /// <summary>The images of Properties/Resources.resx.</summary>
    internal class Resources
    {
        static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new System.Resources.ResourceManager("DORSANEX.Transfer.Properties.Resources", typeof(Resources).Assembly));

        internal static System.Drawing.Bitmap Refresh => (System.Drawing.Bitmap)ResourceManager.GetObject("Refresh");
        internal static System.Drawing.Bitmap SendToKartable => (System.Drawing.Bitmap)ResourceManager.GetObject("SendToKartable");
        internal static System.Drawing.Bitmap Excel2007 => (System.Drawing.Bitmap)ResourceManager.GetObject("Excel2007");
        internal static System.Drawing.Bitmap Save => (System.Drawing.Bitmap)ResourceManager.GetObject("Save");
        internal static System.Drawing.Bitmap Cancel => (System.Drawing.Bitmap)ResourceManager.GetObject("Cancel");
    }
}
