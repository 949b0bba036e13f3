// Stand-in for the Janus GridEX object model (Janus.Windows.GridEX): table, columns, rows, cells, layout, format
// styles, enums and event arguments, as far as the program's screens use them. Works on the GridEX stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Data
{
    /// <summary>
    /// This stub has only Equal and Contains. The Janus ConditionOperator also offers operators
    /// such as NotEqual, GreaterThan, BeginsWith and Between.
    /// </summary>
    public enum ConditionOperator { Equal, Contains }
}

namespace Janus.Windows.GridEX
{
    public enum InheritableBoolean { Default, True, False }
    public enum VisualStyle { Office2003, Office2007, Office2010, VS2005 }
    public enum TextAlignment { Near, Center, Far }
    public enum RowType { Record, NewRecord, AddNewRecord }
    public enum RowHeaderContent { RowPosition, RowIndex, Current }
    public enum RowCheckState { Unchecked, Checked }
    public enum FilterConditionOperator { Contains, Like }
    public enum ConditionOperator { Equal, Contains }
    public enum FilterMode { None, Automatic, Manual }
    public enum FilterRowUpdateMode { WhenValueChanges }
    public enum FilterRowButtonStyle { ConditionOperatorDropDown }
    public enum FilterEditType { Combo }
    public enum TotalRowPosition { BottomFixed, TopFixed }
    public enum EnterKeyBehavior { None, NextCell, NextRow, ControlEnter, MoveToNextColumnOrCell }
    public enum NewRowPosition { BottomRow }
    public enum GridLineStyle { Solid }
    public enum CellSelectionMode { SingleCell }
    public enum ExportMode { AllRows, AllPages }
    public enum NumericEditValueType { Decimal, Int32 }
    // A column left at Custom first offers its cell to the screen's InitCustomEdit handler.
    public enum EditType { Custom, NoEdit }
    public enum ButtonStyle { NoButton, Ellipsis }
    public enum AggregateFunction { None, Sum }

    public delegate void ColumnActionEventHandler(object sender, ColumnActionEventArgs e);
    public delegate void RowActionCancelEventHandler(object sender, RowActionCancelEventArgs e);
    public delegate void InitCustomEditEventHandler(object sender, InitCustomEditEventArgs e);
    public delegate void EndCustomEditEventHandler(object sender, EndCustomEditEventArgs e);

    public class ColumnActionEventArgs : EventArgs
    {
        public ColumnActionEventArgs(GridEXColumn column) { Column = column; }
        public GridEXColumn Column { get; }
    }

    public class RowActionCancelEventArgs : CancelEventArgs
    {
        public RowActionCancelEventArgs(GridEXRow row) { Row = row; }
        public GridEXRow Row { get; }
    }

    public class InitCustomEditEventArgs : EventArgs
    {
        public InitCustomEditEventArgs(GridEXColumn column, GridEXRow row, object value, char editChar) { Column = column; Row = row; Value = value; EditChar = editChar; }
        public GridEXColumn Column { get; }
        public GridEXRow Row { get; }
        public object Value { get; }
        /// <summary>The key that started the edit, or '\0'.</summary>
        public char EditChar { get; }
        /// <summary>The screen's control that edits the cell; null leaves the grid's own editor.</summary>
        public Control EditControl { get; set; }
    }

    public class EndCustomEditEventArgs : EventArgs
    {
        public EndCustomEditEventArgs(GridEXColumn column, GridEXRow row, object value) { Column = column; Row = row; Value = value; }
        public GridEXColumn Column { get; }
        public GridEXRow Row { get; }
        /// <summary>The cell's value; when DataChanged is set, the value written back to the cell.</summary>
        public object Value { get; set; }
        public bool DataChanged { get; set; }
    }

    public class GridEXLayout
    {
        /// <summary>Kept as given; the stand-in makes its columns from the bound data.</summary>
        public string LayoutString { get; set; }
    }

