// Stand-in for the Janus GridEX control (Janus.Windows.GridEX.GridEX): a Windows Forms DataGridView inside a
// UserControl that shows and edits the rows of its DataSource, makes its columns from the bound data, and raises
// the GridEX events the screens handle. Layout strings are kept but not read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    /// <summary>
    /// GridEX wraps an InnerGrid bound to DataSource through its CurrencyManager. It builds a
    /// GridEXColumn, with a matching grid column, for each item property that is not a list and is
    /// not already present, both when data is set and after each binding. Adding goes through
    /// AddNewRow, which calls the manager's AddNew and remembers the new row in pendingNew and
    /// pendingItem; cell edits and SetCell set rowDirty. When the cursor leaves a row or the
    /// control, LeaveRow raises the adding or updating events and then keeps the record, drops an
    /// untouched new one, or brings the cursor back on Cancel.
    /// </summary>
    public class GridEX : UserControl, ISupportInitialize
    {
        internal readonly InnerGrid Grid;
        object dataSource;
        string dataMember = "";
        GridEXTable rootTable;
        InheritableBoolean allowEdit, allowAddNew, allowDelete, rowHeaders;
        int eventRow = -1, pendingNew = -1, curRow = -1, customRow;
        bool rowDirty, ensuring;
        object pendingItem;
        Control custom, customParent;
        Rectangle customBounds;
        bool customVisible;
        GridEXColumn customColumn;
        internal char lastChar;
        internal bool secondPress;
        const string CheckName = "\u0001RowCheck";

        public GridEX()
        {
            // With AutoGenerateColumns off, DataGridView makes no columns of its own, so every
            // column comes from EnsureColumns. With AllowUserToAddRows off it shows no blank
            // placeholder row, so a new row is always a record added through AddNewRow.
            Grid = new InnerGrid(this) { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                MultiSelect = false, BackgroundColor = SystemColors.Window, RowHeadersVisible = false, EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2 };
            Controls.Add(Grid);
            Grid.DataBindingComplete += (s, e) => { if (e.ListChangedType == ListChangedType.Reset) { pendingNew = -1; pendingItem = null; rowDirty = false; } EnsureColumns(); };
            Grid.MouseDown += (s, e) => { lastChar = '\0'; if (Grid.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.None && e.Y > Grid.ColumnHeadersHeight) AddNewRow(); };
            Grid.Enter += (s, e) => { if (Grid.Rows.Count == 0) AddNewRow(); };
            Grid.KeyDown += (s, e) => OnKeyDown(e);
            Grid.DoubleClick += (s, e) => OnDoubleClick(e);
            Grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && ColumnOf(e.ColumnIndex) is GridEXColumn c && c.buttonStyle != ButtonStyle.NoButton) ColumnButtonClick?.Invoke(this, new ColumnActionEventArgs(c)); };
            Grid.CurrentCellChanged += (s, e) =>
            {
                int row = Grid.CurrentCell?.RowIndex ?? -1;
                if (row != curRow) { int left = curRow; curRow = row; LeaveRow(left); }
            };
            Grid.CellBeginEdit += OnCellBeginEdit;
            Grid.CellEndEdit += (s, e) => { if (ColumnOf(e.ColumnIndex) != null) CellEdited?.Invoke(this, new ColumnActionEventArgs(ColumnOf(e.ColumnIndex))); };
            Grid.CellValueChanged += (s, e) => { if (e.RowIndex >= 0 && ColumnOf(e.ColumnIndex) != null) rowDirty = true; ShowTotals(); };
            Grid.RowsAdded += (s, e) => ShowTotals();
            Grid.RowsRemoved += (s, e) => ShowTotals();
            Grid.RowPostPaint += PaintRowNumber;
            // Without a DataError handler, DataGridView shows its default error dialog; here a
            // value that fails to convert or commit is cancelled with no message.
            Grid.DataError += (s, e) => { e.ThrowException = false; e.Cancel = true; };
        }

        public event CancelEventHandler AddingRecord, UpdatingRecord, DeletingRecords;
        public event EventHandler RecordAdded, RecordUpdated, RecordsDeleted;
        public event RowActionCancelEventHandler DeletingRecord;
        public event ColumnActionEventHandler CellEdited, ColumnButtonClick;
        public event InitCustomEditEventHandler InitCustomEdit;
        public event EndCustomEditEventHandler EndCustomEdit;

        // ---- data ----
        [DefaultValue(null)]
        public object DataSource { get => dataSource; set { dataSource = value; EnsureColumns(); Watch(); Grid.DataSource = value; if (value is BindingSource bs) bs.DataSourceChanged += OnSourceTyped; } }

        // Mono's CurrencyManager keeps its position when its list is replaced by a shorter one, and the grid's rows follow that
        // position: the current row is brought within the rows before the grid sees the change (this handler precedes the grid's).
        void Watch()
        {
            if (dataSource == null || !(Grid.BindingContext?[dataSource, dataMember] is CurrencyManager cm)) return;
            cm.ListChanged -= KeepPosition;
            cm.ListChanged += KeepPosition;
        }

        static readonly System.Reflection.FieldInfo ListPosition = typeof(CurrencyManager).GetField("listposition", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

        static void KeepPosition(object s, ListChangedEventArgs e)
        {
            var cm = (CurrencyManager)s;
            if (ListPosition != null && (int)ListPosition.GetValue(cm) >= cm.Count) ListPosition.SetValue(cm, cm.Count - 1);
        }

        // A BindingSource bound before it has a list gets its columns, and the grid its rows, once a list is put in it.
        void OnSourceTyped(object s, EventArgs e)
        {
            if (RootTable.Columns.Count > 0 || s != dataSource) return;
            EnsureColumns();
            Grid.DataSource = null;
            Grid.DataSource = dataSource;
        }
        [DefaultValue("")]
        public string DataMember { get => dataMember; set { dataMember = value ?? ""; EnsureColumns(); Grid.DataMember = dataMember; } }
        public GridEXTable RootTable => rootTable ?? (rootTable = new GridEXTable(this));
        public GridEXLayout DesignTimeLayout { get; set; }

        PropertyDescriptorCollection ItemProperties()
        {
            try { return dataSource == null ? null : ListBindingHelper.GetListItemProperties(ListBindingHelper.GetList(dataSource, dataMember)); }
            catch (Exception) { return null; }
        }

        internal void EnsureColumns()
        {
            if (ensuring) return;
            ensuring = true;
            try
            {
                var props = ItemProperties();
                if (props == null) return;
                var cols = RootTable.Columns;
                foreach (PropertyDescriptor p in props)
                    if (p.PropertyType != typeof(IList) && !typeof(IBindingList).IsAssignableFrom(p.PropertyType) && cols.Find(p.Name) == null)
                    {
                        var t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                        cols.Add(new GridEXColumn(p.Name) { visible = t != typeof(Guid) && t != typeof(byte[]) });
                    }
                // Hidden columns go after the shown ones: Mono's horizontal scroll bar spans the shown columns' widths but
                // places its value across all columns by index, so hidden ones in between kept the last ones out of reach.
                foreach (GridEXColumn c in cols.Cast<GridEXColumn>().OrderBy(c => !c.Visible).ToList())
                {
                    var p = props.Find(c.DataMember ?? "", true);
                    if (p == null || c.View != null) continue;
                    c.Type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    c.PropReadOnly = p.IsReadOnly;
                    var v = c.Type == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                    v.Name = c.Key; v.DataPropertyName = p.Name; v.SortMode = DataGridViewColumnSortMode.Automatic;
                    v.Width = Math.Max(100, TextRenderer.MeasureText(c.Caption ?? "", Font).Width + 24);
                    c.View = v;
                    c.Apply();
                    Grid.Columns.Add(v);
                }
                ApplyFlags();
            }
            finally { ensuring = false; }
        }

        /// <summary>Makes the columns again from the bound data.</summary>
        public void RetrieveStructure()
        {
            RootTable.Columns.Clear();
            Grid.Columns.Clear();
            EnsureColumns();
        }

        void ApplyFlags()
        {
            bool edit = allowEdit != InheritableBoolean.False;
            foreach (GridEXColumn c in RootTable.Columns)
                if (c.View != null) c.View.ReadOnly = !edit || c.EditType == EditType.NoEdit || c.PropReadOnly;
            Grid.SelectionMode = edit ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            Grid.RowHeadersVisible = rowHeaders == InheritableBoolean.True;
            // A read-only grid gets a check box per row: the rows GetCheckedRows gives back.
            var check = Grid.Columns[CheckName];
            if (!edit && check == null && Grid.Columns.Count > 0)
                Grid.Columns.Insert(0, new DataGridViewCheckBoxColumn { Name = CheckName, HeaderText = "", Width = 28, ReadOnly = false, AutoSizeMode = DataGridViewAutoSizeColumnMode.None });
            else if (edit && check != null) Grid.Columns.Remove(check);
        }

        // ---- flags and looks ----
        public InheritableBoolean AllowEdit { get => allowEdit; set { allowEdit = value; ApplyFlags(); } }
        public InheritableBoolean AllowAddNew { get => allowAddNew; set { allowAddNew = value; ApplyFlags(); } }
        public InheritableBoolean AllowDelete { get => allowDelete; set { allowDelete = value; ApplyFlags(); } }
        public InheritableBoolean RowHeaders { get => rowHeaders; set { rowHeaders = value; ApplyFlags(); } }
        public bool AllowColumnDrag { get => Grid.AllowUserToOrderColumns; set => Grid.AllowUserToOrderColumns = value; }
        public bool ColumnAutoResize
        {
            get => Grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill;
            set => Grid.AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
        }
        public RowHeaderContent RowHeaderContent { get; set; }
        public EnterKeyBehavior EnterKeyBehavior { get; set; } = EnterKeyBehavior.NextRow;
        public InheritableBoolean AllowRemoveColumns { get; set; }
        public InheritableBoolean TableHeaders { get; set; }
        /// <summary>True shows a line under the grid with the sum of each number column.</summary>
        public InheritableBoolean TotalRow { get => totalRow; set { totalRow = value; ShowTotals(); } }
        InheritableBoolean totalRow;
        Label totalBar;
        bool totalsDue;

        void ShowTotals()
        {
            if (totalRow == InheritableBoolean.True && totalBar == null)
            {
                totalBar = new Label { Dock = DockStyle.Bottom, Height = 22, TextAlign = ContentAlignment.MiddleLeft, BorderStyle = BorderStyle.FixedSingle };
                Controls.Add(totalBar);
                totalBar.SendToBack();
            }
            if (totalBar == null) return;
            totalBar.Visible = totalRow == InheritableBoolean.True;
            if (!totalBar.Visible || totalsDue || !IsHandleCreated) return;
            totalsDue = true;
            Later(() =>
            {
                totalsDue = false;
                var total = GetTotalRow();
                totalBar.Text = string.Join("    ", RootTable.Columns.Cast<GridEXColumn>()
                    .Where(c => c.View != null && c.Visible && (c.AggregateFunction == AggregateFunction.Sum || c.Type == typeof(decimal) || c.Type == typeof(double)))
                    .Select(c => c.Caption + ": " + ((decimal)total.Cells[c].Value).ToString(c.TotalFormatString ?? c.FormatString ?? "N0")));
            });
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Binds again now that the form gives the grid its binding context.
            if (dataSource != null) { Grid.DataSource = null; Grid.DataMember = dataMember; Watch(); Grid.DataSource = dataSource; }
            ShowTotals();
        }
        public bool AutoEdit { get; set; }
        public TotalRowPosition TotalRowPosition { get; set; }
        /// <summary>Automatic shows a filter box over the grid: the rows where some column holds the typed text.</summary>
        public FilterMode FilterMode
        {
            get => filterMode;
            set
            {
                filterMode = value;
                if (value == FilterMode.Automatic && filterBox == null)
                {
                    filterBox = new TextBox { Dock = DockStyle.Top };
                    filterBox.TextChanged += (s, e) => RootTable.ApplyFilter(filterBox.Text.Length == 0 ? null : new GridEXFilterCondition(null, ConditionOperator.Contains, filterBox.Text));
                    Controls.Add(filterBox);
                    filterBox.SendToBack();
                }
                if (filterBox != null) filterBox.Visible = value == FilterMode.Automatic;
            }
        }
        FilterMode filterMode;
        TextBox filterBox;
        public FilterRowUpdateMode FilterRowUpdateMode { get; set; }
        public FilterRowButtonStyle FilterRowButtonStyle { get; set; }
        public FilterConditionOperator DefaultFilterRowComparison { get; set; }
        public NewRowPosition NewRowPosition { get; set; }
        public GridLineStyle GridLineStyle { get; set; }
        public CellSelectionMode CellSelectionMode { get; set; }
        public VisualStyle VisualStyle { get; set; }
        public bool GroupByBoxVisible { get; set; }
        public bool RecordNavigator { get; set; }
        public bool AlternatingColors { get; set; }
        public Color FlatBorderColor { get; set; }
        public object BuiltInTextsData { get; set; }
        public GridEXVisualStyleAreas VisualStyleAreas { get; } = new GridEXVisualStyleAreas();
        public GridEXFormatStyle HeaderFormatStyle { get; } = new GridEXFormatStyle();
        public GridEXFormatStyle RowFormatStyle { get; } = new GridEXFormatStyle();
        public GridEXFormatStyle TableHeaderFormatStyle { get; } = new GridEXFormatStyle();
        public GridEXFormatStyle TotalRowFormatStyle { get; } = new GridEXFormatStyle();

        void PaintRowNumber(object s, DataGridViewRowPostPaintEventArgs e)
        {
            if (!Grid.RowHeadersVisible || Grid.Rows[e.RowIndex].IsNewRow || RowHeaderContent == RowHeaderContent.Current) return;
            var r = Grid.GetCellDisplayRectangle(-1, e.RowIndex, false);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), Font, r, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        // ---- rows, columns, values ----
        internal GridEXColumn ColumnOf(int viewIndex) =>
            viewIndex < 0 ? null : RootTable.Columns.Cast<GridEXColumn>().FirstOrDefault(c => c.View != null && c.View.Index == viewIndex);
        internal int CurrentIndex => eventRow >= 0 ? eventRow : Grid.CurrentCell?.RowIndex ?? -1;
        internal bool IsNew(int i) => i >= 0 && i == pendingNew;
        internal GridEXRow RowAt(int i) => i < 0 || i >= Grid.Rows.Count ? null : new GridEXRow(this, i);

        public GridEXRow CurrentRow => RowAt(CurrentIndex);
        public GridEXColumn CurrentColumn => ColumnOf(Grid.CurrentCell?.ColumnIndex ?? -1);
        public GridEXRow[] GetRows() => Enumerable.Range(0, Grid.Rows.Count).Where(i => !IsNew(i)).Select(i => new GridEXRow(this, i)).ToArray();
        public GridEXRow[] GetCheckedRows() => GetRows().Where(r => r.CheckState == RowCheckState.Checked).ToArray();
        public GridEXRow GetTotalRow() => new GridEXRow(this, -1) { total = true };
        public int RowCount => Grid.Rows.Count;
        public int RecordCount => GetRows().Length;

        public int Row
        {
            get => CurrentIndex;
            set { if (value >= 0 && value < Grid.Rows.Count) Grid.CurrentCell = Grid.Rows[value].Cells[FirstVisible(Grid.CurrentCell?.ColumnIndex ?? 0)]; }
        }
        public int Col
        {
            get => Grid.CurrentCell?.ColumnIndex ?? -1;
            set { var v = value >= 0 && value < RootTable.Columns.Count ? RootTable.Columns[value].View : null; if (v != null && v.Visible && Grid.CurrentCell != null) Grid.CurrentCell = Grid.Rows[Grid.CurrentCell.RowIndex].Cells[v.Index]; }
        }
        int FirstVisible(int preferred)
        {
            if (preferred >= 0 && preferred < Grid.Columns.Count && Grid.Columns[preferred].Visible) return preferred;
            var v = Grid.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
            return v == null ? 0 : v.Index;
        }
        public void MoveFirst() { if (Grid.Rows.Count > 0 && Grid.Columns.Count > 0) Row = 0; }

        public object GetValue(string key) => CellValue(CurrentIndex, RootTable.Columns.Find(key));
        public void SetValue(string key, object value) => SetCell(RowToSet(), RootTable.Columns.Find(key), value);
        int RowToSet() { if (CurrentIndex < 0) AddNewRow(); return CurrentIndex; }

        internal object CellValue(int row, GridEXColumn c)
        {
            if (c?.View == null || row < 0 || row >= Grid.Rows.Count) return null;
            return Grid.Rows[row].Cells[c.View.Index].Value;
        }

        internal void SetCell(int row, GridEXColumn c, object value)
        {
            if (c?.View == null || row < 0 || row >= Grid.Rows.Count) return;
            var cell = Grid.Rows[row].Cells[c.View.Index];
            cell.Value = Convert(value, c.Type);
            rowDirty = true;
            if (cell.IsInEditMode) Grid.RefreshEdit();
            Grid.InvalidateRow(row);
        }

        static object Convert(object v, Type t)
        {
            if (v == null || v == DBNull.Value || t == null || t.IsInstanceOfType(v)) return v;
            try
            {
                if (t == typeof(Guid)) return new Guid(v.ToString());
                if (t.IsEnum) return Enum.ToObject(t, v);
                return System.Convert.ChangeType(v, t);
            }
            // An empty text clears a cell of another type (a Guid or number column set to "").
            catch (Exception) { return v is string text && text.Trim().Length == 0 ? null : v; }
        }

        internal bool IsChecked(int row) => row >= 0 && Grid.Columns[CheckName] is DataGridViewColumn c && Equals(Grid.Rows[row].Cells[c.Index].Value, true);
        internal void SetChecked(int row, bool value) { if (row >= 0 && Grid.Columns[CheckName] is DataGridViewColumn c) Grid.Rows[row].Cells[c.Index].Value = value; }

        /// <summary>Shows again what the data source now holds.</summary>
        public void Refetch() { Sync(); Grid.Invalidate(); ShowTotals(); }

        /// <summary>Shows only the rows that meet the condition (all rows for null): through the list's own filter where it has one.</summary>
        internal void Filter(GridEXFilterCondition c)
        {
            var list = Manager?.List;
            var view = dataSource as IBindingListView ?? list as IBindingListView;
            if (view != null && view.SupportsFiltering)
            {
                var v = System.Convert.ToString(c?.Value1)?.Replace("'", "''");
                var like = v == null ? null : System.Text.RegularExpressions.Regex.Replace(v, @"[\[\]%*]", "[$0]");
                var cols = c == null ? null : c.Column != null ? new[] { c.Column } : c.Columns(this);
                view.Filter = c == null ? null : string.Join(" OR ", cols.Where(k => k.View != null).Select(k => c.ConditionOperator == ConditionOperator.Contains
                    ? "CONVERT([" + k.View.DataPropertyName + "], 'System.String') LIKE '%" + like + "%'"
                    : "[" + k.View.DataPropertyName + "] = '" + v + "'"));
                return;
            }
            var keep = Grid.Rows.Cast<DataGridViewRow>().Select(r => c == null || c.Matches(new GridEXRow(this, r.Index))).ToList();
            int first = keep.IndexOf(true);
            if (first >= 0) Row = first;
            for (int i = 0; i < keep.Count; i++)
                try { Grid.Rows[i].Visible = keep[i]; } catch (InvalidOperationException) { }
        }

        /// <summary>Deletes the current record after DeletingRecords and DeletingRecord let it.</summary>
        internal void DeleteCurrent()
        {
            int row = CurrentIndex;
            var cm = Manager;
            if (allowDelete != InheritableBoolean.True || cm == null || row < 0 || row >= cm.Count) return;
            var all = new CancelEventArgs();
            DeletingRecords?.Invoke(this, all);
            var one = new RowActionCancelEventArgs(RowAt(row)) { Cancel = all.Cancel };
            if (!all.Cancel) DeletingRecord?.Invoke(this, one);
            if (one.Cancel) return;
            if (row == pendingNew) { pendingNew = -1; pendingItem = null; }
            rowDirty = false;
            cm.RemoveAt(row);
            curRow = Grid.CurrentCell?.RowIndex ?? -1;
            RecordsDeleted?.Invoke(this, EventArgs.Empty);
        }

        // ---- editing events ----
        CurrencyManager Manager => Grid.DataSource == null ? null : Grid.BindingContext?[Grid.DataSource, Grid.DataMember] as CurrencyManager;

        /// <summary>Adds an empty record to the data source and puts the cursor on it (the new row).</summary>
        internal void AddNewRow()
        {
            var cm = Manager;
            if (allowAddNew != InheritableBoolean.True || allowEdit == InheritableBoolean.False || pendingNew >= 0 && !rowDirty || cm == null || Grid.Columns.Count == 0) return;
            if (pendingNew >= 0 && !LeaveRow(pendingNew)) return;
            try { cm.AddNew(); } catch (Exception) { return; }
            pendingNew = cm.Position;
            pendingItem = cm.Current;
            rowDirty = false;
            if (pendingNew >= 0 && pendingNew < Grid.Rows.Count)
                Grid.CurrentCell = Grid.Rows[pendingNew].Cells[FirstVisible(Grid.CurrentCell?.ColumnIndex ?? -1)];
        }

        // Leaving a row: an untouched new row is dropped; a changed one is offered to AddingRecord or UpdatingRecord,
        // whose Cancel brings the cursor back to it. As in Janus, a new record is added when its row is left with its
        // values: AddingRecord, then the record joins the list (its position is announced, as for an added record, while
        // the cursor is still on it), then RecordAdded.
        internal bool LeaveRow(int row)
        {
            bool isNew = row >= 0 && row == pendingNew, dirty = rowDirty;
            var list = Manager?.List;
            var item = isNew ? pendingItem : list != null && row >= 0 && row < list.Count ? list[row] : null;
            rowDirty = false;
            if (isNew) { pendingNew = -1; pendingItem = null; }
            if (item == null) return false;
            if (isNew && !dirty)
            {
                Later(() => { Drop(list, item); Sync(); });
                return false;
            }
            if (!dirty) return false;
            var a = new CancelEventArgs();
            eventRow = row;
            try { (isNew ? AddingRecord : UpdatingRecord)?.Invoke(this, a); }
            finally { eventRow = -1; }
            if (a.Cancel)
            {
                Later(() =>
                {
                    if (pendingNew >= 0 && pendingNew < list.Count && !ReferenceEquals(list[pendingNew], item))
                    {
                        var extra = pendingItem;
                        pendingNew = -1; pendingItem = null;
                        Drop(list, extra);
                    }
                    int i = list.IndexOf(item);
                    if (i < 0 || i >= Grid.Rows.Count) return;
                    if (isNew) { pendingNew = i; pendingItem = item; }
                    rowDirty = true;
                    curRow = i;
                    Grid.CurrentCell = Grid.Rows[i].Cells[FirstVisible(Grid.CurrentCell?.ColumnIndex ?? -1)];
                });
                return false;
            }
            if (isNew && Manager is CurrencyManager cm && cm.Position == list.IndexOf(item))
            {
                try { cm.EndCurrentEdit(); } catch (Exception) { }
                typeof(CurrencyManager).GetMethod("OnPositionChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.Invoke(cm, new object[] { EventArgs.Empty });
            }
            (isNew ? RecordAdded : RecordUpdated)?.Invoke(this, EventArgs.Empty);
            Later(Sync);
            return true;
        }

        void Later(MethodInvoker action) { if (IsHandleCreated && !IsDisposed && !Disposing) BeginInvoke(action); }

        /// <summary>Commits the new or changed row when the cursor leaves the grid.</summary>
        protected override void OnLeave(EventArgs e)
        {
            EndCustom(true);
            int row = curRow;
            bool isNew = row >= 0 && row == pendingNew;
            if (row >= 0 && (rowDirty || isNew) && LeaveRow(row) && isNew)
                try { Manager?.EndCurrentEdit(); } catch (Exception) { }
            base.OnLeave(e);
        }

        static void Drop(IList list, object item)
        {
            try
            {
                if (item is System.Data.DataRowView v) { if (v.Row.RowState == System.Data.DataRowState.Detached) v.CancelEdit(); else v.Delete(); }
                else if (list.Contains(item)) list.Remove(item);
            }
            catch (Exception) { }
        }

        void Sync()
        {
            var cm = Manager;
            if (cm != null && cm.Count != Grid.Rows.Count) { pendingNew = -1; cm.Refresh(); }
        }


        // A column edited through a screen's own control: InitCustomEdit offers it, EndCustomEdit takes its value back.
        void OnCellBeginEdit(object s, DataGridViewCellCancelEventArgs e)
        {
            var c = ColumnOf(e.ColumnIndex);
            if (secondPress) { e.Cancel = true; return; }
            if (c == null || (InitCustomEdit == null || c.EditType != EditType.Custom) && !c.HasValueList) { lastChar = '\0'; return; }
            var a = new InitCustomEditEventArgs(c, RowAt(e.RowIndex), CellValue(e.RowIndex, c), lastChar);
            lastChar = '\0';
            if (InitCustomEdit != null && c.EditType == EditType.Custom) InitCustomEdit(this, a);
            // A column with a value list is edited in a drop-down of its texts.
            if (a.EditControl == null && c.HasValueList) a.EditControl = c.ValueList.Box(a.Value);
            if (a.EditControl == null) return;
            e.Cancel = true;
            int row = e.RowIndex;
            Later(() => ShowCustom(a.EditControl, c, row));
        }

        void ShowCustom(Control ed, GridEXColumn c, int row)
        {
            if (custom != null || row >= Grid.Rows.Count) return;
            custom = ed; customColumn = c; customRow = row;
            customParent = ed.Parent; customBounds = ed.Bounds; customVisible = ed.Visible;
            var r = Grid.GetCellDisplayRectangle(c.View.Index, row, false);
            Controls.Add(ed);
            ed.Bounds = new Rectangle(r.X + Grid.Left, r.Y + Grid.Top, Math.Max(r.Width, 40), Math.Max(r.Height, ed.Height));
            ed.Visible = true;
            ed.BringToFront();
            ed.Focus();
            ed.KeyDown += CustomKeyDown;
            ed.Leave += CustomLeave;
        }

        void CustomLeave(object s, EventArgs e) => EndCustom(true);

        void CustomKeyDown(object s, KeyEventArgs e) { if (CustomKey(e.KeyData)) e.Handled = e.SuppressKeyPress = true; }

        // Enter and Escape end a screen's edit box, Up and Down also move the row (Down on the last row opens a new one), as in
        // the grid's own box. Taken before Mono hands the form (KeyPreview) the Enter's character, which moves the focus on.
        protected override bool ProcessDialogKey(Keys keyData) => custom != null && CustomKey(keyData) || base.ProcessDialogKey(keyData);

        bool CustomKey(Keys k)
        {
            bool move = k == Keys.Down || k == Keys.Up;
            if ((k & Keys.KeyCode) != Keys.Enter && (k & Keys.KeyCode) != Keys.Escape && !move) return false;
            EndCustom((k & Keys.KeyCode) != Keys.Escape);
            Grid.Focus();
            if (move) Grid.Move(k);
            return true;
        }

        void EndCustom(bool commit)
        {
            var ed = custom;
            if (ed == null) return;
            custom = null;
            ed.KeyDown -= CustomKeyDown;
            ed.Leave -= CustomLeave;
            if (ed.Tag is GridEXValueListItemCollection) { if (commit && ((ComboBox)ed).SelectedItem is GridEXValueListItem i) SetCell(customRow, customColumn, i.Value); }
            else if (commit && EndCustomEdit != null && customRow < Grid.Rows.Count)
            {
                var a = new EndCustomEditEventArgs(customColumn, RowAt(customRow), CellValue(customRow, customColumn));
                eventRow = customRow;
                try { EndCustomEdit(this, a); } finally { eventRow = -1; }
                if (a.DataChanged) SetCell(customRow, customColumn, a.Value);
            }
            Controls.Remove(ed);
            customParent?.Controls.Add(ed);
            ed.Bounds = customBounds;
            ed.Visible = customVisible;
            // The edit is over: CellEdited follows, as after the grid's own editor.
            if (!commit || customRow >= Grid.Rows.Count) return;
            eventRow = customRow;
            try { CellEdited?.Invoke(this, new ColumnActionEventArgs(customColumn)); } finally { eventRow = -1; }
        }

        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Grid.Focus(); }
        public void BeginInit() { }
        public void EndInit() { }

        internal class InnerGrid : DataGridView
        {
            readonly GridEX owner;
            public InnerGrid(GridEX owner) { this.owner = owner; }

            bool EnterAsTab(Keys k) => (k & Keys.KeyCode) == Keys.Enter && (k & Keys.Modifiers) == 0
                && (owner.EnterKeyBehavior == EnterKeyBehavior.NextCell || owner.EnterKeyBehavior == EnterKeyBehavior.MoveToNextColumnOrCell);

            // Down on the last row, or Tab (Enter) on its last cell, opens a new row where the grid lets rows be added.
            bool AtEnd(Keys k)
            {
                var c = CurrentCell;
                if (c == null || c.RowIndex != Rows.Count - 1 || (k & Keys.Modifiers) != 0) return false;
                if ((k & Keys.KeyCode) == Keys.Down) return true;
                var last = Columns.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None);
                return ((k & Keys.KeyCode) == Keys.Tab || EnterAsTab(k)) && last != null && c.ColumnIndex == last.Index;
            }
            bool NewRowKey(Keys k)
            {
                if (!AtEnd(k)) return false;
                if (IsCurrentCellInEditMode) EndEdit();
                int rows = Rows.Count;
                owner.AddNewRow();
                return Rows.Count > rows;
            }
            // A new row is left (and its record added) before the cursor moves to another row.
            protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
            {
                int row = CurrentCellAddress.Y;
                if (rowIndex >= 0 && rowIndex != row && owner.IsNew(row)) owner.LeaveRow(row);
                return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
            }
            /// <summary>
            /// Plain DataGridView moves Enter down to the next row. Here, with NextCell or
            /// MoveToNextColumnOrCell, Enter is handled as Tab, and Down, Tab or Enter at the end
            /// of the last row first tries to add a row.
            /// </summary>
            protected override bool ProcessDialogKey(Keys keyData) => NewRowKey(keyData) || base.ProcessDialogKey(EnterAsTab(keyData) ? Keys.Tab : keyData);
            internal void Move(Keys k) => ProcessDataGridViewKey(new KeyEventArgs(k));
            protected override bool ProcessDataGridViewKey(KeyEventArgs e)
            {
                // Delete with no edit open goes to DeleteCurrent, which raises the deleting events
                // and removes the record through the currency manager. DataGridView's own row
                // deletion is not used, since AllowUserToDeleteRows is off.
                if (e.KeyData == Keys.Delete && !IsCurrentCellInEditMode && owner.AllowDelete == InheritableBoolean.True) { owner.DeleteCurrent(); return true; }
                return NewRowKey(e.KeyData) || (EnterAsTab(e.KeyData) ? ProcessTabKey(Keys.Tab) : base.ProcessDataGridViewKey(e));
            }
            // A tick in the row check column counts at once: its edit is committed when it becomes dirty (Mono's check cell
            // marks no dirty state, so its click commits too), not when the cell is left.
            protected override void OnCurrentCellDirtyStateChanged(EventArgs e) { base.OnCurrentCellDirtyStateChanged(e); CommitCheck(); }
            protected override void OnCellContentClick(DataGridViewCellEventArgs e) { base.OnCellContentClick(e); CommitCheck(); }
            void CommitCheck() { if (IsCurrentCellInEditMode && CurrentCell?.OwningColumn.Name == CheckName) CommitEdit(DataGridViewDataErrorContexts.Commit); }
            // The second press of a double-click is the column's button (ColumnButtonClick), not the start of an edit.
            protected override void OnMouseDown(MouseEventArgs e) { owner.secondPress = e.Clicks > 1; try { base.OnMouseDown(e); } finally { owner.secondPress = false; } }
            protected override void OnKeyDown(KeyEventArgs e)
            {
                var k = e.KeyCode;
                owner.lastChar = k >= Keys.D0 && k <= Keys.D9 && !e.Shift ? (char)('0' + (k - Keys.D0))
                    : k >= Keys.NumPad0 && k <= Keys.NumPad9 ? (char)('0' + (k - Keys.NumPad0))
                    : k >= Keys.A && k <= Keys.Z ? (char)((e.Shift ? 'A' : 'a') + (k - Keys.A)) : '\0';
                base.OnKeyDown(e);
            }
        }
    }
}
