// Stand-in for the other Janus Windows Forms controls the program uses: the edit boxes
// (Janus.Windows.GridEX.EditControls), the grid export to Excel (Janus.Windows.GridEX.Export), UIButton
// (Janus.Windows.EditControls), FilterEditor (Janus.Windows.FilterEditor) and the enums of Janus.Windows.UI.Dock
// and Janus.Windows.Common. Built on plain Windows Forms controls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.GridEX;

namespace Janus.Windows.Common
{
    /// <summary>
    /// The edit boxes work on plain TextBox text. NumericEditBox gets Value by parsing Text in the
    /// current culture, so text that does not parse gives 0, cut to a whole number (fraction
    /// dropped) for Int32, and writes a set value back through FormatString. CheckedComboBox
    /// rebuilds its list from DropDownDataSource at each drop-down, keeps the ticks of items that
    /// are still in the list by Equals, and on closing shows the checked items' display texts in
    /// its read-only box. GridEXExporter and FilterEditor both take the GridEX columns that have a
    /// grid column and are visible, and FilterEditor acts only on a GridEX source.
    /// </summary>
    public enum Office2007ColorScheme { Default }
}

namespace Janus.Windows.UI.Dock
{
    public enum PanelInnerAreaStyle { UseFormatStyle }
    public enum ScrollMode { Both, Automatic }
}

namespace Janus.Windows.EditControls
{
    public class UIButton : Button { }
}

namespace Janus.Windows.GridEX.EditControls
{
    /// <summary>A text box for a number: Value gives the typed number (decimal, or int for Int32).</summary>
    public class NumericEditBox : TextBox
    {
        string format = "";
        public NumericEditBox() { TextAlign = HorizontalAlignment.Right; }

        public NumericEditValueType ValueType { get; set; }
        public string FormatString { get => format; set { format = value ?? ""; } }
        public decimal Maximum { get; set; }
        public decimal Minimum { get; set; }
        public Janus.Windows.GridEX.TextAlignment TextAlignment
        {
            get => TextAlign == HorizontalAlignment.Left ? Janus.Windows.GridEX.TextAlignment.Near : TextAlign == HorizontalAlignment.Center ? Janus.Windows.GridEX.TextAlignment.Center : Janus.Windows.GridEX.TextAlignment.Far;
            set => TextAlign = value == Janus.Windows.GridEX.TextAlignment.Near ? HorizontalAlignment.Left : value == Janus.Windows.GridEX.TextAlignment.Center ? HorizontalAlignment.Center : HorizontalAlignment.Right;
        }

        [Bindable(true)]
        public object Value
        {
            get
            {
                decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var d);
                return ValueType == NumericEditValueType.Int32 ? (object)(int)d : d;
            }
            set
            {
                decimal d = value == null || value == DBNull.Value ? 0 : Convert.ToDecimal(value);
                Text = d.ToString(format);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Only digits, one decimal separator, a leading minus and control keys are typed in.
            var sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            bool ok = char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar) || e.KeyChar == '-' && SelectionStart == 0
                || sep.Contains(e.KeyChar) && ValueType != NumericEditValueType.Int32 && !Text.Contains(sep);
            if (!ok) e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnLeave(EventArgs e)
        {
            if (!string.IsNullOrEmpty(format) && decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var d)) Text = d.ToString(format);
            base.OnLeave(e);
        }
    }

    /// <summary>A text box that takes only digits when Numeric is set.</summary>
    public class MaskedEditBox : TextBox
    {
        public bool Numeric { get; set; }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (Numeric && !char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar)) e.Handled = true;
            base.OnKeyPress(e);
        }
    }

    /// <summary>A box whose drop-down lists the items of DropDownDataSource with a check box each.</summary>
    public class CheckedComboBox : UserControl
    {
        readonly TextBox text = new TextBox { ReadOnly = true, Dock = DockStyle.Fill, BackColor = SystemColors.Window };
        readonly Button button = new Button { Text = "▼", Dock = DockStyle.Right, Width = 20 };
        readonly CheckedListBox list = new CheckedListBox { CheckOnClick = true, BorderStyle = BorderStyle.None };
        readonly ToolStripDropDown drop = new ToolStripDropDown();

        public CheckedComboBox()
        {
            Height = 22;
            Controls.Add(text);
            Controls.Add(button);
            drop.Items.Add(new ToolStripControlHost(list) { AutoSize = false });
            button.Click += (s, e) => ShowList();
            text.Click += (s, e) => ShowList();
            drop.Closed += (s, e) => text.Text = string.Join(", ", Checked().Select(o => list.GetItemText(o)));
        }

        public object DropDownDataSource { get; set; }
        public string DropDownDisplayMember { get; set; }
        public string DropDownValueMember { get; set; }
        public string ValueItemDataMember { get; set; }
        public string ValuesDataMember { get; set; }
        public bool SaveSettings { get; set; }
        public GridEXLayout DesignTimeLayout { get; set; }

        /// <summary>The checked items of the data source, or null when none is checked.</summary>
        public object[] CheckedItems { get { var a = Checked().ToArray(); return a.Length == 0 ? null : a; } }

        System.Collections.Generic.IEnumerable<object> Checked() => list.CheckedItems.Cast<object>();

        void ShowList()
        {
            var items = DropDownDataSource == null ? null : ListBindingHelper.GetList(DropDownDataSource) as IList;
            var was = Checked().ToList();
            list.Items.Clear();
            list.DisplayMember = DropDownDisplayMember ?? "";
            if (items != null) foreach (var o in items) list.Items.Add(o, was.Contains(o));
            list.Size = new Size(Width, Math.Min(300, Math.Max(60, list.ItemHeight * (list.Items.Count + 1))));
            ((ToolStripControlHost)drop.Items[0]).Size = list.Size;
            drop.Show(this, new Point(0, Height));
        }
    }
}

