namespace Velvotra.Veldelio.EntitiesManagers.Presentation.Properties.Views
{
    public partial class EditGridView
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;

        #region BarInfo
        #region IntenalElementDefinition
        private System.Drawing.Point lastPosition;
        private DevExpress.XtraBars.Bar bar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem validBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem cancelBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem deleteBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem printBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem exportBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem filterBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem copyBarButtonItem;
        protected DevExpress.XtraBars.BarManager barManager;
        protected DevExpress.XtraPrinting.PrintableComponentLink printableComponentLink;
        protected DevExpress.XtraPrinting.PrintingSystem printingSystem;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        #endregion
        #endregion

        #region Private Method.
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditGridView));
            this.components = new System.ComponentModel.Container();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar = new DevExpress.XtraBars.Bar();
            this.validBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            deleteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.cancelBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.printBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.exportBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.filterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.copyBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.printableComponentLink = new DevExpress.XtraPrinting.PrintableComponentLink(this.components);
            this.printingSystem = new DevExpress.XtraPrinting.PrintingSystem(this.components);
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.validBarButtonItem,this.cancelBarButtonItem,deleteBarButtonItem, this.printBarButtonItem, this.exportBarButtonItem,this.copyBarButtonItem,this.filterBarButtonItem});
            this.barManager.MaxItemId = 15;
            // 
            // bar
            // 
            this.bar.Text = "Tools";
            this.bar.BarName = "Tools";
            this.bar.OptionsBar.AllowQuickCustomization = false;
            this.bar.DockCol = 0;
            this.bar.DockRow = 0;
            this.bar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar.OptionsBar.DrawDragBorder = false;
            this.bar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.validBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(deleteBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.cancelBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.printBarButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.exportBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.filterBarButtonItem, true)});
            this.bar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            // 
            // validBarButtonItem
            // 
            this.validBarButtonItem.Glyph = Resources.Valid;
            this.validBarButtonItem.Id = 0;
            this.validBarButtonItem.Name = "validBarButtonItem";
            this.validBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(OnValidBarButtonItemClick);
            // 
            // deleteBarButtonItem
            // 
            this.deleteBarButtonItem.Glyph = Resources.Delete;
            this.deleteBarButtonItem.Id = 2;
            this.deleteBarButtonItem.Name = "deleteBarButtonItem";
            this.deleteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(OnDeleteBarButtonItemClick);
            // 
            // cancelBarButtonItem
            // 
            this.cancelBarButtonItem.Glyph = Resources.Cancel;
            this.cancelBarButtonItem.Id = 1;
            this.cancelBarButtonItem.Name = "cancelBarButtonItem";
            this.cancelBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(OnCancelBarButtonItemClick);
            // 
            // printBarButtonItem
            // 
            this.printBarButtonItem.Glyph = Resources.Print;
            this.printBarButtonItem.Id = 3;
            this.printBarButtonItem.Name = "printBarButtonItem";
            this.printBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPrintBarButtonItemClick);
            // 
            // exportBarButtonItem
            // 
            this.exportBarButtonItem.Glyph = Resources.Export;
            this.exportBarButtonItem.Id = 4;
            this.exportBarButtonItem.Name = "exportBarButtonItem";
            this.exportBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnExportBarButtonItemClick);
            // 
            // filterBarButtonItem
            // 
            this.filterBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.filterBarButtonItem.Glyph = Resources.Filter;
            this.filterBarButtonItem.Id = 5;
            this.filterBarButtonItem.Name = "filterBarButtonItem";
            this.filterBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnFilterBarButtonItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(532, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 293);
            this.barDockControlBottom.Size = new System.Drawing.Size(532, 31);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 293);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(532, 0);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 293);
            // 
            // copyBarButtonItem
            // 
            this.copyBarButtonItem.Caption = "Copy";
            this.copyBarButtonItem.Id = 14;
            this.copyBarButtonItem.Name = "copyBarButtonItem";
            this.copyBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCopyBarButtonItemItemClick);
            // 
            // printableComponentLink
            // 
            this.printableComponentLink.ImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("printableComponentLink.ImageCollection.ImageStream")));
            this.printableComponentLink.PrintingSystem = this.printingSystem;
            this.printableComponentLink.PrintingSystemBase = this.printingSystem;
            // 
            // popupMenu
            // 
            this.popupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.copyBarButtonItem, true)});
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // EditGridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "EditGridView";
            this.Size = new System.Drawing.Size(532, 324);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
