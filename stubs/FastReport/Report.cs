// Stand-in for FastReport .NET (report engine, not served by NuGet here): a report keeps its file's
// pages and parameters, takes registered data sources and parameter values, and renders them as
// plain text rows for its preview and exports.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using FastReport.Data;
using FastReport.Preview;

namespace FastReport
{
    /// <summary>
    /// A report holds a page list that starts as one page named Page1, a parameter map and a list
    /// of named data sources, where registering a name again moves it to the end. ReadFile replaces
    /// the pages and parameters with the file's ReportPage and Parameter elements, which Save
    /// writes back in that shape. Load also drops the registered sources, while the reload after
    /// Design keeps them.
    /// </summary>
    public class Base { public string Name { get; set; } }

    public class Watermark
    {
        public bool Enabled { get; set; }
        public string Text { get; set; }
    }

    public class ReportPage : Base
    {
        public Watermark Watermark { get; set; } = new Watermark();
    }

    [Flags]
    public enum PreviewButtons
    {
        None = 0, Print = 1, Open = 2, Save = 4, Email = 8, Find = 16, Zoom = 32, Outline = 64, PageSetup = 128,
        Edit = 256, Watermark = 512, Navigator = 1024, Close = 2048, All = 4095
    }

    public class Report : Component
    {
        readonly List<ReportPage> pages = new List<ReportPage> { new ReportPage { Name = "Page1" } };
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly List<KeyValuePair<string, DataSourceBase>> sources = new List<KeyValuePair<string, DataSourceBase>>();

        public PreviewControl Preview { get; set; }
        public bool IsRunning { get; private set; }
        public string FileName { get; private set; }

        /// <summary>Reads the pages and parameters of a report file (.frx XML); registered data is dropped.</summary>
        public void Load(string fileName)
        {
            sources.Clear();
            ReadFile(fileName);
        }

        void ReadFile(string fileName)
        {
            XDocument doc = XDocument.Load(fileName);
            FileName = fileName;
            pages.Clear(); parameters.Clear();
            foreach (XElement e in doc.Descendants("ReportPage"))
                pages.Add(new ReportPage { Name = (string)e.Attribute("Name") });
            foreach (XElement e in doc.Descendants("Parameter"))
                parameters[(string)e.Attribute("Name")] = (string)e.Attribute("Expression");
        }

        public void Save(string fileName)
        {
            new XDocument(new XElement("Report",
                new XElement("Dictionary", parameters.Select(p => new XElement("Parameter", new XAttribute("Name", p.Key),
                    new XAttribute("Expression", Convert.ToString(p.Value) ?? "")))),
                pages.Select(p => new XElement("ReportPage", new XAttribute("Name", p.Name ?? ""))))).Save(fileName);
            FileName = fileName;
        }

        public void RegisterData(DataSet data, string name)
        {
            foreach (DataTable t in data.Tables)
                RegisterData(t, t.TableName);
        }

        public void RegisterData(DataTable data, string name)
        {
            sources.RemoveAll(s => s.Key == name);
            sources.Add(new KeyValuePair<string, DataSourceBase>(name, new DataSourceBase { Name = name, Table = data }));
        }

        public DataSourceBase GetDataSource(string name)
        {
            return sources.Where(s => s.Key == name).Select(s => s.Value).FirstOrDefault();
        }

        public void SetParameterValue(string name, object value) { parameters[name] = value; }

        public Base FindObject(string name) { return pages.FirstOrDefault(p => p.Name == name); }

        /// <summary>The rendered report: watermarks, parameters, then each enabled data source's rows.</summary>
        public string Render()
        {
            IsRunning = true;
            try
            {
                var sb = new StringBuilder();
                sb.AppendLine(Path.GetFileName(FileName ?? ""));
                foreach (ReportPage p in pages.Where(p => p.Watermark.Enabled))
                    sb.AppendLine("[" + p.Watermark.Text + "]");
                foreach (var p in parameters)
                    sb.AppendLine(p.Key + ": " + p.Value);
                foreach (var s in sources.Where(s => s.Value.Enabled))
                {
                    DataTable t = s.Value.Table;
                    sb.AppendLine().AppendLine(s.Key);
                    sb.AppendLine(string.Join("\t", t.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
                    foreach (DataRow r in t.Rows)
                        sb.AppendLine(string.Join("\t", r.ItemArray.Select(v => v is System.Drawing.Image ? "" : Convert.ToString(v))));
                }
                return sb.ToString();
            }
            finally { IsRunning = false; }
        }

        /// <summary>Shows the rows in the attached preview control, or in a window of its own.</summary>
        public void Show()
        {
            if (Preview != null) { Preview.ShowReport(this); return; }
            using (var f = new Form { Text = Path.GetFileName(FileName ?? ""), Width = 800, Height = 600 })
            {
                var pc = new PreviewControl { Dock = DockStyle.Fill };
                f.Controls.Add(pc);
                pc.ShowReport(this);
                f.ShowDialog();
            }
        }

        /// <summary>Edits the report file as text; saving writes it back and reloads it.</summary>
        public void Design()
        {
            // FastReport's Design opens its visual report designer; this stub opens the .frx XML
            // in a plain text box, first writing the file (as report.frx when no name is set) if
            // it does not exist.
            if (FileName == null || !File.Exists(FileName)) Save(FileName ?? "report.frx");
            using (var f = new Form { Text = FileName, Width = 800, Height = 600 })
            {
                var text = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, Text = File.ReadAllText(FileName) };
                var save = new Button { Text = "Save", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                f.Controls.Add(text); f.Controls.Add(save);
                if (f.ShowDialog() != DialogResult.OK) return;
                File.WriteAllText(FileName, text.Text);
            }
            ReadFile(FileName);
        }
    }
}

namespace FastReport.Data
{
    public class DataComponentBase : Base { public bool Enabled { get; set; } = true; }

    public class DataSourceBase : DataComponentBase { public DataTable Table { get; set; } }
}
