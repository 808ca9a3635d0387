using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Velvotra.Veldelio.UI.Services;

namespace Velvotra.Veldelio.UI.Winform.DevExpressExtensions.Forms {
    /// <summary>
    /// Shows the splash image and, one after the other, the queued status texts, each for at least
    /// its minimum time. The splash window runs on a thread of its own, so it stays drawn while
    /// the shell starts; Close returns once every queued text has been shown.
    /// </summary>
    public class SplashFormService : ISplashFormService {
        private static readonly TimeSpan MinimumTimeSpanDisplayed = TimeSpan.FromMilliseconds(500);
        private readonly Queue<SplashStatusTextItem> statusTexts = new Queue<SplashStatusTextItem>();
        private readonly ManualResetEvent shown = new ManualResetEvent(false);
        private Thread thread;
        private Form form;
        private Label status;
        private DateTime currentUntil;
        private bool closing;

        public Image SplashImage { get; set; }

        public void Show() {
            // The caller's thread gets its WinForms synchronization context before the splash
            // thread makes any control: under Mono the first thread to do so receives the posts
            // of every WinForms context, and the splash thread ends with the splash.
            if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext)) {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            }
            thread = new Thread(Run) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            shown.WaitOne();
        }

        public void EnqueueStatusText(string text) {
            lock (statusTexts) {
                statusTexts.Enqueue(new SplashStatusTextItem(text, MinimumTimeSpanDisplayed));
            }
        }

        public void Close() {
            lock (statusTexts) {
                closing = true;
            }
            thread.Join();
        }

        private void Run() {
            form = new Form { FormBorderStyle = FormBorderStyle.None, StartPosition = FormStartPosition.CenterScreen, ShowInTaskbar = false, Size = new Size(420, 260), BackColor = Color.White };
            status = new Label { Dock = DockStyle.Bottom, Height = 28, TextAlign = ContentAlignment.MiddleLeft };
            form.Controls.Add(new PictureBox { Image = SplashImage, Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom });
            form.Controls.Add(status);
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) => ShowNext();
            form.Shown += (sender, e) => {
                timer.Start();
                shown.Set();
            };
            Application.Run(form);
            timer.Dispose();
        }

        /// <summary>
        /// Once the current text has had its time: the next queued text, or closing when asked and
        /// nothing is left.
        /// </summary>
        private void ShowNext() {
            if (DateTime.UtcNow < currentUntil) {
                return;
            }
            SplashStatusTextItem next = null;
            lock (statusTexts) {
                if (statusTexts.Count > 0) {
                    next = statusTexts.Dequeue();
                } else if (closing) {
                    form.Close();
                    return;
                }
            }
            if (next != null) {
                status.Text = next.Text;
                currentUntil = DateTime.UtcNow + next.MinimumTimeSpanDisplayed;
            }
        }
    }
}
