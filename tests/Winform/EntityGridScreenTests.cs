/*
 * Drives the entity grid screen that the module builds, reading and writing the shared test
 * database. Each test works through the single DataGridView found among the controls under
 * OwnerGrid. OnScreen runs a test on the UI thread: it sets a WinForms synchronization context,
 * creates the screen for a type and shows it. It then waits until the view model has a data model
 * and the grid has columns before the test body runs. The tests cover loading rows and dependency
 * pick lists, editing and saving, deleting, the editability flags, and print, export, filter and
 * copy. One more covers focus, and a refused delete, on a screen built without the module.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using Unity;
using Velvotra.Veldelio.DomainValues.Commons.Entities;
using Velvotra.Veldelio.EntitiesManagers.Commons.Contracts;
using Velvotra.Veldelio.EntitiesManagers.Presentation.ViewModels;
using Velvotra.Veldelio.Shell.Modules;
using Velvotra.Veldelio.Shell.Views;
using Velvotra.Veldelio.Tests.Server;
using Xunit;

namespace Velvotra.Veldelio.Tests.Winform
{
    /// <summary>
    /// The entity screen as the module makes it (EditGridView over a GridControl bound to its
    /// bindingSource, DataContext an EntityGridViewModel navigated with "Type", loaded through
    /// ViewBuilder), shown in a window on a thread with a WinForms synchronization context.
    /// </summary>
    [Collection("Database")]
    public class EntityGridScreenTests
    {
        /// <summary>
        /// The shared service seeds rows before a screen opens.
        /// </summary>
        private readonly IEntityManagerService service = Database.Server.EntityManagerService;

        public EntityGridScreenTests()
        {
            // Tagged goes before DomainValue because a Tagged row refers to a domain value.
            Database.Clear("Tagged", "DomainValue");
        }

        private static void OnScreen(Type type, Action<EntityGridScreen, DataGridView> test)
        {
            Ui.OnUiThread(() =>
            {
                // The context is set before the screen is built, so code that captures
                // SynchronizationContext.Current while the screen is created gets this UI thread's
                // context.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                var screen = Client.Client.Container.Resolve<EntitiesManagerModule>().CreateScreen(type);
                var viewModel = (EntityGridViewModel)screen.DataContext;
                var grid = Ui.All(screen.OwnerGrid).OfType<DataGridView>().Single();
                Ui.InForm(screen, form =>
                {
                    // Loading finishes after the form is shown, and the test body needs both the
                    // data model and the grid's columns, so it waits for both.
                    Ui.WaitUntil(() => viewModel.DataModel != null && grid.Columns.Count > 0);
                    test(screen, grid);
                });
            });
        }

        [Fact]
        public void TheScreenShowsTheRowsAndPicksEntitiesFromTheirDependencies()
        {
            var kind = new DomainValue { Code = "K" };
            service.Save(new EntitySaveRequest { Entity = kind });
            service.Save(new EntitySaveRequest { Entity = new Tagged { Kind = kind } });

            OnScreen(typeof(Tagged), (screen, grid) =>
            {
                Assert.Equal(1, screen.OwnerGridView.RowCount);
                var kindColumn = screen.OwnerGridView.Columns.Single(g => g.FieldName == "Kind");
                // The Kind column is edited with a combo box that lists the dependency's entities,
                // here the single value "K", and that combo box is registered in the GridControl's
                // RepositoryItems.
                var pick = Assert.IsType<RepositoryItemComboBox>(kindColumn.ColumnEdit);
                Assert.Equal("K", ((DomainValue)pick.Items.Single()).Code);
                Assert.Contains(pick, ((GridControl)screen.OwnerGrid).RepositoryItems);
            });
        }

        private static void Edit(DataGridView grid, int row, string column, object value)
        {
            // The current cell is set before the value, so the grid is on that row when the value
            // changes, as it would be for a user edit.
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.Rows[row].Cells[column].Value = value;
        }

        [Fact]
        public void EditedAndNewRowsBecomeUpdateAndAddThenValidStoresThem()
        {
            service.Save(new EntitySaveRequest { Entity = new DomainValue { Code = "OLD" } });

            OnScreen(typeof(DomainValue), (screen, grid) =>
            {
                var viewModel = (EntityGridViewModel)screen.DataContext;
                var rows = viewModel.DataModel;
                // The two rows are the stored "OLD" and the empty new-row line at the end.
                Assert.Equal(2, grid.Rows.Count);
                Edit(grid, 0, "colCode", "CHANGED");
                Edit(grid, 1, "colCode", "NEW");
                // Moving back to row 0 commits the row typed into the new-row line, and a fresh
                // new-row line appears, which makes three rows.
                grid.CurrentCell = grid.Rows[0].Cells[0];
                Assert.Equal(3, grid.Rows.Count);
                Assert.True(viewModel.CanValid());

                Ui.Click(screen, "Valid");
                // Valid saves and then reloads; the reload is over when DataModel is a new
                // instance, so the wait compares references, not counts.
                Ui.WaitUntil(() => viewModel.DataModel != rows);

                Assert.Equal(new[] { "CHANGED", "NEW" }, Database.StoredCodes());
                // Once saved, nothing is pending, so Valid is disabled.
                Assert.False(Ui.Item(screen, "Valid").Enabled);
            });
        }

        [Fact]
        public void DeleteRemovesTheSelectedRowsOnlyWhenEditableAndRemovable()
        {
            service.Save(new EntitySaveRequest { Entity = new DomainValue { Code = "A" } });
            service.Save(new EntitySaveRequest { Entity = new DomainValue { Code = "B" } });

            OnScreen(typeof(DomainValue), (screen, grid) =>
            {
                var viewModel = (EntityGridViewModel)screen.DataContext;
                // The current row is row 1, holding "B", which is the row that ends up deleted.
                grid.CurrentCell = grid.Rows[1].Cells[0];
                // With Removable false, the first Delete click leaves both rows.
                screen.Removable = false;
                Ui.Click(screen, "Delete");
                Assert.Equal(2, screen.OwnerGridView.RowCount);
                screen.Removable = true;
                Ui.Click(screen, "Delete");
                Assert.Equal(1, screen.OwnerGridView.RowCount);

                var rows = viewModel.DataModel;
                Ui.Click(screen, "Valid");
                Ui.WaitUntil(() => viewModel.DataModel != rows);
            });

            // The store is checked after the screen has closed; the deletion reached it only
            // through Valid.
            Assert.Equal(new[] { "A" }, Database.StoredCodes());
        }

        private class RefusingDeleteViewModel : EntityGridViewModel
        {
            public override void Delete()
            {
                throw new InvalidOperationException("Refused");
            }
        }

        [Fact]
        public void FocusMovesBeforeTheViewModelComesAndARowItRefusesToDeleteStays()
        {
            Ui.OnUiThread(() =>
            {
                // This screen is built directly, with no module and no view model, and bound to an
                // in-memory list, so focus is tested before any DataContext exists.
                var screen = new EntityGridScreen();
                ((GridControl)screen.OwnerGrid).DataSource = new List<DomainValue> { new DomainValue { Code = "A" }, new DomainValue { Code = "B" } };
                Ui.InForm(screen, form =>
                {
                    var grid = Ui.All(screen.OwnerGrid).OfType<DataGridView>().Single();
                    grid.CurrentCell = grid.Rows[1].Cells[0];
                    // Setting the DataGridView's current cell also moves the DevExpress view's
                    // FocusedRowHandle.
                    Assert.Equal(1, screen.OwnerGridView.FocusedRowHandle);

                    screen.DataContext = new RefusingDeleteViewModel();
                    var messages = 0;
                    // The refused Delete shows a modal message that would block the click; the
                    // timer closes each modal form it finds every 100 ms and counts it.
                    var closer = new System.Windows.Forms.Timer { Interval = 100 };
                    closer.Tick += (sender, e) =>
                    {
                        foreach (var shown in Application.OpenForms.Cast<Form>().Where(g => g.Modal).ToList())
                        {
                            messages++;
                            shown.Close();
                        }
                    };
                    closer.Start();
                    Ui.Click(screen, "Delete");
                    closer.Stop();

                    // Exactly one message was shown, and both rows are still there.
                    Assert.Equal(1, messages);
                    Assert.Equal(2, screen.OwnerGridView.RowCount);
                });
            });
        }

        [Fact]
        public void EditingFollowsEditableInsertableAndRemovable()
        {
            OnScreen(typeof(DomainValue), (screen, grid) =>
            {
                var options = screen.OwnerGridView.OptionsBehavior;
                Assert.True(options.Editable);
                // No entities are stored, so the single row is the new-row line.
                Assert.Equal(1, grid.Rows.Count);

                screen.Insertable = false;
                screen.Removable = false;
                // Changing the flags does nothing until EvaluateEditableCommand applies them; with
                // Insertable false the new-row line goes away, and with Removable false row
                // deletion is turned off.
                screen.EvaluateEditableCommand();
                Assert.Equal(0, grid.Rows.Count);
                Assert.Equal(DevExpress.Utils.DefaultBoolean.False, options.AllowDeleteRows);

                screen.Editable = false;
                screen.Insertable = true;
                screen.EvaluateEditableCommand();
                // With Editable false, the view, the grid and every column become read-only, and
                // no new-row line appears even though Insertable is true.
                Assert.False(options.Editable);
                Assert.True(grid.ReadOnly);
                Assert.Equal(0, grid.Rows.Count);
                Assert.All(screen.OwnerGridView.Columns, g => Assert.False(g.OptionsColumn.AllowEdit));
            });
        }

        /// <summary>
        /// The codes in the first column of printed lines, after the line of column names.
        /// </summary>
        private static IEnumerable<string> PrintedCodes(IEnumerable<string> lines)
        {
            // Skip(1) drops the header line, and each remaining line keeps its first tab-separated
            // field; sorting makes the check independent of row order.
            return lines.Skip(1).Select(g => g.Split('\t')[0]).OrderBy(g => g);
        }

        [Fact]
        public void PrintAndExportShowTheRowsAndFilterAndCopyAct()
        {
            service.Save(new EntitySaveRequest { Entity = new DomainValue { Code = "RED" } });
            service.Save(new EntitySaveRequest { Entity = new DomainValue { Code = "BLUE" } });
            // The start time is set one second back, so a file written within the current second
            // still counts as new.
            var started = DateTime.Now.AddSeconds(-1);

            OnScreen(typeof(DomainValue), (screen, grid) =>
            {
                Ui.Click(screen, "Print");
                // The preview form is found by its title; it holds its text in a single TextBox,
                // with a header line followed by tab-separated rows.
                var preview = Application.OpenForms.Cast<Form>().Single(g => g.Text == "Print Preview");
                Assert.Equal(new[] { "BLUE", "RED" }, PrintedCodes(Ui.All(preview).OfType<TextBox>().Single().Lines));
                preview.Close();

                try
                {
                    Ui.Click(screen, "Export");
                }
                catch (Win32Exception)
                {
                    // The file is written; Mono cannot then open a document with its program.
                }

                // Single requires exactly one .xls file in the temp folder to have been written
                // since the start time.
                var exported = new DirectoryInfo(Path.GetTempPath()).GetFiles("*.xls").Where(g => g.LastWriteTime >= started).Single();
                var lines = File.ReadAllLines(exported.FullName);
                Assert.StartsWith("Code\t", lines[0]);
                Assert.Equal(new[] { "BLUE", "RED" }, PrintedCodes(lines));

                // Each Filter click toggles the auto-filter row.
                Ui.Click(screen, "Filter");
                Assert.True(screen.OwnerGridView.OptionsView.ShowAutoFilterRow);
                Ui.Click(screen, "Filter");
                Assert.False(screen.OwnerGridView.OptionsView.ShowAutoFilterRow);

                grid.Rows[0].Selected = true;
                grid.Rows[1].Selected = true;
                // A left mouse-up opens no popup, while a right one opens the menu whose Copy puts
                // the two selected rows on the clipboard as two lines.
                Ui.Mouse(grid, "OnMouseUp", MouseButtons.Left, 0, 0);
                Assert.Null(Ui.Popup(screen));
                Ui.Mouse(grid, "OnMouseUp", MouseButtons.Right, 0, 0);
                Ui.PopupItem(screen, "Copy").PerformClick();
                Assert.Equal(2, Clipboard.GetText().Split('\n').Length);
                // A right click on the cell at row 1, column 0 makes Copy take only that cell's
                // value.
                Ui.Mouse(grid, "OnCellMouseClick", MouseButtons.Right, 1, 0);
                Ui.PopupItem(screen, "Copy").PerformClick();
                Assert.Equal(grid.Rows[1].Cells[0].Value, Clipboard.GetText());
            });
        }
    }
}
