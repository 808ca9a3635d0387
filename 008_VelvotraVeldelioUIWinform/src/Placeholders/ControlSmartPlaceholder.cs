/*
 * Hosts a view object in a transparent WinForms control: SetView stores the object and, if it is a
 * Control, docks it to fill and adds it as a child, while painting only outlines the area in the
 * designer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Velvotra.Veldelio.UI;
using Velvotra.Veldelio.UI.Placeholders;

namespace Velvotra.Veldelio.UI.Winform.Placeholders
{
    public class ControlSmartPlaceholder : Control, IControlPlaceholder
    {
        object view;
        public ControlSmartPlaceholder()
        {
            // Transparent support must be enabled before BackColor is set to Transparent, because
            // the setter rejects that color otherwise.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
        }

        public string Key { get; set; }
        public Type ViewType { get; set; }

        public event System.EventHandler<FormPlaceHolderEventArgs> Closed;
        protected override void OnPaint(PaintEventArgs e)
        {
            // At run time nothing is painted, so only the hosted view shows.
            if (!this.DesignMode)
                return;

            using (var p = new Pen(this.ForeColor))
            {
                using (new SolidBrush(this.ForeColor))
                {

                    var rectangle = this.ClientRectangle;
                    // DrawRectangle covers Width+1 by Height+1 pixels, so for a 100x50 client area
                    // the dashed outline lands on pixels 0..99 by 0..49 and stays visible.
                    rectangle.Height -= 1;
                    rectangle.Width -= 1;

                    p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                    e.Graphics.DrawRectangle(p, rectangle);
                }
            }
        }

        public void SetView(object view)
        {
            this.view = view;
            // A view that is not a Control is kept in View but not displayed.
            var c = view as Control;
            if (c != null)
            {
                c.Dock = DockStyle.Fill;
                this.Controls.Add(c);
            }
            
        }

        public object View { get { return this.view; } }
    }
}
