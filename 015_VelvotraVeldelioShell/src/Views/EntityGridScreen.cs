/*
 * An entity grid screen with editing, inserting and removing turned on; its grid fills the screen,
 * is bound to the inherited bindingSource, and is handed to the base as OwnerGrid and
 * OwnerGridView.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using Velvotra.Veldelio.EntitiesManagers.Presentation.Properties.Views;

namespace Velvotra.Veldelio.Shell.Views
{
    /// <summary>
    /// The entity screen: an editable grid over the view's bindingSource.
    /// </summary>
    public class EntityGridScreen : EditGridView
    {
        public EntityGridScreen()
        {
            Editable = true;
            Insertable = true;
            Removable = true;
            Size = new Size(800, 480);
            var grid = new GridControl { Dock = DockStyle.Fill, DataSource = bindingSource };
            Controls.Add(grid);
            grid.BringToFront();
            OwnerGrid = grid;
            OwnerGridView = grid.MainView;
        }
    }
}
