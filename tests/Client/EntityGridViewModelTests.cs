/*
 * Runs the entity screen's view model against the in-process server. Each test seeds rows through
 * the service, opens the model, queues edits and then checks both the stored codes and the
 * reloaded rows. Agent replies reach the model only when the test's PumpedContext is pumped, so
 * Open and Reloaded pump until DataModel changes. Any assertion made without pumping sees the
 * model as it stood before those replies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Velvotra.Veldelio.DomainValues.Commons.Entities;
using Velvotra.Veldelio.EntitiesManagers.Commons.Contracts;
using Velvotra.Veldelio.EntitiesManagers.Presentation.ViewModels;
using Velvotra.Veldelio.Tests.Server;
using Velvotra.Veldelio.UI.Navigations;
using Xunit;
using Agent = Velvotra.Veldelio.EntitiesManagers.Presentation.Agents.EntityManagerServiceAgent;

namespace Velvotra.Veldelio.Tests.Client
{
    /// <summary>
    /// The entity screen's view model, built by the container and navigated with "Type", on a
    /// test thread whose synchronization context runs the agent's callbacks when pumped.
    /// </summary>
    [Collection("Database")]
    public class EntityGridViewModelTests : IDisposable
    {
        /// <summary>
        /// Created in Open rather than the constructor, because the context binds to the thread
        /// that makes it. Every test here calls Open before Dispose runs.
        /// </summary>
        private PumpedContext context;

        private readonly IEntityManagerService service = Database.Server.EntityManagerService;

        public EntityGridViewModelTests()
        {
            Database.Clear("Tagged", "DomainValue");
        }

        public void Dispose()
        {
            context.Dispose();
        }

        private EntityGridViewModel Open(Type type)
        {
            // Installed before Resolve and Configure, so that callbacks posted while the first
            // load is under way land in this context's queue.
            context = new PumpedContext();
            var viewModel = Client.Container.Resolve<EntityGridViewModel>();
            viewModel.Navigate(new NavigationContext { Parameters = { { "Type", type } } });
            viewModel.Configure();
            // Runs posted callbacks until the first Find reply has filled DataModel. PumpUntil
            // throws TimeoutException after ten seconds.
            context.PumpUntil(() => viewModel.DataModel != null);
            return viewModel;
        }

        private void Reloaded(EntityGridViewModel viewModel, object before)
        {
            // A reload is seen as DataModel becoming a different reference from the list captured
            // before the change, not merely as a non-null value.
            context.PumpUntil(() => viewModel.DataModel != before);
        }

        [Fact]
        public void ValidSendsTheAddedUpdatedAndDeletedRowsInOneSaveAllThenReloads()
        {
            service.Save(new EntitySaveRequest { Entity = new DomainValue { Code = "EDIT" } });
            service.Save(new EntitySaveRequest { Entity = new DomainValue { Code = "GONE" } });
            var viewModel = Open(typeof(DomainValue));
            // Rows are later picked from this list, so Current is set to the very instances the
            // view model holds.
            var rows = (List<DomainValue>)viewModel.DataModel;
            var saveAlls = 0;
            // Counts SaveAll replies on the agent's return topic. The expected count of 1 shows
            // that adds, updates and deletes went out together in one call.
            Client.EventAggregator.GetTopic<EntitiesSaveAllResponse>(Agent.TOPIC_ENTITYMANAGERSERVICEAGENT_SAVEALL_RETURN).Subscribe(g => saveAlls++);

            viewModel.Current = new DomainValue { Code = "NEW" };
            viewModel.Add();
            // An added row posted again after each of two edits is still stored once.
            ((DomainValue)viewModel.Current).Visible = true;
            viewModel.Update();
            ((DomainValue)viewModel.Current).ReadOnly = true;
            viewModel.Update();
            // An added row deleted before Valid goes out only as a delete: nothing is stored.
            viewModel.Current = new DomainValue { Code = "DROPPED" };
            viewModel.Add();
            viewModel.Delete();
            viewModel.Current = rows.Single(g => g.Code == "EDIT");
            ((DomainValue)viewModel.Current).Code = "EDITED";
            viewModel.Update();
            viewModel.Current = rows.Single(g => g.Code == "GONE");
            viewModel.Delete();
            Assert.True(viewModel.CanValid());
            viewModel.Valid();
            // Valid's SaveAll reply is what leads to the reload this waits for.
            Reloaded(viewModel, rows);

            Assert.Equal(1, saveAlls);
            // Trace: EDIT renamed to EDITED; GONE deleted; NEW added and then updated twice;
            // DROPPED added then deleted. Only EDITED and NEW remain stored.
            Assert.Equal(new[] { "EDITED", "NEW" }, Database.StoredCodes());
            var added = ((List<DomainValue>)viewModel.DataModel).Single(g => g.Code == "NEW");
            Assert.True(added.Visible && added.ReadOnly);
            Assert.Equal(new[] { "EDITED", "NEW" }, ((List<DomainValue>)viewModel.DataModel).Select(g => g.Code).OrderBy(g => g));
            // After the reload nothing is pending, so Valid is no longer offered.
            Assert.False(viewModel.CanValid());
        }

        [Fact]
        public void CancelReloadsTheStoredRowsAndDropsThePendingChanges()
        {
            service.Save(new EntitySaveRequest { Entity = new DomainValue { Code = "KEEP" } });
            var viewModel = Open(typeof(DomainValue));
            var rows = (List<DomainValue>)viewModel.DataModel;
            viewModel.Current = rows[0];
            rows[0].Code = "CHANGED";
            viewModel.Update();

            viewModel.Cancel();
            Reloaded(viewModel, rows);

            Assert.Equal("KEEP", ((List<DomainValue>)viewModel.DataModel).Single().Code);
            Assert.False(viewModel.CanCancel());
            // With the change cancelled, Valid must leave the stored row as it was.
            viewModel.Valid();
            Assert.Equal(new[] { "KEEP" }, Database.StoredCodes());
        }

        [Fact]
        public void AReplyItDidNotWaitForIsIgnored()
        {
            var viewModel = Open(typeof(DomainValue));
            var rows = viewModel.DataModel;

            // Both published replies carry fresh Guids that match no request the view model made.
            // The model must therefore keep its rows and its pending add.
            Client.EventAggregator.GetTopic<EntityFindResponse>(Agent.TOPIC_ENTITYMANAGERSERVICEAGENT_FIND_RETURN).Publish(
                new EntityFindResponse { Id = Guid.NewGuid(), Dependencies = new Dependency[0], Entities = new object[] { new DomainValue() } });
            viewModel.Current = new DomainValue { Code = "PENDING" };
            viewModel.Add();
            Client.EventAggregator.GetTopic<EntitiesSaveAllResponse>(Agent.TOPIC_ENTITYMANAGERSERVICEAGENT_SAVEALL_RETURN).Publish(
                new EntitiesSaveAllResponse { Id = Guid.NewGuid() });

            // Still the same reference shows the stray Find reply did not replace the rows.
            // CanValid still being true shows the stray SaveAll reply did not clear the pending
            // add.
            Assert.Same(rows, viewModel.DataModel);
            Assert.True(viewModel.CanValid());
        }
    }
}
