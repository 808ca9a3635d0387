/*
 * The shell's main window, 900 by 600 and centred, with a 220-pixel navigation bar docked left;
 * ShellApplication hands NavBar to the menu extension service.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Velvotra.Veldelio.UI.Winform.Forms;

namespace Velvotra.Veldelio.Shell
{
    /// <summary>
    /// The main window: the menu on the left.
    /// </summary>
    public class ShellForm : BaseForm
    {
        public ShellForm()
        {
            Size = new Size(900, 600);
            StartPosition = FormStartPosition.CenterScreen;
            NavBar = new NavBarControl { Dock = DockStyle.Left, Width = 220, BorderStyle = BorderStyle.FixedSingle };
            Controls.Add(NavBar);
        }

        public NavBarControl NavBar { get; private set; }
    }
}