    public class GridEXFormatStyle
    {
        public TextAlignment TextAlignment { get; set; }
        public Color BackColor { get; set; }
        public Color BackColorGradient { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
    }

    public class GridEXVisualStyleAreas
    {
        public VisualStyle HeadersStyle { get; set; }
        public VisualStyle ScrollBarsStyle { get; set; }
    }

    public class GridEXTable
    {
        readonly GridEX grid;
        internal GridEXTable(GridEX grid)
        {
            this.grid = grid;
            Columns = new GridEXColumnCollection(grid);
            FormatConditions = new GridEXFormatConditionCollection();
            grid.Grid.CellFormatting += (s, e) =>
            {
                if (e.RowIndex < 0 || e.RowIndex >= grid.Grid.Rows.Count || FormatConditions.Count == 0) return;
                var row = new GridEXRow(grid, e.RowIndex);
                // Only the BackColor and ForeColor of a matching condition reach the cell here.
                // The condition's Font and other style settings are ignored, while GridEX applies
                // the whole format style of the condition.
                foreach (var f in FormatConditions.Where(f => f.Matches(row)))
                {
                    if (!f.FormatStyle.BackColor.IsEmpty) e.CellStyle.BackColor = f.FormatStyle.BackColor;
                    if (!f.FormatStyle.ForeColor.IsEmpty) e.CellStyle.ForeColor = f.FormatStyle.ForeColor;
                }
            };
        }
        public GridEXColumnCollection Columns { get; }
        public GridEXFormatConditionCollection FormatConditions { get; }
        public int HeaderLines { get; set; } = 1;

        /// <summary>Shows only the rows that meet the condition; null shows all rows.</summary>
        public void ApplyFilter(GridEXFilterCondition condition) => grid.Filter(condition);
    }

    public class GridEXFilterCondition
    {
        public GridEXFilterCondition(GridEXColumn column, ConditionOperator conditionOperator, object value1) { Column = column; ConditionOperator = conditionOperator; Value1 = value1; }
        public GridEXColumn Column { get; set; }
        public ConditionOperator ConditionOperator { get; set; }
        public object Value1 { get; set; }

        // A condition without a column is met when some visible column meets it.
        internal IEnumerable<GridEXColumn> Columns(GridEX grid) => grid.RootTable.Columns.Cast<GridEXColumn>().Where(c => c.View != null && c.Visible);

        internal bool Matches(GridEXRow row) => (Column != null ? new[] { Column } : Columns(row.Grid)).Any(c =>
        {
            var v = Convert.ToString(row.Cells[c].Value) ?? "";
            var w = Convert.ToString(Value1) ?? "";
            return ConditionOperator == ConditionOperator.Contains ? v.IndexOf(w, StringComparison.CurrentCultureIgnoreCase) >= 0 : v == w;
        });
    }

    public class GridEXFormatCondition : GridEXFilterCondition
    {
        public GridEXFormatCondition(GridEXColumn column, ConditionOperator conditionOperator, object value1) : base(column, conditionOperator, value1) { }
        public GridEXFormatStyle FormatStyle { get; } = new GridEXFormatStyle();
    }

    public class GridEXFormatConditionCollection : List<GridEXFormatCondition> { }

    public class GridEXColumnCollection : IEnumerable
    {
        readonly GridEX grid;
        readonly List<GridEXColumn> list = new List<GridEXColumn>();
        internal GridEXColumnCollection(GridEX grid) { this.grid = grid; }