namespace Janus.Windows.GridEX.Export
{
    /// <summary>Writes the grid's visible columns and rows as an Excel (XML spreadsheet) file.</summary>
    public class GridEXExporter
    {
        public Janus.Windows.GridEX.GridEX GridEX { get; set; }
        public ExportMode ExportMode { get; set; }

        public void Export(Stream stream)
        {
            var cols = GridEX.RootTable.Columns.Cast<GridEXColumn>().Where(c => c.View != null && c.Visible).OrderBy(c => c.Position).ToList();
            var sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\"?>\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\n<Worksheet ss:Name=\"Sheet1\"><Table>\n<Row>");
            foreach (var c in cols) sb.Append(Cell(c.Caption));
            sb.Append("</Row>\n");
            foreach (var r in GridEX.GetRows())
            {
                sb.Append("<Row>");
                foreach (var c in cols) sb.Append(Cell(r.Cells[c].Value));
                sb.Append("</Row>\n");
            }
            sb.Append("</Table></Worksheet>\n</Workbook>\n");
            var bytes = Encoding.UTF8.GetBytes(sb.ToString());
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        static string Cell(object v)
        {
            bool number = v is decimal || v is double || v is float || v is int || v is long || v is short || v is byte;
            var s = v is DateTime d ? d.ToString("s") : Convert.ToString(v, CultureInfo.InvariantCulture);
            return "<Cell><Data ss:Type=\"" + (number ? "Number" : v is DateTime ? "DateTime" : "String") + "\">" + SecurityElement.Escape(s ?? "") + "</Data></Cell>";
        }
    }
}

namespace Janus.Windows.FilterEditor
{
    /// <summary>A bar that filters its SourceControl grid: the rows whose chosen column holds the typed text.</summary>
    public class FilterEditor : UserControl
    {
        readonly ComboBox column = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Right, Width = 150 };
        readonly TextBox text = new TextBox { Dock = DockStyle.Fill };

        public FilterEditor()
        {
            Height = 26;
            Controls.Add(text);
            Controls.Add(column);
            column.DisplayMember = "Caption";
            column.DropDown += (s, e) => FillColumns();
            text.TextChanged += (s, e) => { if (AutoApply) ApplyFilter(); };
            column.SelectedIndexChanged += (s, e) => { if (AutoApply) ApplyFilter(); };
        }

        public Control SourceControl { get; set; }
        public bool AutoApply { get; set; }
        public Janus.Data.ConditionOperator DefaultConditionOperator { get; set; }
        public object BuiltInTextsData { get; set; }
        public Size MinSize { get; set; }
        public int ScrollStep { get; set; }
        public Janus.Windows.UI.Dock.ScrollMode ScrollMode { get; set; }
        public Janus.Windows.UI.Dock.PanelInnerAreaStyle InnerAreaStyle { get; set; }
        public Janus.Windows.Common.Office2007ColorScheme Office2007ColorScheme { get; set; }

        void FillColumns()
        {
            if (!(SourceControl is Janus.Windows.GridEX.GridEX g)) return;
            var sel = column.SelectedItem;
            column.Items.Clear();
            foreach (GridEXColumn c in g.RootTable.Columns) if (c.View != null && c.Visible) column.Items.Add(c);
            if (sel != null && column.Items.Contains(sel)) column.SelectedItem = sel;
        }

        public void ApplyFilter()
        {
            if (!(SourceControl is Janus.Windows.GridEX.GridEX g)) return;
            var c = column.SelectedItem as GridEXColumn;
            g.RootTable.ApplyFilter(c == null || text.Text.Length == 0 ? null
                : new GridEXFilterCondition(c, DefaultConditionOperator == Janus.Data.ConditionOperator.Equal ? ConditionOperator.Equal : ConditionOperator.Contains, text.Text));
        }
    }
}
