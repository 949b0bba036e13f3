namespace DORSANEX.IndustrialAcc.Properties
{
    /// <summary>The images of the program's buttons and menus (Properties/Resources.resx).</summary>
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("DORSANEX.IndustrialAcc.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        private static global::System.Drawing.Bitmap Image(string name) { return (global::System.Drawing.Bitmap)ResourceManager.GetObject(name, Culture); }

        internal static global::System.Drawing.Bitmap Bime { get { return Image("Bime"); } }
        internal static global::System.Drawing.Bitmap Calc { get { return Image("Calc"); } }
        internal static global::System.Drawing.Bitmap Cancel { get { return Image("Cancel"); } }
        internal static global::System.Drawing.Bitmap DESKTOP { get { return Image("DESKTOP"); } }
        internal static global::System.Drawing.Bitmap Delete_Ctrl_Del { get { return Image("Delete_Ctrl_Del"); } }
        internal static global::System.Drawing.Bitmap Edit_Crl_Enter { get { return Image("Edit_Crl_Enter"); } }
        internal static global::System.Drawing.Bitmap Excel2007 { get { return Image("Excel2007"); } }
        internal static global::System.Drawing.Bitmap Help { get { return Image("Help"); } }
        internal static global::System.Drawing.Bitmap Kartabl { get { return Image("Kartabl"); } }
        internal static global::System.Drawing.Bitmap Macro { get { return Image("Macro"); } }
        internal static global::System.Drawing.Bitmap Macros1 { get { return Image("Macros1"); } }
        internal static global::System.Drawing.Bitmap New_Ctrl_Insert { get { return Image("New_Ctrl_Insert"); } }
        internal static global::System.Drawing.Bitmap Refresh { get { return Image("Refresh"); } }
        internal static global::System.Drawing.Bitmap add { get { return Image("add"); } }
        internal static global::System.Drawing.Bitmap address_f2 { get { return Image("address_f2"); } }
        internal static global::System.Drawing.Bitmap address_f21 { get { return Image("address_f21"); } }
        internal static global::System.Drawing.Bitmap apply_f2 { get { return Image("apply_f2"); } }
        internal static global::System.Drawing.Bitmap apply_f2Item { get { return Image("apply_f2Item"); } }
        internal static global::System.Drawing.Bitmap attach_f2 { get { return Image("attach_f2"); } }
        internal static global::System.Drawing.Bitmap dbrestore { get { return Image("dbrestore"); } }
        internal static global::System.Drawing.Bitmap delete { get { return Image("delete"); } }
        internal static global::System.Drawing.Bitmap edit { get { return Image("edit"); } }
        internal static global::System.Drawing.Bitmap magnifying_glass1 { get { return Image("magnifying_glass1"); } }
        internal static global::System.Drawing.Bitmap month_f2 { get { return Image("month_f2"); } }
        internal static global::System.Drawing.Bitmap print { get { return Image("print"); } }
        internal static global::System.Drawing.Bitmap publish_x { get { return Image("publish_x"); } }
        internal static global::System.Drawing.Bitmap restore_f2 { get { return Image("restore_f2"); } }
        internal static global::System.Drawing.Bitmap tick { get { return Image("tick"); } }
    }
}
