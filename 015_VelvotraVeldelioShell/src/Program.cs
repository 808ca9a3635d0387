/*
 * Starts the shell on a new Unity container, after enabling visual styles and showing UI-thread
 * exceptions in a dialog.
 */
using System;
using System.Windows.Forms;
using Unity;

namespace Velvotra.Veldelio.Shell
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.ThreadException += (sender, e) => new ThreadExceptionDialog(e.Exception).ShowDialog();
            new ShellApplication(new UnityContainer()).Run();
        }
    }
}
