using System;
using System.ComponentModel;
using System.Windows.Forms;
using Velvotra.Veldelio.UI.ViewModels;
using Velvotra.Veldelio.UI.Winform.Properties;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraPrinting;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;
using DevExpress.XtraEditors;
namespace Velvotra.Veldelio.UI.Winform.Views {
    /// <summary>
    /// 数据块显示与编辑控件
    /// </summary>
    public partial class GridView : BaseView {
        #region 构造
        /// <summary>
        /// 初始化<see cref="GridView"/>.
        /// </summary>
        public GridView() {
            InitializeComponent();
            // BarBuilder is bound to this control's barManager, so items it builds appear on this
            // control's bars.
            BarBuilder = new UserControls.BarBuilder(barManager);
        }
        #endregion
        #region 属性
        /// <summary>
        /// 获取或设置新增按钮是否显示
        /// </summary>
        /// <value><c>True</c> if [add button visible]; otherwise,<c>False</c>.</value>
        [DefaultValue(true), System.ComponentModel.Category("(Velvotra)")]
        public bool AddButtonVisible {
            get {
                return IsVisible(addBarButtonItem);
            }
            set {
                SetVisible(addBarButtonItem, value);
            }
        }

        /// <summary>
        /// 获取或设置编辑按钮是否显示
        /// </summary>
        /// <value><c>True</c> if [edit button visible]; otherwise,<c>False</c>.</value>
        [DefaultValue(true), System.ComponentModel.Category("(Velvotra)")]
        public bool UpdateButtonVisible {

            get {
                return IsVisible(editBarButtonItem);
            }
            set {
                SetVisible(editBarButtonItem, value);
            }
        }

        /// <summary>
        /// 获取或设置删除按钮是否显示
        /// </summary>
        /// <value><c>True</c> if [delete button visible]; otherwise,<c>False</c>.</value>
        [DefaultValue(true), System.ComponentModel.Category("(Velvotra)")]
        public bool DeleteButtonVisible {
            get {
                return IsVisible(deleteBarButtonItem);
            }
            set {
                SetVisible(deleteBarButtonItem, value);
            }
        }

        /// <summary>
        /// 获取或设置播放按钮是否显示
        /// </summary>
        /// <value><c>True</c> if [play button visible]; otherwise,<c>False</c>.</value>
        [DefaultValue(true), System.ComponentModel.Category("(Velvotra)")]
        public bool PlayButtonVisible {
            get {
                return IsVisible(playBarButtonItem);
            }
            set {
                SetVisible(playBarButtonItem, value);
            }
        }


        /// <summary>
        /// 获取或设置暂停按钮是否显示
        /// </summary>
        /// <value><c>True</c> if [pause button visible]; otherwise,<c>False</c>.</value>
        [DefaultValue(true), System.ComponentModel.Category("(Velvotra)")]
        public bool PauseButtonVisible {
            get {
                return IsVisible(pauseBarButtonItem);
            }
            set {
                SetVisible(pauseBarButtonItem, value);
            }
        }

        /// <summary>
        /// 获取或设置终止按钮是否显示
        /// </summary>
        /// <value><c>True</c> if [stop button visible]; otherwise,<c>False</c>.</value>
        [DefaultValue(true), System.ComponentModel.Category("(Velvotra)")]
        public bool StopButtonVisible {
            get {
                return IsVisible(stopBarButtonItem);
            }
            set {
                SetVisible(stopBarButtonItem, value);
            }
        }

        /// <summary>
        /// 获取或设置激活按钮是否显示
        /// </summary>
        /// <value><c>True</c> if [enable button visible]; otherwise,<c>False</c>.</value>
        [DefaultValue(true), System.ComponentModel.Category("(Velvotra)")]
        public bool EnableButtonVisible {
            get {
                return IsVisible(enableBarButtonItem);
            }
            set {
                SetVisible(enableBarButtonItem, value);
            }
        }

        /// <summary>
        /// 获取或设置选项按钮是否显示
        /// </summary>
        /// <value><c>True</c> if [option button visible]; otherwise,<c>False</c>.</value>
        [DefaultValue(true), System.ComponentModel.Category("(Velvotra)")]
        public bool OptionButtonVisible {
            get {
                return IsVisible(optionBarButtonItem);
            }
            set {
                SetVisible(optionBarButtonItem, value);
            }
        }

