using System;

namespace Commponet.MRM
{
    /// <summary>Helpers of the entry forms.</summary>
    public static class CFormTools
    {
        /// <summary>KeyPress filter of a Shamsi date box (yyyy/mm/dd): digits and '/' only, the slashes put in
        /// after the year and the month as they are typed.</summary>
        public static void ChekDate(ref object sender, ref System.Windows.Forms.KeyPressEventArgs e)
        {
            var box = (System.Windows.Forms.TextBox)sender;
            if (char.IsControl(e.KeyChar)) return;
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != '/') { e.Handled = true; return; }
            if (char.IsDigit(e.KeyChar) && box.SelectionLength == 0 && (box.TextLength == 4 || box.TextLength == 7))
            {
                box.AppendText("/");
                box.SelectionStart = box.TextLength;
            }
        }

        /// <summary>The time of day as HH:mm, the form vouchers keep it in (tblSanad.SanadTime).</summary>
        public static string GetCurrentTime()
        {
            return DateTime.Now.ToString("HH:mm");
        }
        /// <summary>KeyPress filter of a decimal-number box: digits and one '.'.</summary>
        public static void ChekFloat(ref object sender, ref System.Windows.Forms.KeyPressEventArgs e)
        {
            if (char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)) return;
            if (e.KeyChar != '.' || ((System.Windows.Forms.TextBox)sender).Text.Contains(".")) e.Handled = true;
        }

        /// <summary>KeyPress filter of a whole-number box: digits only.</summary>
        public static void ChekInteger(ref object sender, ref System.Windows.Forms.KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) e.Handled = true;
        }
    }
}
