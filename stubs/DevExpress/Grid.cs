// Stand-in for DevExpress.XtraGrid (no registry serves DevExpress), built on a WinForms
// DataGridView: GridControl shows its DataSource (a list or a BindingSource) with one column per
// public property of the row type, and its GridView gives the rows, selection, focus, hit tests,
// the new-item row, editing, deleting, copying and the events the views use. A row handle is the
// row's index; the new-item row has GridControl.NewItemRowHandle.
using System;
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
        Value,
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
            lines.AddRange(Grid.Rows.Cast<DataGridViewRow>().Where(g => !g.IsNewRow && g.Visible).Select(MainView.RowText));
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

        internal GridColumn(GridView view, string fieldName, Type columnType)
        {
            this.view = view;
            FieldName = fieldName;
            Name = "col" + fieldName;
            ColumnType = columnType;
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
                pick.Items.AddRange(comboBox.Items.ToArray());
                var index = Shown.Index;
                Shown = pick;
                Fill();
                if (index >= 0)
                {
                    view.GridControl.Grid.Columns.RemoveAt(index);
                    view.GridControl.Grid.Columns.Insert(index, pick);
                }
            }
        }

        internal DataGridViewColumn Shown { get; private set; }

        public void BestFit()
        {
            if (Shown.DataGridView != null)
            {
                Shown.DataGridView.AutoResizeColumn(Shown.Index);
            }
        }

        internal void Apply()
        {
            Shown.ReadOnly = !OptionsColumn.AllowEdit;
        }

        private void Fill()
        {
            Shown.Name = Name;
            Shown.HeaderText = FieldName;
            Shown.DataPropertyName = FieldName;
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

    public class ValidateRowEventArgs : RowObjectEventArgs
    {
        public ValidateRowEventArgs(int rowHandle, object row)
            : base(rowHandle, row)
        {
            Valid = true;
        }

        public bool Valid { get; set; }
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
        Top,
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
        private readonly HashSet<int> editedRows = new HashSet<int>();
        private int addedRow = -1;
        private int focusedRow = -1;

        public GridView(GridControl gridControl)
        {
            GridControl = gridControl;
            Columns = new List<GridColumn>();
            OptionsView = new GridOptionsView(this);
            OptionsBehavior = new GridOptionsBehavior(this);
            var grid = gridControl.Grid;
            grid.DataError += (sender, e) => e.ThrowException = false;
            grid.CurrentCellChanged += (sender, e) => OnFocusChanged();
            grid.RowsAdded += (sender, e) => Raise(RowCountChanged);
            grid.UserAddedRow += (sender, e) => addedRow = e.Row.Index - 1;
            grid.RowsRemoved += (sender, e) => Raise(RowCountChanged);
            grid.CellValueChanged += (sender, e) => OnCellValueChanged(e.RowIndex);
            grid.RowValidating += (sender, e) => OnRowValidating(e);
            grid.RowValidated += (sender, e) => OnRowValidated(e.RowIndex);
            grid.CellBeginEdit += (sender, e) => Raise(ShowingEditor, e);
            grid.CellMouseClick += (sender, e) => OnCellMouseClick(e);
            grid.MouseUp += (sender, e) => Raise(MouseUp, new MouseEventArgs(e.Button, e.Clicks, ToControl(e.Location).X, ToControl(e.Location).Y, e.Delta));
            grid.DoubleClick += (sender, e) => Raise(DoubleClick);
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
            get { return Rows.Count(); }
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
                var grid = GridControl.Grid;
                var index = value == GridControl.NewItemRowHandle ? grid.NewRowIndex : value;
                if (index >= 0 && index < grid.Rows.Count)
                {
                    grid.CurrentCell = grid.Rows[index].Cells.Cast<DataGridViewCell>().FirstOrDefault(g => g.Visible);
                }
            }
        }

        private IEnumerable<DataGridViewRow> Rows
        {
            get { return GridControl.Grid.Rows.Cast<DataGridViewRow>().Where(g => !g.IsNewRow); }
        }

        public override object GetRow(int rowHandle)
        {
            var grid = GridControl.Grid;
            var index = rowHandle == GridControl.NewItemRowHandle ? (addedRow >= 0 ? addedRow : grid.NewRowIndex) : rowHandle;
            return index >= 0 && index < grid.Rows.Count ? grid.Rows[index].DataBoundItem : null;
        }

        public object GetFocusedRow()
        {
            return GetRow(FocusedRowHandle);
        }

        public int[] GetSelectedRows()
        {
            return GridControl.Grid.SelectedRows.Cast<DataGridViewRow>().Where(g => !g.IsNewRow).Select(g => g.Index).OrderBy(g => g).ToArray();
        }

        public void SelectRow(int rowHandle)
        {
            if (rowHandle >= 0 && rowHandle < GridControl.Grid.Rows.Count)
            {
                GridControl.Grid.Rows[rowHandle].Selected = true;
            }
        }

        public bool IsNewItemRow(int rowHandle)
        {
            return rowHandle == GridControl.NewItemRowHandle;
        }

        /// <summary>
        /// Removes the selected rows from the grid and from its list.
        /// </summary>
        public void DeleteSelectedRows()
        {
            foreach (var index in GetSelectedRows().Reverse())
            {
                GridControl.Grid.Rows.RemoveAt(index);
            }
        }

        /// <summary>
        /// Puts the selected rows' display texts on the clipboard, a row a line, cells separated
        /// by tabs.
        /// </summary>
        public void CopyToClipboard()
        {
            var rows = GetSelectedRows().Select(g => RowText(GridControl.Grid.Rows[g])).ToArray();
            if (rows.Length > 0)
            {
                Clipboard.SetText(string.Join(Environment.NewLine, rows));
            }
        }

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            var value = GridControl.Grid.Rows[rowHandle].Cells[column.Shown.Index].FormattedValue;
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

        /// <summary>
        /// Makes one column per public property of the row type, shows the rows, and tells the
        /// data source and the row count changed.
        /// </summary>
        internal void Bind()
        {
            var grid = GridControl.Grid;
            var source = GridControl.DataSource;
            grid.DataSource = null;
            grid.Columns.Clear();
            Columns.Clear();
            editedRows.Clear();
            addedRow = -1;
            if (source != null)
            {
                foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(source))
                {
                    var column = new GridColumn(this, property.Name, property.PropertyType);
                    Columns.Add(column);
                    grid.Columns.Add(column.Shown);
                }

                grid.DataSource = source;
            }

            ApplyOptions();
            Raise(DataSourceChanged);
            Raise(RowCountChanged);
            OnFocusChanged();
        }

        internal void ApplyOptions()
        {
            var grid = GridControl.Grid;
            grid.ReadOnly = !OptionsBehavior.Editable;
            Columns.ForEach(g => g.Apply());
            grid.AllowUserToAddRows = OptionsBehavior.Editable && OptionsBehavior.AllowAddRows == DefaultBoolean.True && OptionsView.NewItemRowPosition != NewItemRowPosition.None && GridControl.DataSource != null;
        }

        internal void ApplyFilter()
        {
            var grid = GridControl.Grid;
            var filter = OptionsView.ShowAutoFilterRow ? GridControl.FilterBox.Text : string.Empty;
            var manager = grid.DataSource == null ? null : (CurrencyManager)grid.BindingContext[grid.DataSource];
            if (manager != null)
            {
                manager.SuspendBinding();
            }

            foreach (var row in Rows)
            {
                row.Visible = RowText(row).IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
            }

            if (manager != null)
            {
                manager.ResumeBinding();
            }
        }

        private int Handle(DataGridViewRow row)
        {
            return row.IsNewRow || row.Index == addedRow ? GridControl.NewItemRowHandle : row.Index;
        }

        private Point ToControl(Point gridPoint)
        {
            return new Point(gridPoint.X + GridControl.Grid.Left, gridPoint.Y + GridControl.Grid.Top);
        }

        private void OnFocusChanged()
        {
            var row = GridControl.Grid.CurrentRow;
            var index = row == null ? -1 : row.Index;
            if (index != focusedRow)
            {
                focusedRow = index;
                Raise(FocusedRowChanged);
            }
        }

        private void OnCellValueChanged(int rowIndex)
        {
            if (rowIndex < 0)
            {
                return;
            }

            if (rowIndex != addedRow)
            {
                editedRows.Add(rowIndex);
            }
        }

        private void OnRowValidating(DataGridViewCellCancelEventArgs e)
        {
            if (ValidateRow == null || e.RowIndex < 0 || GridControl.Grid.Rows[e.RowIndex].IsNewRow)
            {
                return;
            }

            var args = new ValidateRowEventArgs(Handle(GridControl.Grid.Rows[e.RowIndex]), GetRow(e.RowIndex));
            ValidateRow(this, args);
            e.Cancel = !args.Valid;
        }

        /// <summary>
        /// A row left after its values changed is posted: RowUpdated, with the new-item row's
        /// handle for a row the user added.
        /// </summary>
        private void OnRowValidated(int rowIndex)
        {
            if (rowIndex < 0 || rowIndex >= GridControl.Grid.Rows.Count)
            {
                return;
            }

            int handle;
            if (rowIndex == addedRow)
            {
                handle = GridControl.NewItemRowHandle;
            }
            else if (editedRows.Remove(rowIndex))
            {
                handle = rowIndex;
            }
            else
            {
                return;
            }

            var row = GridControl.Grid.Rows[rowIndex].DataBoundItem;
            if (RowUpdated != null)
            {
                RowUpdated(this, new RowObjectEventArgs(handle, row));
            }

            if (rowIndex == addedRow)
            {
                addedRow = -1;
            }
        }

        private void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || RowClick == null)
            {
                return;
            }

            var cell = GridControl.Grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            var location = ToControl(new Point(cell.X + e.X, cell.Y + e.Y));
            RowClick(this, new RowClickEventArgs(e.Button, location, CalcHitInfo(location)));
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void Raise(CancelEventHandler handler, DataGridViewCellCancelEventArgs e)
        {
            if (handler != null)
            {
                var args = new CancelEventArgs();
                handler(this, args);
                e.Cancel = args.Cancel;
            }
        }

        private void Raise(MouseEventHandler handler, MouseEventArgs e)
        {
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
