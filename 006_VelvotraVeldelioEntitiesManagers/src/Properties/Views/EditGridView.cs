/*
 * A DevExpress grid view is attached through OwnerGridView and tied to the EntityGridViewModel
 * held in DataContext. Focus and row-count changes push the selected row object into the view
 * model's Current. Finished row edits become Add or Update calls, and the Delete key or button
 * runs Delete for the selected rows. Each data source change reformats the columns, reapplies the
 * Editable, Insertable and Removable flags and refreshes the bottom toolbar. OwnerGridView must be
 * set before the selection helpers, FormatColumn or EvaluateEditableCommand run, because they
 * dereference it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using Velvotra.Veldelio.EntitiesManagers.Presentation.ViewModels;
using Velvotra.Veldelio.UI.ViewModels;
using Velvotra.Veldelio.UI.Winform.UserControls;
using Velvotra.Veldelio.UI.Winform.Views;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;

namespace Velvotra.Veldelio.EntitiesManagers.Presentation.Properties.Views
{
    public partial class EditGridView : BaseView
    {
        #region Constructor.

        /// <summary>
        /// Builds the toolbar, dock controls, printing components and copy popup from the designer
        /// part; no grid view exists until OwnerGridView is assigned.
        /// </summary>
        public EditGridView()
        {
            InitializeComponent();
        }
        #endregion

        #region Public properties.

        /// <summary>
        /// There is no backing field: the state is read from and written to the toolbar item, with
        /// true mapping to BarItemVisibility.Always and false to Never.
        /// </summary>
        [DefaultValue(true)]
        [Category("(Velvotra)")]
        public bool ValidButtonVisible
        {
            get { return IsVisible(validBarButtonItem); }
            set { SetVisible(validBarButtonItem, value); }
        }

        [Category("(Velvotra)")]
        [DefaultValue(true)]
        public bool DeleteButtonVisible
        {
            get { return IsVisible(deleteBarButtonItem); }
            set { SetVisible(deleteBarButtonItem, value); }
        }

        [Category("(Velvotra)")]
        [DefaultValue(true)]
        public bool CancelButtonVisible
        {
            get { return IsVisible(cancelBarButtonItem); }
            set { SetVisible(cancelBarButtonItem, value); }
        }

        /// <summary>
        /// Editable gates the other two flags: EvaluateEditableCommand and Delete ignore Insertable
        /// and Removable while it is false, and UpdateToolBarStatus then disables the valid, cancel
        /// and delete buttons.
        /// </summary>
        [DefaultValue(true)]
        [Category("(Velvotra)")]
        public bool Editable { get; set; }

        [DefaultValue(true)]
        [Category("(Velvotra)")]
        public bool Insertable { get; set; }

        [Category("(Velvotra)")]
        [DefaultValue(true)]
        public bool Removable { get; set; }

        [Category("(Velvotra)")]
        public GridView OwnerGridView
        {
            get { return gridView; }
            set
            {
                // Every grid event this control reacts to is subscribed here, so none of the
                // handlers below run until a view is assigned.
                gridView = value;
                // Keeps Current in step with the focused row, then refreshes the buttons, since
                // delete depends on having a selection.
                gridView.FocusedRowChanged += (sender, e) =>
                    {
                        var gridViewModel = DataContext as EntityGridViewModel;
                        if (gridViewModel != null)
                            gridViewModel.Current = GetSelectItem();
                        UpdateToolBarStatus();
                    };
                // RowCountChanged gets two handlers; this one is subscribed first and resyncs
                // Current, and the one added below refreshes the toolbar and selects row 0 when
                // nothing is selected.
                gridView.RowCountChanged += (sender, e) =>
                    {
                        var gridViewModel = DataContext as EntityGridViewModel;
                        if (gridViewModel == null || gridView == null) return;
                        gridViewModel.Current = GetSelectItem();
                    };
                // New data brings new columns. FormatColumn sets AllowEdit true on every column,
                // and EvaluateEditableCommand runs after it, so the Editable flag has the final
                // say over editing.
                gridView.DataSourceChanged += (sender, e) =>
                    {
                        FormatColumn();
                        EvaluateEditableCommand();
                        UpdateToolBarStatus();
                    };

                gridView.RowClick += OnGridViewRowClick;
                gridView.MouseUp += OnGridViewMouseUp;
                gridView.DoubleClick += OnGridViewMouseDoubleClickEventHandler;
                gridView.RowCountChanged += OnGridViewRowCountChangedEventHandler;
                gridView.RowUpdated += OnRowUpdated;
                gridView.ShowingEditor += OnShowingEditor;
                gridView.ValidateRow += OnValidateRow;
            }
        }

        [Category("(Velvotra)")]
        public BarBuilder BarBuilder { get; private set; }

        [Category("(Velvotra)")]
        public GridControl OwnerGrid { get; set; }

        #endregion

        #region Event Handler for BarButton.

        private void OnValidBarButtonItemClick(object sender, ItemClickEventArgs e)
        {
            // The child controls are validated first, so pending cell values are committed before
            // CanValid is checked; the button then stays disabled until the next
            // UpdateToolBarStatus recomputes it.
            ParentForm.ValidateChildren();

            var entityViewModel = DataContext as EntityGridViewModel;
            if (entityViewModel != null && entityViewModel.CanValid())
            {
                entityViewModel.Valid();
                validBarButtonItem.Enabled = false;
            }
        }

        private void OnDeleteBarButtonItemClick(object sender, ItemClickEventArgs e)
        {
            Delete();
        }

        private void OnCancelBarButtonItemClick(object sender, ItemClickEventArgs e)
        {
            var entityViewModel = DataContext as EntityGridViewModel;
            if (entityViewModel != null && entityViewModel.CanCancel())
                entityViewModel.Cancel();
        }

        private void OnPrintBarButtonItemClick(object sender, ItemClickEventArgs e)
        {
            // Does nothing when no grid control has been assigned.
            if (OwnerGrid != null)
                OwnerGrid.ShowPrintPreview();
        }

        private void OnExportBarButtonItemClick(object sender, ItemClickEventArgs e)
        {
            // The link renders OwnerGrid into printingSystem, and the export below writes that
            // rendered document, not the grid directly.
            printableComponentLink.Component = OwnerGrid;
            printableComponentLink.CreateDocument();
            // A random name in the temp folder, which the export writes and the shell opens with
            // the program registered for that extension.
            string tmpName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xls");
            if (!String.IsNullOrEmpty(tmpName))
            {
                printingSystem.ExportToXls(tmpName, new XlsExportOptions(TextExportMode.Value, true, false, true, false));
                System.Diagnostics.Process.Start(tmpName);
            }
        }

        /// <summary>
        /// Each click flips the auto-filter row on or off; with no OwnerGridView the click does
        /// nothing.
        /// </summary>
        private void OnFilterBarButtonItemClick(object sender, ItemClickEventArgs e)
        {
            if (OwnerGridView != null)
                OwnerGridView.OptionsView.ShowAutoFilterRow = !OwnerGridView.OptionsView.ShowAutoFilterRow;
        }

        #endregion

        #region Event Handler for PopupMenu.
        /// <summary>
        /// A right click inside a row opens the copy menu. The clicked row becomes focused and
        /// selected only when at most one row is selected, so a multi-row selection survives: with
        /// rows 2 and 5 selected, right-clicking row 7 keeps 2 and 5.
        /// </summary>
        private void OnGridViewRowClick(object sender, RowClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                var gridView = sender as GridView;
                GridHitInfo info = gridView.CalcHitInfo(e.Location);
                if (info.InRow)
                {
                    if (GetSelectItems() == null || GetSelectItems().Length == 1 || GetSelectItems().Length == 0)
                    {
                        gridView.FocusedRowHandle = info.RowHandle;
                        gridView.SelectRow(info.RowHandle);
                    }

                    // The hit point is stored so the copy handler can later find the row and
                    // column that were under the click.
                    lastPosition = e.HitInfo.HitPoint;
                    popupMenu.ShowPopup(barManager, Control.MousePosition);
                }
            }
        }

        /// <summary>
        /// Also opens the menu on a right mouse-up over a row, but only when a column was hit
        /// there.
        /// </summary>
        private void OnGridViewMouseUp(object sender, MouseEventArgs e)
        {
            GridHitInfo hitInfo = gridView.CalcHitInfo(e.Location);
            if (hitInfo.InRow && e.Button == MouseButtons.Right)
            {
                GridColumn col = hitInfo.Column;
                if (col == null) return;

                popupMenu.ShowPopup(barManager, Control.MousePosition);
            }
        }
        #endregion

        #region Event Handler for GridView.
        
        /// <summary>
        /// EventArgs carry no location, so the current mouse position is converted to grid client
        /// coordinates. Only a hit on a data cell starts editing, through GridViewModel rather than
        /// EntityGridViewModel.
        /// </summary>
        private void OnGridViewMouseDoubleClickEventHandler(object sender, EventArgs e)
        {
            var pos = gridView.GridControl.PointToClient(MousePosition);
            GridHitInfo info = gridView.CalcHitInfo(pos);
            if (info.HitTest == GridHitTest.RowCell)
            {
                var gridViewModel = DataContext as GridViewModel;
                if (gridViewModel != null && gridViewModel.CanEdit())
                    gridViewModel.Edit();
            }
        }
        
        /// <summary>
        /// When rows exist but none is selected, the first row is selected so that Current and
        /// delete have a target.
        /// </summary>
        private void OnGridViewRowCountChangedEventHandler(object sender, EventArgs e)
        {
            UpdateToolBarStatus();
            if (gridView.RowCount > 0 && GetSelectItem() == null)
                gridView.SelectRow(0);
        }
        #endregion

        #region Event Handler for BarItem.
        /// <summary>
        /// Copies the single display text of the cell under the last right-click when a column was
        /// hit there; otherwise the view's own CopyToClipboard copies the selection.
        /// </summary>
        private void OnCopyBarButtonItemItemClick(object sender, ItemClickEventArgs e)
        {
            GridHitInfo info = gridView.CalcHitInfo(lastPosition);
            GridColumn col = info.Column;
            if (col == null)
                gridView.CopyToClipboard();
            else
            {
                Clipboard.SetText(gridView.GetRowCellDisplayText(info.RowHandle, info.Column));
            }
        }
        #endregion
               
        #region Implementation(UpdateToolBarStatus).

        /// <summary>
        /// Button states are computed inside CrossThreadCall. With no EntityGridViewModel in
        /// DataContext the buttons keep their current state.
        /// </summary>
        public virtual void UpdateToolBarStatus()
        {
            CrossThreadCall(new MethodInvoker(() =>
                {
                    var entityViewModel = DataContext as EntityGridViewModel;
                    if (entityViewModel == null)
                        return;
                    validBarButtonItem.Enabled = Editable && entityViewModel.CanValid();
                    cancelBarButtonItem.Enabled = Editable && entityViewModel.CanCancel();
                    deleteBarButtonItem.Enabled = Editable && GetSelectItem() != null;
                }));
        }
        #endregion

        #region Member Disappeared.
        /// <summary>
        /// Only Always counts as visible; any other visibility value reads as hidden.
        /// </summary>
        public static bool IsVisible(BarButtonItem item)
        {
            return item.Visibility == BarItemVisibility.Always;
        }

        /// <summary>
        /// Writes the property only when the state changes, e.g. setting true on an item already at
        /// Always leaves it untouched.
        /// </summary>
        public static void SetVisible(BarItem item, bool value)
        {
            if (value && item.Visibility != BarItemVisibility.Always)
            {
                item.Visibility = BarItemVisibility.Always;
            }
            else if (!value && item.Visibility != BarItemVisibility.Never)
            {
                item.Visibility = BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// Returns the row object for the first handle GetSelectedRows gives, or null when the view
        /// has no rows or nothing is selected.
        /// </summary>
        public object GetSelectItem()
        {
            if (OwnerGridView.RowCount >= 1)
            {
                int[] rows = OwnerGridView.GetSelectedRows();
                if (rows.Length != 0)
                {
                    return OwnerGridView.GetRow(rows[0]);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null, not an empty array, when there are no rows or no selection; the callers
        /// test for null.
        /// </summary>
        public object[] GetSelectItems()
        {
            if (OwnerGridView.RowCount >= 1)
            {
                int[] rows = OwnerGridView.GetSelectedRows();
                if (rows.Length != 0)
                {
                    var items = new object[rows.Length];
                    for (var i = 0; i < rows.Length; i++)
                    {
                        items[i] = OwnerGridView.GetRow(rows[i]);
                    }
                    return items;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs inside BeginDataUpdate and EndDataUpdate so the view refreshes once after all
        /// columns change. Value-type columns sort by value and all others by display text. Columns
        /// whose type implements IEntity get a dropdown editor filled from the view model.
        /// </summary>
        public void FormatColumn()
        {
            OwnerGridView.BeginDataUpdate();
            foreach (GridColumn c in OwnerGridView.Columns)
            {
                c.OptionsColumn.AllowGroup = DefaultBoolean.True;
                c.OptionsColumn.AllowSort = DefaultBoolean.True;
                c.OptionsFilter.AllowFilter = true;
                c.OptionsColumn.AllowEdit = true;
                c.OptionsColumn.AllowIncrementalSearch = true;

                c.BestFit();
                if (c.ColumnType.IsValueType)
                {
                    c.SortMode = ColumnSortMode.Default;
                }
                else
                {
                    c.SortMode = ColumnSortMode.DisplayText;
                }

                if (typeof(Velvotra.Veldelio.Commons.Entities.IEntity).IsAssignableFrom(c.ColumnType))
                {
                    var entityViewModel = DataContext as EntityGridViewModel;
                    if (entityViewModel != null)
                    {
                        // HideTextEditor lets the user pick from the listed items but not type
                        // free text; the name joins the column name and field name.
                        var editor = new RepositoryItemComboBox();
                        editor.TextEditStyle = TextEditStyles.HideTextEditor;
                        editor.Name = c.Name + "_" + c.FieldName;

                        // The Dependencies entry for the field must be an IEnumerable<object>; a
                        // missing key or any other value leaves the dropdown empty.
                        if (entityViewModel.Dependencies.ContainsKey(c.FieldName))
                        {
                            var options = entityViewModel.Dependencies[c.FieldName] as IEnumerable<object>;
                            if (options != null)
                            {
                                foreach (var o in options)
                                {
                                    editor.Items.Add(o);
                                }
                            }
                        }
                        if (!((EditorContainer)OwnerGridView.GridControl).RepositoryItems.Contains(editor))
                            ((EditorContainer)OwnerGridView.GridControl).RepositoryItems.Add(editor);

                        c.ColumnEdit = editor;


                    }
                }

            }
            OwnerGridView.EndDataUpdate();
        }
        #endregion

        #region About Validate and Show Editor.


        private void OnShowingEditor(object sender, CancelEventArgs e)
        {
            var gridView = sender as GridView;

            if (this.gridView.IsNewItemRow(gridView.FocusedRowHandle))
            {
            }
        }

        private void OnValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            var gridView = sender as DevExpress.XtraGrid.Views.Base.ColumnView;
            object o = gridView.GetRow(e.RowHandle);
            if (o == null)
            {
            }
        }

        /// <summary>
        /// Everything is first reset to read-only, then editing, insertion and deletion are enabled
        /// only as the flags allow. For example, Editable true, Insertable false and Removable true
        /// gives editable cells, no new-item row and deletion allowed.
        /// </summary>
        public void EvaluateEditableCommand()
        {
            gridView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            gridView.OptionsView.NewItemRowPosition = NewItemRowPosition.None;
            gridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            gridView.OptionsBehavior.Editable = false;

            foreach (GridColumn gridViewColumn in gridView.Columns)
            {
                gridViewColumn.OptionsColumn.AllowEdit = false;
            }
            if(Editable)
            { 
                gridView.OptionsBehavior.Editable = true;
                foreach (GridColumn gridViewColumn in gridView.Columns)
                {
                    gridViewColumn.OptionsColumn.AllowEdit = true;
                }

                if (Insertable)
                {
                    gridView.OptionsBehavior.AllowAddRows = DefaultBoolean.True;
                    // Insertion works through the new-item row shown at the bottom; OnRowUpdated
                    // recognizes that row and routes it to Add.
                    gridView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
                }

                if (Removable)
                {
                    gridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.True;
                    deleteBarButtonItem.Enabled = true;
                }
            }
        }

        void OnValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            e.Valid = true;
        }
        #endregion

        #region Event Handler for GridView and BindingSource.
        void OnEditablePropertiesChanged(object sender, EventArgs e)
        {
            EvaluateEditableCommand();
        }

        /// <summary>
        /// A row that finishes editing is sent to the view model. Current is set to the row object
        /// first; then the new-item row goes to Add and any other row goes to Update.
        /// </summary>
        private void OnRowUpdated(object sender, DevExpress.XtraGrid.Views.Base.RowObjectEventArgs e)
        {
            if(e.Row==null)
                return;

            var entityViewModel = (this.DataContext as EntityGridViewModel);
            entityViewModel.Current = e.Row;
            if (gridView.IsNewItemRow(e.RowHandle))
            {
                entityViewModel.Add();
            }
            else
            {
                entityViewModel.Update();
            }
            
            UpdateToolBarStatus();
        }
        #endregion

        #region KeyboardEvent 
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // The Delete key only acts when some row is selected; Delete applies the remaining
            // checks.
            if (e.KeyCode == Keys.Delete && GetSelectItems() != null)
            {
                Delete();
            }
        }
        #endregion

        #region Delete Implementation.
        /// <summary>
        /// Does nothing when no row is selected or when Removable or Editable is false.
        /// </summary>
        private void Delete()
        {
            int[] rows = gridView.GetSelectedRows();
            if (rows == null || rows.Length <= 0 || !Removable || !Editable)
            {
                return;
            }

            // Each selected row is made Current and deleted through the view model one at a time;
            // a failure on one row shows its message, unselects that row so it stays in the grid,
            // and the loop goes on with the next row.
            for (int i = 0; i < rows.Length; i++)
            {
                try
                {
                    var gridViewModel = DataContext as EntityGridViewModel;
                    gridViewModel.Current = gridView.GetRow(rows[i]);
                    gridViewModel.Delete();
                }
                catch (Exception ex)
                {
                    XtraMessageBox.Show(ex.Message);
                    gridView.UnselectRow(rows[i]);
                }
            }
            // The rows still selected, those the view model deleted, are removed from the grid.
            gridView.DeleteSelectedRows();
        }
        #endregion

    }
}
