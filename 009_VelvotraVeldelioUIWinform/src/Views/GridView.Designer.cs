namespace Velvotra.Veldelio.UI.Winform.Views {
    partial class GridView {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridView));
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar = new DevExpress.XtraBars.Bar();
            this.addBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.editBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.deleteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.printBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.exportBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.filterBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.playBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.pauseBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.stopBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.optionBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.enableBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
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
            this.addBarButtonItem,
            this.deleteBarButtonItem,
            this.editBarButtonItem,
            this.printBarButtonItem,
            this.exportBarButtonItem,
            this.copyBarButtonItem,
            this.filterBarButtonItem,
            this.playBarButtonItem,
            this.pauseBarButtonItem,
            this.stopBarButtonItem,
            this.optionBarButtonItem,
            this.enableBarButtonItem});
            this.barManager.MaxItemId = 15;
            // 
            // bar
            // 
            this.bar.BarName = "Tools";
            this.bar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar.DockCol = 0;
            this.bar.DockRow = 0;
            this.bar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.addBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.editBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.deleteBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.printBarButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.exportBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.filterBarButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.playBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.pauseBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.stopBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.optionBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.enableBarButtonItem)});
            this.bar.OptionsBar.AllowQuickCustomization = false;
            this.bar.OptionsBar.DrawDragBorder = false;
            this.bar.Text = "Tools";
            // 
            // addBarButtonItem
            // 
            this.addBarButtonItem.Glyph = Velvotra.Veldelio.UI.Winform.Properties.Resources.Add;
            this.addBarButtonItem.Id = 0;
            this.addBarButtonItem.Name = "addBarButtonItem";
            this.addBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAddBarButtonItemClick);
            // 
            // editBarButtonItem
            // 
            this.editBarButtonItem.Glyph = Velvotra.Veldelio.UI.Winform.Properties.Resources.Edit;
            this.editBarButtonItem.Id = 2;
            this.editBarButtonItem.Name = "editBarButtonItem";
            this.editBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnEditBarButtonItemClick);
            // 
            // deleteBarButtonItem
            // 
            this.deleteBarButtonItem.Glyph = Velvotra.Veldelio.UI.Winform.Properties.Resources.Remove;
            this.deleteBarButtonItem.Id = 1;
            this.deleteBarButtonItem.Name = "deleteBarButtonItem";
            this.deleteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnDeleteBarButtonItemClick);
            // 
            // printBarButtonItem
            // 
            this.printBarButtonItem.Glyph = Velvotra.Veldelio.UI.Winform.Properties.Resources.Print;
            this.printBarButtonItem.Id = 3;
            this.printBarButtonItem.Name = "printBarButtonItem";
            this.printBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPrintBarButtonItemClick);
            // 
            // exportBarButtonItem
            // 
            this.exportBarButtonItem.Glyph = Velvotra.Veldelio.UI.Winform.Properties.Resources.Export;
            this.exportBarButtonItem.Id = 4;
            this.exportBarButtonItem.Name = "exportBarButtonItem";
            this.exportBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnExportBarButtonItemClick);
            // 
            // filterBarButtonItem
            // 
            this.filterBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.filterBarButtonItem.Glyph = Velvotra.Veldelio.UI.Winform.Properties.Resources.Filter;
            this.filterBarButtonItem.Id = 5;
            this.filterBarButtonItem.Name = "filterBarButtonItem";
            this.filterBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnFilterBarButtonItemClick);
            // 
            // playBarButtonItem
            // 
            this.playBarButtonItem.Caption = "Play";
            this.playBarButtonItem.Id = 6;
            this.playBarButtonItem.Name = "playBarButtonItem";
            this.playBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPlayBarButtonItem_ItemClick);
            // 
            // pauseBarButtonItem
            // 
            this.pauseBarButtonItem.Caption = "Pause";
            this.pauseBarButtonItem.Id = 7;
            this.pauseBarButtonItem.Name = "pauseBarButtonItem";
            this.pauseBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPauseBarButtonItem_ItemClick);
            // 
            // stopBarButtonItem
            // 
            this.stopBarButtonItem.Caption = "Stop";
            this.stopBarButtonItem.Id = 8;
            this.stopBarButtonItem.Name = "stopBarButtonItem";
            this.stopBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnStopBarButtonItem_ItemClick);
            // 
            // optionBarButtonItem
            // 
            this.optionBarButtonItem.Caption = "Option";
            this.optionBarButtonItem.Id = 9;
            this.optionBarButtonItem.Name = "optionBarButtonItem";
            this.optionBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnOptionBarButtonItem_ItemClick);
            // 
            // enableBarButtonItem
            // 
            this.enableBarButtonItem.Caption = "Enable";
            this.enableBarButtonItem.Id = 10;
            this.enableBarButtonItem.Name = "enableBarButtonItem";
            this.enableBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnEnableBarButtonItem_ItemClick);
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
            // GridView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "GridView";
            this.Size = new System.Drawing.Size(532, 324);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printingSystem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraBars.Bar bar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem addBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem deleteBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem editBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem printBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem exportBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem filterBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem copyBarButtonItem;
        protected DevExpress.XtraBars.BarManager barManager;
        protected DevExpress.XtraPrinting.PrintableComponentLink printableComponentLink;
        protected DevExpress.XtraPrinting.PrintingSystem printingSystem;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarButtonItem playBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem pauseBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem stopBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem optionBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem enableBarButtonItem;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
    }
}
