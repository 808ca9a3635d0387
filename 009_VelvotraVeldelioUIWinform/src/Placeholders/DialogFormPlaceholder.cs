/*
 * Shows a view as a modal dialog: Show hosts the view, if it is a UserControl, in a fixed-border
 * BaseForm centred on the owner and blocks until it closes. Closing the form then raises Closed
 * with this placeholder. Title becomes the caption, so it must be set before Show.
 */
using System;
using Velvotra.Veldelio.UI.Placeholders;
using System.Windows.Forms;
using Velvotra.Veldelio.UI.Winform.Forms;

namespace Velvotra.Veldelio.UI.Winform.Placeholders
{
    public class DialogFormPlaceholder : IFormPlaceholder
    {
        private IWin32Window owner = null;
        
        public event EventHandler<FormPlaceHolderEventArgs> Closed;

        public DialogFormPlaceholder(object view, Form owner)
        {
            this.View = view;
            this.owner = owner;
        }

        #region IFormPlaceholder Members

        public string Key { get; set; }

        public string Title { get; set; }

        public object View { get; private set; }

        #endregion

        #region IPlaceholder Members


        public void Show()
        {
            // The using block disposes the form once ShowDialog returns.
            using (BaseForm form = new BaseForm())
            {
               
                var ctrl = View as UserControl;
                
                // Other view types are skipped: no dialog opens and Closed is never raised.
                if (ctrl == null)
                    return;

                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;
                // A 400x300 view gives a 400x330 form.
                form.Size = new System.Drawing.Size((ctrl as Control).Size.Width, (ctrl as Control).Size.Height + 30);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.Text = this.Title;
                ctrl.Dock = DockStyle.Fill;
                form.Controls.Add(ctrl);

                // The sender is the dialog form; subscribers get the placeholder from the event
                // args.
                form.FormClosed += (sender, e) =>
                {
                    if (Closed != null)
                        Closed(sender, new FormPlaceHolderEventArgs(this));
                };

                form.ShowDialog(owner);
            }
        }

        #endregion
    }
}
