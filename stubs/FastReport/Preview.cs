// Stand-in for FastReport .NET (report engine, not served by NuGet here): the preview control shows
// the rendered rows of the last report shown in it; Config holds the process-wide settings.
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace FastReport.Preview
{
    public class PreviewControl : UserControl
    {
        readonly TextBox view = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, WordWrap = false, TabStop = false };

        public PreviewControl() { Controls.Add(view); }

        public Report Report { get; private set; }
        public PreviewButtons Buttons { get; set; }
        public Point PageOffset { get; set; }
        public Utils.UIStyle UIStyle { get; set; }

        public void ShowReport(Report report)
        {
            Report = report;
            view.Text = report.Render().Replace("\n", "\r\n").Replace("\r\r", "\r");
        }
    }
}

namespace FastReport.Utils
{
    public enum UIStyle
    {
        VisualStudio2005, Office2003, Office2007Blue, Office2007Silver, Office2007Black, VistaGlass,
        VisualStudio2010, Office2010Blue, Office2010Silver, Office2010Black, Default
    }

    public class ReportSettings { public bool ShowPerformance { get; set; } }

    public static class Config
    {
        public static UIStyle UIStyle { get; set; }
        public static ReportSettings ReportSettings { get; } = new ReportSettings();
    }
}

namespace FastReport.Export.Pdf
{
    /// <summary>Writes the rendered report into the stream as UTF-8 text.</summary>
    public class PDFExport
    {
        public void Export(Report report, Stream stream)
        {
            byte[] b = Encoding.UTF8.GetBytes(report.Render());
            stream.Write(b, 0, b.Length);
        }
    }
}

namespace FastReport.Export.Image
{
    /// <summary>Draws the rendered report as text on a white JPEG image.</summary>
    public class ImageExport
    {
        public void Export(Report report, string fileName)
        {
            string text = report.Render();
            using (var font = new Font(FontFamily.GenericMonospace, 10))
            {
                SizeF size;
                using (var probe = new Bitmap(1, 1)) using (Graphics g = Graphics.FromImage(probe)) size = g.MeasureString(text, font);
                using (var bmp = new Bitmap((int)size.Width + 20, (int)size.Height + 20))
                {
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.White);
                        g.DrawString(text, font, Brushes.Black, 10, 10);
                    }
                    bmp.Save(fileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
            }
        }
    }
}