        /// <summary>
        /// 获取或设置打印按钮是否显示
        /// </summary>
        /// <value><c>True</c> if [print button visible]; otherwise,<c>False</c>.</value>
        [DefaultValue(true), System.ComponentModel.Category("(Velvotra)")]
        public bool PrintButtonVisible {
            get {
                return IsVisible(printBarButtonItem);
            }
            set {
                SetVisible(printBarButtonItem, value);
            }
        }

        /// <summary>
        /// 获取或设置导出按钮是否显示
        /// </summary>
        /// <value><c>True</c> if [export button visible]; otherwise,<c>False</c>.</value>
        [DefaultValue(true), System.ComponentModel.Category("(Velvotra)")]
        public bool ExportButtonVisible {
            get {
                return IsVisible(exportBarButtonItem);
            }
            set {
                SetVisible(exportBarButtonItem, value);
            }
        }


        /// <summary>
        /// 按键生成器
        /// </summary>
        /// <value>The bar builder.</value>
        [System.ComponentModel.Category("(Velvotra)")]
        public Winform.UserControls.BarBuilder BarBuilder { get; private set; }

        /// <summary>
        /// 数据块控件
        /// </summary>
        /// <value>The owner grid.</value>
        [System.ComponentModel.Category("(Velvotra)")]
        public DevExpress.XtraGrid.GridControl OwnerGrid { get; set; }


