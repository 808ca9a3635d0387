/*
 * Tests two WinForms controls after they are shown through Ui.InForm. The first is the
 * internationalized text edit, which gets a default value when shown empty. The second is the
 * GridView toolbar, whose buttons call the DataContext's commands only when the matching Can
 * method returns true.
 */
using System.Windows.Forms;
using Velvotra.Veldelio.Commons.Types;
using Velvotra.Veldelio.UI.ViewModels;
using Velvotra.Veldelio.UI.Winform.Controls;
using Xunit;
using GridView = Velvotra.Veldelio.UI.Winform.Views.GridView;

namespace Velvotra.Veldelio.Tests.Winform
{
    public class EditorAndGridViewTests
    {
        [Fact]
        public void AnEmptyInternationalizedTextEditGetsItsDefaultValueWhenShown()
        {
            var empty = new InternationalizedTextEdit();
            var filled = new InternationalizedTextEdit { EditValue = "set before" };
            var panel = new Panel();
            panel.Controls.Add(empty);
            panel.Controls.Add(filled);

            // The action is empty because showing the panel is what gives the empty editor its
            // default value, while the editor that already had a value keeps it.
            Ui.InForm(panel, form => { });

            Assert.IsType<RepositoryItemInternationalizedTextEdit>(empty.Properties);
            Assert.IsType<InternationalizedString>(empty.EditValue);
            Assert.Equal("set before", filled.EditValue);
        }

        /// <summary>
        /// Commands logs each command it runs in Done, and Allowed drives all three Can methods at
        /// once.
        /// </summary>
        private class Commands : GridViewModel
        {
            public bool Allowed;

            public string Done = "";

            public override bool CanAdd() { return Allowed; }

            public override void Add() { Done += "Add "; }

            public override bool CanDelete() { return Allowed; }

            public override void Delete() { Done += "Delete "; }

            public override bool CanStop() { return Allowed; }

            public override void Stop() { Done += "Stop "; }
        }

        [Fact]
        public void ToolbarButtonsRunTheViewModelsCommandsOnlyWhenItAllows()
        {
            var commands = new Commands();
            var view = new GridView { DataContext = commands };

            Ui.InForm(view, form =>
            {
                // This click comes while Allowed is false, so it must not run; that is why Done
                // starts with a single "Add ".
                Ui.Click(view, "Add");
                commands.Allowed = true;
                Ui.Click(view, "Add");
                Ui.Click(view, "Delete");
                Ui.Click(view, "Stop");
            });

            Assert.Equal("Add Delete Stop ", commands.Done);
        }
    }
}
