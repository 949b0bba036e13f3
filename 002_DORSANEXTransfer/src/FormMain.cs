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
            Size = new System.Drawing.Size(400, 120);
            MainMenuStrip = new MenuStrip();
            MainMenuStrip.Items.Add("انتقال کلی اطلاعات", null, (s, e) =>
                new FormTransferData(GetType().Assembly.GetName().Version.ToString())
                { StartPosition = FormStartPosition.Manual, Bounds = Screen.PrimaryScreen.WorkingArea, WindowState = FormWindowState.Maximized }.Show(this));
            Controls.Add(MainMenuStrip);
        }
    }
}
