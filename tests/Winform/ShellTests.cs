/*
 * Drives the whole shell application as a user would. Two WinForms timers act as the user because
 * app.Run blocks in its message loop. onShell waits until the shell form is visible, resets the
 * tables, saves one row and records the menu links, then starts onScreen and clicks the
 * DomainValue link. onScreen polls for the grid screen, edits the first row, clicks Valid and
 * waits for the store. Failures are kept in a local variable and asserted after Run returns, so an
 * exception inside a tick handler cannot get lost in the message loop.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CommonServiceLocator;
using Unity;
using Velvotra.Veldelio.DomainValues.Commons.Entities;
using Velvotra.Veldelio.EntitiesManagers.Commons.Contracts;
using Velvotra.Veldelio.Shell;
using Velvotra.Veldelio.Shell.Views;
using Velvotra.Veldelio.Tests.Server;
using Xunit;

namespace Velvotra.Veldelio.Tests.Winform
{
    /// <summary>
    /// The program as a person uses it: the shell starts, its menu opens the DomainValue screen
    /// with the stored rows, and an edit plus Valid reaches the database.
    /// </summary>
    [Collection("Database")]
    public class ShellTests
    {
        [Fact]
        public void TheShellOpensAnEntityScreenWhoseEditsAreStored()
        {
            // The test runs on the UI thread so that replies posted to a WinForms context reach
            // it.
            Ui.OnUiThread(RunTheShell);
        }

        private static void RunTheShell()
        {
            var app = new ShellApplication(new UnityContainer());
            var service = Database.Server.EntityManagerService;
            Exception failure = null;
            string[] menu = null;
            string shownCode = null;
            // A single 30-second limit covers both the wait for the screen and the wait for its
            // rows.
            var deadline = DateTime.UtcNow.AddSeconds(30);
            var onScreen = new Timer { Interval = 100 };
            onScreen.Tick += (sender, e) =>
            {
                // The screen is found by searching every open form for an EntityGridScreen.
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(g => Ui.All(g).OfType<EntityGridScreen>().Any());
                var grid = dialog == null ? null : Ui.All(dialog).OfType<DataGridView>().Single();
                // On timeout, closing the dialog or the shell lets Run return instead of hanging.
                if (DateTime.UtcNow > deadline)
                {
                    onScreen.Stop();
                    failure = new TimeoutException("The DomainValue screen did not show the stored row.");
                    (dialog ?? app.ShellForm).Close();
                    return;
                }

                // At least two rows are needed, because row 1 is used to move the current cell off
                // the edited row.
                if (grid == null || grid.Rows.Count < 2)
                {
                    return;
                }

                onScreen.Stop();
                try
                {
                    shownCode = (string)grid.Rows[0].Cells["colCode"].Value;
                    grid.CurrentCell = grid.Rows[0].Cells["colCode"];
                    grid.Rows[0].Cells["colCode"].Value = "AFTER";
                    // Leaving row 0 ends its edit, so "AFTER" is committed before Valid is
                    // clicked.
                    grid.CurrentCell = grid.Rows[1].Cells["colCode"];
                    Ui.Click(dialog, "Valid");
                    // This pumps messages for up to ten seconds until the database holds exactly
                    // "AFTER".
                    Ui.WaitUntil(() => Database.StoredCodes().SequenceEqual(new[] { "AFTER" }));
                }
                catch (Exception exception)
                {
                    failure = exception;
                }

                dialog.Close();
            };
            var onShell = new Timer { Interval = 100 };
            onShell.Tick += (sender, e) =>
            {
                if (app.ShellForm == null || !app.ShellForm.Visible)
                {
                    return;
                }

                onShell.Stop();
                // Clearing both tables leaves the row saved next as the only stored one, which the
                // exact comparisons rely on.
                Database.Clear("Tagged", "DomainValue");
                service.Save(new EntitySaveRequest { Entity = new DomainValue { Code = "BEFORE" } });
                var links = Ui.All(app.ShellForm).OfType<Button>().ToList();
                menu = links.Select(g => g.Text).ToArray();
                // onScreen is started before the click so that it is already ticking in whatever
                // loop the screen runs.
                onScreen.Start();
                links.Single(g => g.Text == "DomainValue").PerformClick();
                app.ShellForm.Close();
            };
            onShell.Start();

            try
            {
                app.Run();
            }
            finally
            {
                // The locator provider is reset to the client container, even if Run throws, so
                // later tests resolve from it.
                ServiceLocator.SetLocatorProvider(() => Client.Client.Container.Resolve<IServiceLocator>());
            }

            Assert.Null(failure);
            // This is the full list of menu link texts, in the order they appear under the shell.
            Assert.Equal(new[] { "Control", "DomainValue", "Output", "ProxyFilter", "ProxySource", "RegularExpression", "Rule", "Tagged" }, menu);
            Assert.Equal("BEFORE", shownCode);
            Assert.Equal(new[] { "AFTER" }, Database.StoredCodes());
        }
    }
}
