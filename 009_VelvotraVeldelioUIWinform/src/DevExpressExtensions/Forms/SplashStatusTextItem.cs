/*
 * Describes one status message for a splash screen: its text and the shortest time it must stay
 * shown. The one-argument constructor sets that minimum to TimeSpan.Zero.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;

namespace Velvotra.Veldelio.UI.Winform.DevExpressExtensions.Forms {
    public class SplashStatusTextItem {
        public readonly TimeSpan MinimumTimeSpanDisplayed;
        public readonly string Text;
        private Image splashImage;

        public SplashStatusTextItem(string text) : this(text, TimeSpan.Zero) {
        }
        public SplashStatusTextItem(string text, TimeSpan minimumTimeSpanDisplayed) {
            this.Text = text;
            this.MinimumTimeSpanDisplayed = minimumTimeSpanDisplayed;
        }
    }
}
