using System.Linq;
using System.Windows.Forms;

namespace DORSANEX.CommonLibrary
{
    /// <summary>Message box laid out right to left for Farsi text.</summary>
    public static class FMessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, MessageBoxIcon.None);
        }

        /// <summary>The confirming answer of an OK / Cancel question comes back as Yes, as the program's callers read it.</summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            DialogResult r = Shown(() => MessageBox.Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1,
                MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading));
            return buttons == MessageBoxButtons.OKCancel && r == DialogResult.OK ? DialogResult.Yes : r;
        }
        /// <summary>The message laid out right to left when RightToLeft is true, else left to right.</summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool RightToLeft)
        {
            return RightToLeft ? Show(text, caption, buttons, icon) : Shown(() => MessageBox.Show(text, caption, buttons, icon));
        }
        /// <summary>Runs show, then disposes on this thread the message form it left among the open forms' owned forms: Mono leaves
        /// a closed message box owned, and the finalizer of a screen never disposed would otherwise lay it out off the screen's thread.</summary>
        static DialogResult Shown(System.Func<DialogResult> show)
        {
            var before = OwnedForms();
            DialogResult r = show();
            foreach (Form left in OwnedForms().Except(before)) left.Dispose();
            return r;
        }
        static System.Collections.Generic.List<Form> OwnedForms()
        {
            return Application.OpenForms.Cast<Form>().SelectMany(f => f.OwnedForms).ToList();
        }
        /// <summary>The message with the problems of Items listed under it, one a line (unless ShowItems is false).</summary>
        public static DialogResult Show(string text, string caption, MessageBoxIcon icon, System.Collections.Generic.List<ErrorEntity> Items, bool ShowItems = true)
        {
            var sb = new System.Text.StringBuilder(text);
            if (ShowItems)
                foreach (ErrorEntity item in Items) sb.Append("\n").Append(item.ErrorMessage);
            return Show(sb.ToString(), caption, MessageBoxButtons.OK, icon);
        }
    }
}
