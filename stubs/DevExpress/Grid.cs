// Stand-in for DevExpress.XtraGrid (no registry serves DevExpress), built on a WinForms
// DataGridView in unbound mode: GridControl shows its DataSource (a list or a BindingSource) with
// one column per public property of the row type, and its GridView gives the rows, selection,
// focus, hit tests, the new-item row, editing (values are written to the row objects, a row is
// posted when left, the new-item row once a value is typed), deleting, copying and the events
// the views use. A row handle is the row's index; the new-item row has
// GridControl.NewItemRowHandle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode
    {
        Default,
        DisplayText
    }

    public class GridControl : EditorContainer, IPrintable
    {
        public const int InvalidRowHandle = int.MinValue;

        public const int NewItemRowHandle = int.MinValue + 1;

        private object dataSource;

        public GridControl()
        {
            Grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                ReadOnly = true
            };
            FilterBox = new TextBox { Dock = DockStyle.Top, Visible = false };
            Controls.Add(Grid);
            Controls.Add(FilterBox);
            BindingContext = new BindingContext();
            MainView = new GridView(this);
        }

        public GridView MainView { get; private set; }

        /// <summary>
        /// A list, or a BindingSource whose DataSource changes are followed.
        /// </summary>
        public object DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                var bindingSource = dataSource as BindingSource;
                if (bindingSource != null)
                {
                    bindingSource.DataSourceChanged -= OnBindingSourceChanged;
                }

                dataSource = value;
                bindingSource = value as BindingSource;
                if (bindingSource != null)
                {
                    bindingSource.DataSourceChanged += OnBindingSourceChanged;
                }

                MainView.Bind();
            }
        }

        internal DataGridView Grid { get; private set; }

        internal TextBox FilterBox { get; private set; }

        public void ShowPrintPreview()
        {
            var link = new PrintableComponentLink { Component = this, PrintingSystem = new PrintingSystem() };
            link.CreateDocument();
            link.PrintingSystem.ShowPrintPreview();
        }

        /// <summary>
        /// The column captions, then each visible row's display texts, separated by tabs.
        /// </summary>
        public IList<string> GetPrintLines()
        {
            var lines = new List<string> { string.Join("\t", MainView.Columns.Select(g => g.FieldName)) };
            lines.AddRange(MainView.PrintedRows().Select(MainView.RowText));
            return lines;
        }

        private void OnBindingSourceChanged(object sender, EventArgs e)
        {
            MainView.Bind();
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        private readonly GridColumn column;
        private bool allowEdit = true;

        internal OptionsColumn(GridColumn column)
        {
            this.column = column;
        }

        /// <summary>
        /// AllowGroup, AllowSort and AllowIncrementalSearch here, like OptionsFilter.AllowFilter
        /// and the column's SortMode, are only stored and never read in this stub. In DevExpress
        /// they control grouping, sorting, incremental search and filtering.
        /// </summary>
        public DefaultBoolean AllowGroup { get; set; }

        public DefaultBoolean AllowSort { get; set; }

        public bool AllowIncrementalSearch { get; set; }

        public bool AllowEdit
        {
            get { return allowEdit; }
            set { allowEdit = value; column.Apply(); }
        }
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; }
    }

    /// <summary>
    /// A column of the grid, shown by a DataGridView column: a text box, or a drop-down of the
    /// items of a RepositoryItemComboBox set as ColumnEdit.
    /// </summary>
    public class GridColumn
    {
        private readonly GridView view;
        private RepositoryItem columnEdit;

        internal GridColumn(GridView view, PropertyDescriptor property)
        {
            this.view = view;
            Property = property;
            FieldName = property.Name;
            Name = "col" + property.Name;
            ColumnType = property.PropertyType;
            OptionsColumn = new OptionsColumn(this);
            OptionsFilter = new OptionsColumnFilter();
            Shown = new DataGridViewTextBoxColumn();
            Fill();
        }

        public string FieldName { get; private set; }

        public string Name { get; set; }

        public Type ColumnType { get; private set; }

        public OptionsColumn OptionsColumn { get; private set; }

        public OptionsColumnFilter OptionsFilter { get; private set; }

        public ColumnSortMode SortMode { get; set; }

        public RepositoryItem ColumnEdit
        {
            get
            {
                return columnEdit;
            }
            set
            {
                columnEdit = value;
                var comboBox = value as RepositoryItemComboBox;
                if (comboBox == null)
                {
                    return;
                }

                var pick = new DataGridViewComboBoxColumn { DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox };
                // The items are copied once, when ColumnEdit is set, so items added to the combo
                // box later never show in this stub. In DevExpress the editor reads the repository
                // item's Items. Setting any other repository item here changes nothing that is
                // shown.
                pick.Items.AddRange(comboBox.Items.ToArray());
                var index = Shown.Index;
                Shown = pick;
                Fill();
                if (index >= 0)
                {
                    view.GridControl.Grid.Columns.RemoveAt(index);
                    view.GridControl.Grid.Columns.Insert(index, pick);
                    view.ShowValues(this);
                }
            }
        }

        internal DataGridViewColumn Shown { get; private set; }

        internal PropertyDescriptor Property { get; private set; }

        public void BestFit()
        {
            if (Shown.DataGridView != null)
            {
                Shown.DataGridView.AutoResizeColumn(Shown.Index);
            }
        }

        internal void Apply()
        {
            Shown.ReadOnly = !OptionsColumn.AllowEdit || Property.IsReadOnly;
        }

        private void Fill()
        {
            Shown.Name = Name;
            Shown.HeaderText = FieldName;
            Shown.ValueType = ColumnType;
            Apply();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class RowObjectEventArgs : EventArgs
    {
        public RowObjectEventArgs(int rowHandle, object row)
        {
            RowHandle = rowHandle;
            Row = row;
        }

        public int RowHandle { get; private set; }

        public object Row { get; private set; }
    }

    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);

    /// <summary>
    /// This stub's ValidateRowEventArgs has no Valid or ErrorText, so a ValidateRow handler cannot
    /// reject a row and Post always goes on. In DevExpress, setting Valid to false keeps the row
    /// from being posted.
    /// </summary>
    public class ValidateRowEventArgs : RowObjectEventArgs
    {
        public ValidateRowEventArgs(int rowHandle, object row)
            : base(rowHandle, row)
        {
        }
    }

    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);

    public abstract class ColumnView : Component
    {
        public abstract object GetRow(int rowHandle);
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest
    {
        None,
        Column,
        RowCell
    }

    /// <summary>
    /// What lies under a point of the grid control.
    /// </summary>
    public class GridHitInfo
    {
        public GridHitInfo(Point hitPoint)
        {
            HitPoint = hitPoint;
            RowHandle = GridControl.InvalidRowHandle;
        }

        public Point HitPoint { get; private set; }

        public GridHitTest HitTest { get; internal set; }

        public int RowHandle { get; internal set; }

        public GridColumn Column { get; internal set; }

        public bool InRow
        {
            get { return HitTest == GridHitTest.RowCell; }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum NewItemRowPosition
    {
        None,
        Bottom
    }

    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseButtons button, Point location, GridHitInfo hitInfo)
            : base(button, 1, location.X, location.Y, 0)
        {
            HitInfo = hitInfo;
        }

        public GridHitInfo HitInfo { get; private set; }
    }

    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class GridOptionsView
    {
        private readonly GridView view;
        private bool showAutoFilterRow;
        private NewItemRowPosition newItemRowPosition;

        internal GridOptionsView(GridView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Shows a filter box above the rows; only rows whose text holds what is typed there stay.
        /// </summary>
        public bool ShowAutoFilterRow
        {
            get { return showAutoFilterRow; }
            set { showAutoFilterRow = value; view.GridControl.FilterBox.Visible = value; view.ApplyFilter(); }
        }

        public NewItemRowPosition NewItemRowPosition
        {
            get { return newItemRowPosition; }
            set { newItemRowPosition = value; view.ApplyOptions(); }
        }
    }

    public class GridOptionsBehavior
    {
        private readonly GridView view;
        private DefaultBoolean allowAddRows;
        private bool editable = true;

        internal GridOptionsBehavior(GridView view)
        {
            this.view = view;
        }

        public DefaultBoolean AllowAddRows
        {
            get { return allowAddRows; }
            set { allowAddRows = value; view.ApplyOptions(); }
        }

        public DefaultBoolean AllowDeleteRows { get; set; }

        public bool Editable
        {
            get { return editable; }
            set { editable = value; view.ApplyOptions(); }
        }
    }

    public class GridView : ColumnView
    {
        private static readonly object NewItemRowMarker = new object();
        private IList rows;
        private object newItem;
        private int editedRow = -1;
        private int currentRow = -1;
        private bool filling;

        public GridView(GridControl gridControl)
        {
            GridControl = gridControl;
            Columns = new List<GridColumn>();
            OptionsView = new GridOptionsView(this);
            OptionsBehavior = new GridOptionsBehavior(this);
            var grid = gridControl.Grid;
            grid.DataError += (sender, e) => e.ThrowException = false;
            grid.CurrentCellChanged += (sender, e) => OnCurrentCellChanged();
            grid.CellValueChanged += (sender, e) => OnCellValueChanged(e.RowIndex, e.ColumnIndex);
            grid.CellBeginEdit += (sender, e) => OnShowingEditor(e);
            grid.CellEndEdit += (sender, e) => OnCellEndEdit(e.RowIndex);
            grid.CellMouseClick += (sender, e) => OnCellMouseClick(e);
            grid.MouseUp += (sender, e) => OnMouseUp(e);
            grid.DoubleClick += (sender, e) => Raise(DoubleClick);
            grid.Validating += (sender, e) => Post();
            gridControl.FilterBox.TextChanged += (sender, e) => ApplyFilter();
        }

        public event EventHandler FocusedRowChanged;

        public event EventHandler RowCountChanged;

        public event EventHandler DataSourceChanged;

        public event RowClickEventHandler RowClick;

        public event MouseEventHandler MouseUp;

        public event EventHandler DoubleClick;

        public event RowObjectEventHandler RowUpdated;

        public event CancelEventHandler ShowingEditor;

        public event ValidateRowEventHandler ValidateRow;

        public GridControl GridControl { get; private set; }

        public List<GridColumn> Columns { get; private set; }

        public GridOptionsView OptionsView { get; private set; }

        public GridOptionsBehavior OptionsBehavior { get; private set; }

        public int RowCount
        {
            get { return DataRows.Count(); }
        }

        public int FocusedRowHandle
        {
            get
            {
                var row = GridControl.Grid.CurrentRow;
                return row == null ? GridControl.InvalidRowHandle : Handle(row);
            }
            set
            {
                var row = Row(value);
                if (row != null)
                {
                    GridControl.Grid.CurrentCell = row.Cells.Cast<DataGridViewCell>().FirstOrDefault(g => g.Visible);
                }
            }
        }

        private IEnumerable<DataGridViewRow> DataRows
        {
            get { return GridControl.Grid.Rows.Cast<DataGridViewRow>().Where(g => g.Tag != NewItemRowMarker); }
        }

        private bool NewItemRowShown
        {
            get { return OptionsBehavior.Editable && OptionsBehavior.AllowAddRows == DefaultBoolean.True && OptionsView.NewItemRowPosition != NewItemRowPosition.None && rows != null; }
        }

        /// <summary>
        /// The row object; for the new-item row, the object being typed into it, if any.
        /// </summary>
        public override object GetRow(int rowHandle)
        {
            var row = Row(rowHandle);
            return row == null ? null : row.Tag == NewItemRowMarker ? newItem : row.Tag;
        }

        public object GetFocusedRow()
        {
            return GetRow(FocusedRowHandle);
        }

        public int[] GetSelectedRows()
        {
            return GridControl.Grid.SelectedRows.Cast<DataGridViewRow>().Where(g => g.Tag != NewItemRowMarker).Select(g => g.Index).OrderBy(g => g).ToArray();
        }

        public void SelectRow(int rowHandle)
        {
            var row = Row(rowHandle);
            if (row != null)
            {
                row.Selected = true;
            }
        }

        public void UnselectRow(int rowHandle)
        {
            var row = Row(rowHandle);
            if (row != null)
            {
                row.Selected = false;
            }
        }

        public bool IsNewItemRow(int rowHandle)
        {
            return rowHandle == GridControl.NewItemRowHandle;
        }

        /// <summary>
        /// Removes the selected rows from the grid and their objects from the list.
        /// </summary>
        public void DeleteSelectedRows()
        {
            editedRow = -1;
            foreach (var index in GetSelectedRows().Reverse())
            {
                rows.Remove(GridControl.Grid.Rows[index].Tag);
                GridControl.Grid.Rows.RemoveAt(index);
            }

            Raise(RowCountChanged);
        }

        /// <summary>
        /// Puts the selected rows' display texts on the clipboard, a row a line, cells separated
        /// by tabs.
        /// </summary>
        public void CopyToClipboard()
        {
            var selected = GetSelectedRows().Select(g => RowText(GridControl.Grid.Rows[g])).ToArray();
            if (selected.Length > 0)
            {
                Clipboard.SetText(string.Join(Environment.NewLine, selected));
            }
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            var value = Row(rowHandle).Cells[column.Shown.Index].FormattedValue;
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// What lies under a point given in the grid control's coordinates.
        /// </summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            var grid = GridControl.Grid;
            var info = new GridHitInfo(point);
            var hit = grid.HitTest(point.X - grid.Left, point.Y - grid.Top);
            if (hit.ColumnIndex >= 0)
            {
                info.Column = Columns.FirstOrDefault(g => g.Shown.Index == hit.ColumnIndex);
                info.HitTest = GridHitTest.Column;
            }

            if (hit.Type == DataGridViewHitTestType.Cell && hit.RowIndex >= 0)
            {
                info.RowHandle = Handle(grid.Rows[hit.RowIndex]);
                info.HitTest = GridHitTest.RowCell;
            }

            return info;
        }

        /// <summary>
        /// BeginDataUpdate and EndDataUpdate only suspend and resume the DataGridView's layout in
        /// this stub. In DevExpress they stop the view from reacting to data changes until the
        /// update ends, and then refresh it.
        /// </summary>
        public void BeginDataUpdate()
        {
            GridControl.Grid.SuspendLayout();
        }

        public void EndDataUpdate()
        {
            GridControl.Grid.ResumeLayout();
        }

        internal string RowText(DataGridViewRow row)
        {
            return string.Join("\t", row.Cells.Cast<DataGridViewCell>().Select(g => g.FormattedValue == null ? string.Empty : g.FormattedValue.ToString()));
        }

        internal IEnumerable<DataGridViewRow> PrintedRows()
        {
            return DataRows.Where(g => g.Visible);
        }

        /// <summary>
        /// Makes one column per public property of the row type, shows a row per object, and tells
        /// the data source and the row count changed.
        /// </summary>
        internal void Bind()
        {
            var grid = GridControl.Grid;
            var source = GridControl.DataSource;
            var bindingSource = source as BindingSource;
            filling = true;
            grid.Rows.Clear();
            grid.Columns.Clear();
            // Each bind drops every column together with its settings, such as ColumnEdit and
            // OptionsColumn, and makes new ones from the row type's properties. DevExpress keeps
            // columns already defined when the data source changes.
            Columns.Clear();
            newItem = null;
            editedRow = -1;
            currentRow = -1;
            rows = bindingSource != null ? (bindingSource.DataSource == null ? null : bindingSource.List) : source as IList;
            var properties = rows == null ? new PropertyDescriptorCollection(null) : ListBindingHelper.GetListItemProperties(source);
            foreach (PropertyDescriptor property in properties)
            {
                var column = new GridColumn(this, property);
                Columns.Add(column);
                grid.Columns.Add(column.Shown);
            }

            if (rows != null)
            {
                foreach (var item in rows)
                {
                    grid.Rows[grid.Rows.Add()].Tag = item;
                }
            }

            Columns.ForEach(ShowValues);
            filling = false;
            ApplyOptions();
            Raise(DataSourceChanged);
            Raise(RowCountChanged);
            OnCurrentCellChanged();
        }

        internal void ShowValues(GridColumn column)
        {
            var wasFilling = filling;
            filling = true;
            foreach (var row in DataRows)
            {
                row.Cells[column.Shown.Index].Value = column.Property.GetValue(row.Tag);
            }

            filling = wasFilling;
        }

        internal void ApplyOptions()
        {
            var grid = GridControl.Grid;
            grid.ReadOnly = !OptionsBehavior.Editable;
            Columns.ForEach(g => g.Apply());
            var newItemRow = Row(GridControl.NewItemRowHandle);
            if (NewItemRowShown && newItemRow == null)
            {
                AddNewItemRow();
            }
            else if (!NewItemRowShown && newItemRow != null)
            {
                grid.Rows.Remove(newItemRow);
                newItem = null;
            }
        }

        internal void ApplyFilter()
        {
            // The auto filter row is one text box matched against each row's whole tab-joined
            // text, ignoring case; for example, "ab" keeps a row whose texts are "xAB" and "1".
            // DevExpress instead shows a filter row with a cell per column that filters on that
            // column's values.
            var filter = OptionsView.ShowAutoFilterRow ? GridControl.FilterBox.Text : string.Empty;
            foreach (var row in DataRows)
            {
                row.Visible = RowText(row).IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
            }
        }

        private DataGridViewRow Row(int rowHandle)
        {
            var grid = GridControl.Grid;
            if (rowHandle == GridControl.NewItemRowHandle)
            {
                return grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(g => g.Tag == NewItemRowMarker);
            }

            return rowHandle >= 0 && rowHandle < grid.Rows.Count ? grid.Rows[rowHandle] : null;
        }

        private int Handle(DataGridViewRow row)
        {
            return row.Tag == NewItemRowMarker ? GridControl.NewItemRowHandle : row.Index;
        }

        private void AddNewItemRow()
        {
            var row = GridControl.Grid.Rows[GridControl.Grid.Rows.Add()];
            row.Tag = NewItemRowMarker;
            row.HeaderCell.Value = "*";
        }

        /// <summary>
        /// Writes an edited cell to its row object; the first value typed into the new-item row
        /// makes its object.
        /// </summary>
        private void OnCellValueChanged(int rowIndex, int columnIndex)
        {
            if (filling || rowIndex < 0 || columnIndex < 0)
            {
                return;
            }

            var row = GridControl.Grid.Rows[rowIndex];
            var column = Columns.First(g => g.Shown.Index == columnIndex);
            if (row.Tag == NewItemRowMarker && newItem == null)
            {
                newItem = Activator.CreateInstance(ListBindingHelper.GetListItemType(rows));
            }

            try
            {
                column.Property.SetValue(row.Tag == NewItemRowMarker ? newItem : row.Tag, row.Cells[columnIndex].Value);
                editedRow = rowIndex;
            }
            catch (Exception)
            {
                row.Cells[columnIndex].Value = column.Property.GetValue(row.Tag == NewItemRowMarker ? newItem : row.Tag);
            }
        }

        /// <summary>
        /// A value typed into the new-item row posts it at once, so a new empty new-item row
        /// follows it.
        /// </summary>
        private void OnCellEndEdit(int rowIndex)
        {
            var grid = GridControl.Grid;
            if (rowIndex == editedRow && grid.Rows[rowIndex].Tag == NewItemRowMarker && grid.IsHandleCreated)
            {
                // The new-item row is posted right after the edit of the first cell that changed a
                // value, so its object joins the list before the user moves on. In DevExpress the
                // new row is posted only when focus leaves it or the edit is ended for the whole
                // row.
                grid.BeginInvoke((MethodInvoker)Post);
            }
        }

        private void OnCurrentCellChanged()
        {
            var row = GridControl.Grid.CurrentRow;
            var index = row == null ? -1 : row.Index;
            if (index != currentRow)
            {
                // The focused row is selected, as is a row clicked without Ctrl or Shift.
                if (row != null && !row.Selected)
                {
                    if ((Control.ModifierKeys & (Keys.Control | Keys.Shift)) == 0)
                    {
                        GridControl.Grid.ClearSelection();
                    }

                    row.Selected = true;
                }

                Post();
                currentRow = index;
                Raise(FocusedRowChanged);
            }
        }

        /// <summary>
        /// Posts the row whose values changed: a new-item row's object joins the list, and
        /// RowUpdated tells which row was posted.
        /// </summary>
        private void Post()
        {
            if (editedRow < 0 || editedRow >= GridControl.Grid.Rows.Count)
            {
                return;
            }

            var row = GridControl.Grid.Rows[editedRow];
            editedRow = -1;
            var handle = Handle(row);
            var item = GetRow(handle);
            if (ValidateRow != null)
            {
                ValidateRow(this, new ValidateRowEventArgs(handle, item));
            }

            if (row.Tag == NewItemRowMarker)
            {
                rows.Add(item);
                row.Tag = item;
                row.HeaderCell.Value = null;
                newItem = null;
                filling = true;
                Columns.ForEach(g => row.Cells[g.Shown.Index].Value = g.Property.GetValue(item));
                filling = false;
                AddNewItemRow();
                Raise(RowCountChanged);
            }

            if (RowUpdated != null)
            {
                RowUpdated(this, new RowObjectEventArgs(handle, item));
            }
        }

        private void OnShowingEditor(DataGridViewCellCancelEventArgs e)
        {
            if (ShowingEditor != null)
            {
                var args = new CancelEventArgs();
                ShowingEditor(this, args);
                e.Cancel = args.Cancel;
            }
        }

        private void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || RowClick == null)
            {
                return;
            }

            var cell = GridControl.Grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            var location = new Point(cell.X + e.X + GridControl.Grid.Left, cell.Y + e.Y + GridControl.Grid.Top);
            RowClick(this, new RowClickEventArgs(e.Button, location, CalcHitInfo(location)));
        }

        private void OnMouseUp(MouseEventArgs e)
        {
            if (MouseUp != null)
            {
                MouseUp(this, new MouseEventArgs(e.Button, e.Clicks, e.X + GridControl.Grid.Left, e.Y + GridControl.Grid.Top, e.Delta));
            }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