        public int Count => list.Count;
        public GridEXColumn this[int index] => list[index];
        /// <summary>The column of that key or data member (any case); one not yet bound is kept and joins the data when it comes.</summary>
        public GridEXColumn this[string key]
        {
            get
            {
                var c = Find(key);
                if (c == null && !string.IsNullOrEmpty(key)) { c = Add(new GridEXColumn(key)); grid.EnsureColumns(); }
                return c;
            }
        }
        public GridEXColumn Add(GridEXColumn column) { column.Table = grid; list.Add(column); return column; }
        internal GridEXColumn Find(string key) =>
            list.FirstOrDefault(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase))
            ?? list.FirstOrDefault(c => string.Equals(c.DataMember, key, StringComparison.OrdinalIgnoreCase));
        internal void Clear() => list.Clear();
        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }

    public class GridEXColumn
    {
        internal GridEX Table;
        internal DataGridViewColumn View;
        internal Type Type;
        internal bool PropReadOnly, visible = true;
        string caption, format;
        int width;

        public GridEXColumn(string key) { Key = key; DataMember = key; }

        public string Key { get; set; }
        public string DataMember { get; set; }
        public string Caption { get => caption ?? DataMember; set { caption = value; Apply(); } }
        public bool Visible { get => visible; set { visible = value; Apply(); } }
        public int Width { get => View?.Width ?? width; set { width = value; Apply(); } }
        public string FormatString { get => format; set { format = value; Apply(); } }
        public string TotalFormatString { get; set; }
        public AggregateFunction AggregateFunction { get; set; }
        /// <summary>Unset (no layout) the column's button is a double-click; set to NoButton it has none.</summary>
        public ButtonStyle ButtonStyle { get => buttonStyle ?? ButtonStyle.NoButton; set => buttonStyle = value; }
        internal ButtonStyle? buttonStyle;
        public FilterEditType FilterEditType { get; set; }
        public EditType EditType { get => editType; set { editType = value; if (View != null) View.ReadOnly = value == EditType.NoEdit || PropReadOnly || Table?.AllowEdit == InheritableBoolean.False; } }
        EditType editType;
        public TypeCode DataTypeCode => Type == null ? TypeCode.Object : Type.GetTypeCode(Type);
        public int Position
        {
            get => View != null ? View.DisplayIndex : -1;
            set { if (View != null && value >= 0 && value < View.DataGridView.Columns.Count) View.DisplayIndex = value; }
        }

        public GridEXValueListItemCollection ValueList => valueList ?? (valueList = new GridEXValueListItemCollection(this));
        GridEXValueListItemCollection valueList;
        public bool HasValueList { get; set; }

        internal void Apply()
        {
            if (View == null) return;
            View.HeaderText = Caption;
            View.Visible = visible;
            if (width > 0) View.Width = width;
            View.DefaultCellStyle.Format = format ?? "";
            if (Type != null && Type != typeof(string) && Type != typeof(bool) && Type.IsPrimitive || Type == typeof(decimal))
                View.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        // Cells of a column with a value list show the text of their value.
        internal void ShowValueList()
        {
            if (View == null || Table == null || listHooked) return;
            listHooked = true;
            Table.Grid.CellFormatting += (s, e) =>
            {
                if (!HasValueList || View == null || e.ColumnIndex != View.Index || e.Value == null) return;
                var item = ValueList.Find(e.Value);
                if (item != null) { e.Value = item.Text; e.FormattingApplied = true; }
            };
        }
        bool listHooked;
    }

    public class GridEXValueListItem
    {
        public GridEXValueListItem(object value, string text) { Value = value; Text = text; }
        public object Value { get; }
        public string Text { get; }
        public override string ToString() => Text;
    }

    public class GridEXValueListItemCollection
    {
        readonly GridEXColumn column;
        internal readonly List<GridEXValueListItem> Items = new List<GridEXValueListItem>();
        internal GridEXValueListItemCollection(GridEXColumn column) { this.column = column; }
        internal GridEXValueListItem Find(object v) => Items.FirstOrDefault(i => Equals(i.Value, v) || Equals(Convert.ToString(i.Value), Convert.ToString(v)));

