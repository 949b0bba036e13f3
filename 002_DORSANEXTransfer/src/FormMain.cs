using System;
using System.Windows.Forms;

namespace DORSANEX.Transfer
{
    /// <summary>Main window: opens the transfer screen, passing the program's version for the database version check.</summary>
    public class FormMain : Form
    {
        public FormMain()
        {
            Text = "انتقال اطلاعات";
            RightToLeft = RightToLeft.Yes;
            IsMdiContainer = true;
            WindowState = FormWindowState.Maximized;
            MainMenuStrip = new MenuStrip();
            MainMenuStrip.Items.Add("انتقال کلی اطلاعات", null, (s, e) =>
                new FormTransferData(GetType().Assembly.GetName().Version.ToString()) { MdiParent = this }.Show());
            Controls.Add(MainMenuStrip);
        }
    }
}
