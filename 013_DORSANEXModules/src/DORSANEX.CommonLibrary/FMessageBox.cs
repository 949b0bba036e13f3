using System.Windows.Forms;

namespace DORSANEX.CommonLibrary
{
    /// <summary>Message box laid out right to left for Farsi text.</summary>
    public static class FMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1,
                MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
        }
    }
}