        /// <summary>
        /// 数据块视图
        /// </summary>
        /// <value>The owner grid view.</value>
        [System.ComponentModel.Category("(Velvotra)")]
        public DevExpress.XtraGrid.Views.Grid.GridView OwnerGridView {
            get {
                return gridView;
            }
            // Every assignment attaches these handlers again, so assign each grid view once; a
            // view assigned twice raises each handler twice.
            set {
                gridView = value;
                //处理视图事件
                gridView.FocusedRowChanged += (sender, e) => {
                    // Focus changes are pushed to the view model only when DataContext is a
                    // GridViewModel; any other context is ignored.
                    var vm = DataContext as GridViewModel;
                    if (vm != null)
                        vm.Current = gridView.GetFocusedRow();
                };
                // This handler and the one added below both run on RowCountChanged, in the order
                // they are attached. The view model's Current is refreshed first, then the toolbar
                // is updated and row 0 may be selected.
                gridView.RowCountChanged += (sender, e) => {
                    var vm = DataContext as GridViewModel;
                    // The view is checked again here because this handler can run when no grid
                    // view is assigned.
                    if (vm != null && gridView != null)
                        vm.Current = gridView.GetFocusedRow();
                };
                gridView.DataSourceChanged += (sender, e) => {
                    // Columns are re-formatted each time the data source changes, because a new
                    // source can bring new columns.
                    FormatColumn();
                };
                gridView.RowClick += OnGridViewRowClick;
                gridView.MouseUp += OnGridViewMouseUp;
                gridView.DoubleClick += OnGridViewMouseDoubleClickEventHandler;
                gridView.RowCountChanged += OnGridViewRowCountChangedEventHandler;
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// 设置内置工具条
        /// </summary>
        /// <param name="isEmbedded">if set to <c>true</c> [is embedded].</param>
        public void SetEmbedded(bool isEmbedded) {
            // This shows or hides the whole built-in toolbar, whatever each button's own
            // visibility is set to.
            bar.Visible = isEmbedded;
        }

        #region 处理工具栏事件
        /// <summary>
        /// 响应新增按键
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        public void OnAddBarButtonItemClick(object sender, ItemClickEventArgs e) {
            // Each toolbar command runs only when DataContext is a GridViewModel and its matching
            // Can... check allows it; otherwise the click does nothing.
            GridViewModel vm = DataContext as GridViewModel;
            if (vm != null && vm.CanAdd()) vm.Add();
        }
        /// <summary>
        /// 响应编辑按键
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        public void OnEditBarButtonItemClick(object sender, ItemClickEventArgs e) {
            GridViewModel vm = DataContext as GridViewModel;
            if (vm != null && vm.CanEdit()) vm.Edit();

        }

        /// <summary>
        /// 响应删除按键
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        public void OnDeleteBarButtonItemClick(object sender, ItemClickEventArgs e) {
            GridViewModel vm = DataContext as GridViewModel;
            if (vm != null && vm.CanDelete()) vm.Delete();
        }

        /// <summary>
        /// 处理播放按键
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        public void OnPlayBarButtonItem_ItemClick(object sender, ItemClickEventArgs e) {
            GridViewModel vm = DataContext as GridViewModel;
            if (vm != null && vm.CanPlay()) vm.Play();
        }

        /// <summary>
        /// 处理暂停按键
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        public void OnPauseBarButtonItem_ItemClick(object sender, ItemClickEventArgs e) {
            GridViewModel vm = DataContext as GridViewModel;
            if (vm != null && vm.CanPause()) vm.Pause();

        }

        /// <summary>
        /// 处理停止按键
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        public void OnStopBarButtonItem_ItemClick(object sender, ItemClickEventArgs e) {
            GridViewModel vm = DataContext as GridViewModel;
            if (vm != null && vm.CanStop()) vm.Stop();
        }


        /// <summary>
        /// 处理选项按钮
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        public void OnOptionBarButtonItem_ItemClick(object sender, ItemClickEventArgs e) {
            GridViewModel vm = DataContext as GridViewModel;
            if (vm != null && vm.CanOption()) vm.Option();
        }

        /// <summary>
        /// 处理激活按钮
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        public void OnEnableBarButtonItem_ItemClick(object sender, ItemClickEventArgs e) {
            GridViewModel vm = DataContext as GridViewModel;
            if (vm != null && vm.CanEnable()) vm.Enable();
        }

       
       
        /// <summary>
        /// 响应打印按键
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        public void OnPrintBarButtonItemClick(object sender, ItemClickEventArgs e) {
            // Without an OwnerGrid, Print does nothing.
            if (OwnerGrid != null) OwnerGrid.ShowPrintPreview();
        }
       
        /// <summary>
        /// 响应导出按键
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        public void OnExportBarButtonItemClick(object sender, ItemClickEventArgs e) {
            // The link is pointed at OwnerGrid on every export, so it always follows the current
            // grid; OwnerGrid must be set first.
            printableComponentLink.Component = OwnerGrid;
            printableComponentLink.CreateDocument();
            // A random name in the temp folder, for example "x1b2c3d4.e5f.xls", is the file
            // written.
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName() + ".xls");
            if (!string.IsNullOrEmpty(path)) {
                printingSystem.ExportToXls(path, new XlsExportOptions(TextExportMode.Value, true, false, true, false));

                // The exported file is opened with whatever program the shell associates with
                // .xls.
                System.Diagnostics.Process.Start(path);
            }
        }

        /// <summary>
        /// 响应自动过滤
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        public void OnFilterBarButtonItemClick(object sender, ItemClickEventArgs e) {
            // Each click flips the auto-filter row between shown and hidden.
            if (OwnerGridView != null) OwnerGridView.OptionsView.ShowAutoFilterRow = !OwnerGridView.OptionsView.ShowAutoFilterRow;
        }


        /// <summary>
        /// 刷新数据块视图
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        public void OnRefreshBarButtonItemClick(object sender, ItemClickEventArgs e) {
            var vm = DataContext as GridViewModel;
            // Refresh reloads through the view model and does nothing without one.
            if (vm != null) vm.Load();
        }
        #endregion

        #region 处理GridViewEvent事件
        private void OnGridViewRowClick(object sender, RowClickEventArgs e) {
            if (e.Button == MouseButtons.Right) {
                var gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                var gridHitInfo = gridView.CalcHitInfo(e.Location);
                if (gridHitInfo.InRow) {
                    var selectItems = GetSelectItems();
                    // With no row or only one row selected, the right-clicked row becomes the
                    // focused and selected row. A multi-row selection is kept, so Copy with no
                    // column under the point copies all selected rows.
                    if (selectItems == null || selectItems.Length == 1 || selectItems.Length == 0) {
                        gridView.FocusedRowHandle = gridHitInfo.RowHandle;
                        gridView.SelectRow(gridHitInfo.RowHandle);
                    }
                    // The hit point is stored in grid coordinates. The Copy item later uses it to
                    // find the cell that was under the mouse.
                    lastPosition = e.HitInfo.HitPoint;
                    // The popup is placed with MousePosition, which is in screen coordinates, not
                    // at the grid-relative hit point.
                    popupMenu.ShowPopup(barManager, MousePosition);
                }
            }
        }

        private System.Drawing.Point lastPosition;
        private void OnGridViewMouseUp(object sender, MouseEventArgs e) {
            var hitInfo = gridView.CalcHitInfo(e.Location);
            if (!hitInfo.InRow) return;
        }

        private void OnGridViewMouseDoubleClickEventHandler(object sender, EventArgs e) {
            // DoubleClick passes plain EventArgs with no location, so the screen mouse position is
            // converted into the grid control's client coordinates.
            System.Drawing.Point cp = this.gridView.GridControl.PointToClient(MousePosition);
            var hitInfo = gridView.CalcHitInfo(cp);
            // Only a double-click on a data cell starts an edit. Headers, empty space and other
            // areas are ignored.
            if (hitInfo.HitTest== GridHitTest.RowCell)
            {
                GridViewModel vm = DataContext as GridViewModel;
                if (vm != null && vm.CanEdit()) vm.Edit();
            }
        }

        private void OnGridViewRowCountChangedEventHandler(object sender, EventArgs e) {
            // Toolbar status is refreshed before the fallback selection below.
            UpdateToolBarStatus();
            // When rows exist but none is selected, row 0 is selected so the GetSelectItem callers
            // have a record to work with.
            if (gridView.RowCount > 0 && GetSelectItem() == null)
                gridView.SelectRow(0);
        }



        #endregion

        #region 处理PopupMenu事件
        private void OnCopyBarButtonItemItemClick(object sender, ItemClickEventArgs e) {
            // The position saved on the last right-click is reused here, because the mouse has
            // since moved onto the menu.
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = this.gridView.CalcHitInfo(this.lastPosition);
            DevExpress.XtraGrid.Columns.GridColumn column = hitInfo.Column;
            // With no column at that point, the grid copies its selection. Otherwise only the
            // clicked cell's display text is copied, as formatted, not its raw value.
            if (column == null) gridView.CopyToClipboard();
            else {
                System.Windows.Forms.Clipboard.SetText(gridView.GetRowCellDisplayText(hitInfo.RowHandle, hitInfo.Column));
            }
        }
        #endregion

        /// <summary>
        /// 更新工具栏状态
        /// </summary>
        public virtual void UpdateToolBarStatus() {

        }

        /// <summary>
        /// 判断控件是否显示
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static bool IsVisible(BarButtonItem item) {
            // Only Always counts as visible; any other visibility state reads as hidden.
            return item.Visibility == BarItemVisibility.Always;
        }

        /// <summary>
        /// 设置控件是否显示
        /// </summary>
        /// <param name="item"></param>
        /// <param name="value"></param>
        public static void SetVisible(BarItem item, bool value) {
            // Visibility is written only when it actually changes, so setting the current value
            // again leaves the item untouched.
            if (value && item.Visibility != BarItemVisibility.Always) {
                item.Visibility = BarItemVisibility.Always;
            }
            else if (!value && item.Visibility != BarItemVisibility.Never) {
                item.Visibility = BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// 得到数据块第一条选取的记录
        /// </summary>
        /// <returns></returns>
        public object GetSelectItem() {

            // OwnerGridView must be set before this is called. With no rows or no selection the
            // result is null.
            if (OwnerGridView.RowCount >= 1) {
                var index = OwnerGridView.GetSelectedRows();
                if (index.Length > 0) {
                    // With several rows selected, only the row at the first selected handle is
                    // returned.
                    return OwnerGridView.GetRow(index[0]);
                }
            }
            return null;
        }

        /// <summary>
        /// 得到数据块选取的记录集合
        /// </summary>
        /// <returns></returns>
        public object[] GetSelectItems() {
            // An empty grid or an empty selection gives null, not an empty array, so callers must
            // check for null.
            if (OwnerGridView.RowCount >= 1) {
                var index = OwnerGridView.GetSelectedRows();
                if (index.Length > 0) {
                    var items = new object[index.Length];
                    for (int i = 0; i < index.Length; i++) {
                        // Items follow the order of GetSelectedRows, one entry per selected
                        // handle.
                        items[i] = OwnerGridView.GetRow(index[i]);
                    }
                    return items;
                }
            }
            return null;
        }

        public void FormatColumn() {
            // Column changes are batched between Begin and EndDataUpdate so the grid refreshes
            // once, not once per column.
            OwnerGridView.BeginDataUpdate();
            foreach (GridColumn c in OwnerGridView.Columns) {
                c.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
                c.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
                c.OptionsFilter.AllowFilter = true;
                c.OptionsColumn.AllowEdit = true;
                c.OptionsColumn.AllowIncrementalSearch = true;
                // Best fit uses the data loaded at this moment, so later rows can be wider than
                // the column.
                c.BestFit();//列宽自适应  
                // Value-type columns keep the default sort, while reference types sort by display
                // text, for example "10" before "9".
                if (c.ColumnType.IsValueType) {
                    c.SortMode = DevExpress.XtraGrid.ColumnSortMode.Default;
                }
                else {
                    c.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
                }
            }
            OwnerGridView.EndDataUpdate();
        }
        #endregion
    }
}