        // The drop-down a cell of the column is edited in: the list's texts, the cell's own chosen.
        internal ComboBox Box(object value)
        {
            var b = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Tag = this };
            b.Items.AddRange(Items.ToArray());
            b.SelectedItem = Find(value);
            return b;
        }

        /// <summary>Fills the list from the items of a list: the value and the text each read from a member.</summary>
        public void PopulateValueList(IList list, string valueMember, string displayMember)
        {
            Items.Clear();
            foreach (var o in list)
            {
                var p = TypeDescriptor.GetProperties(o);
                Items.Add(new GridEXValueListItem(p.Find(valueMember, true)?.GetValue(o), Convert.ToString(p.Find(displayMember, true)?.GetValue(o))));
            }
            column.ShowValueList();
            column.Table?.Grid.Invalidate();
        }
    }

    public class GridEXRow
    {
        readonly GridEX grid;
        internal GridEX Grid => grid;
        readonly int index;
        internal bool total;
        internal GridEXRow(GridEX grid, int index) { this.grid = grid; this.index = index; }

        public RowType RowType => !total && grid.IsNew(index) ? RowType.NewRecord : RowType.Record;
        /// <summary>The row's place among the records; -1 for the new row.</summary>
        public int Position => total || grid.IsNew(index) ? -1 : index;
        /// <summary>The bound item (a DataRowView for tables and views).</summary>
        public object DataRow => total || index < 0 || index >= grid.Grid.Rows.Count ? null : grid.Grid.Rows[index].DataBoundItem;
        public GridEXCellCollection Cells => new GridEXCellCollection(grid, this);
        public RowCheckState CheckState
        {
            get => grid.IsChecked(index) ? RowCheckState.Checked : RowCheckState.Unchecked;
            set => grid.SetChecked(index, value == RowCheckState.Checked);
        }

        internal object Value(GridEXColumn c)
        {
            if (!total) return grid.CellValue(index, c);
            // The total row holds the sum of a number column over the records.
            decimal sum = 0;
            // This stub sums the column whenever the total row is read, whatever its
            // AggregateFunction, and skips any value that does not parse as a decimal. In GridEX,
            // a column whose AggregateFunction is None shows no total.
            foreach (var r in grid.GetRows())
            {
                var v = grid.CellValue(r.index, c);
                if (v != null && v != DBNull.Value && decimal.TryParse(Convert.ToString(v), out var d)) sum += d;
            }
            return sum;
        }
        internal void SetValue(GridEXColumn c, object v) { if (!total) grid.SetCell(index, c, v); }
    }

    public class GridEXCell
    {
        readonly GridEXRow row;
        internal GridEXCell(GridEXRow row, GridEXColumn column) { this.row = row; Column = column; }
        public GridEXColumn Column { get; }
        public object Value { get => Column == null ? null : row.Value(Column); set { if (Column != null) row.SetValue(Column, value); } }
    }

    public class GridEXCellCollection
    {
        readonly GridEX grid;
        readonly GridEXRow row;
        internal GridEXCellCollection(GridEX grid, GridEXRow row) { this.grid = grid; this.row = row; }
        public GridEXCell this[string key] => new GridEXCell(row, grid.RootTable.Columns.Find(key));
        public GridEXCell this[GridEXColumn column] => new GridEXCell(row, column);
    }

    /// <summary>A list of the grid's columns; checking one shows it, unchecking hides it.</summary>
    public class GridEXFieldChooserControl : CheckedListBox
    {
        GridEX grid;
        public GridEXFieldChooserControl() { CheckOnClick = true; ItemCheck += (s, e) => ((GridEXColumn)Items[e.Index]).Visible = e.NewValue == CheckState.Checked; }
        public GridEX GridEX
        {
            get => grid;
            set
            {
                grid = value;
                Items.Clear();
                DisplayMember = "Caption";
                if (value != null) foreach (GridEXColumn c in value.RootTable.Columns) if (c.View != null) Items.Add(c, c.Visible);
            }
        }
    }
}
