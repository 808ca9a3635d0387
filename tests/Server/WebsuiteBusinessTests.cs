/*
 * Checks the websuite business objects against the test database. Three of them get a generic
 * save, list and delete round trip. The output, proxy filter and proxy source businesses also get
 * their own queries and maintenance operations tested. Each test takes its business from the
 * shared server's context by name and checks the results through that same business. xUnit builds
 * a new instance for each test, so the constructor empties all six tables before every test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velvotra.Veldelio.Commons.Entities;
using Velvotra.Veldelio.Websuite.Proxies.Commons.Entities;
using Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Business;
using Xunit;

namespace Velvotra.Veldelio.Tests.Server
{
    /// <summary>
    /// The businesses as the context prepared them: each reaches its repository through the
    /// RepositoryManager it looked up in AfterPropertiesSet.
    /// </summary>
    [Collection("Database")]
    public class WebsuiteBusinessTests
    {
        public WebsuiteBusinessTests()
        {
            Database.Clear("Control", "Output", "ProxyFilter", "ProxySource", "RegularExpression", "Rule");
        }

        /// <summary>
        /// Saves the entity, finds it alone in the list, deletes it, then finds the list empty.
        /// </summary>
        private static void SavesListsAndDeletes<T>(T entity, Action<T> save, Func<IEnumerable<T>> getAll, Action<T> delete) where T : BaseEntity<int>
        {
            // Single needs the table to be empty on entry, which the constructor ensures. save
            // must set Id on this same instance, because that Id is compared with the listed row's
            // Id.
            save(entity);
            Assert.Equal(entity.Id, Assert.Single(getAll()).Id);
            delete(entity);

            Assert.Empty(getAll());
        }

        [Fact]
        public void ControlRegularExpressionAndRuleBusinessesSaveListAndDelete()
        {
            var controls = Database.Get<IControlBusiness>("ControlBusiness");
            // Control's SaveOrUpdate is passed as a method group, while the other two are wrapped
            // in lambdas so they fit Action<T>.
            SavesListsAndDeletes(new Control(), controls.SaveOrUpdate, controls.GetAll, controls.Delete);
            var expressions = Database.Get<IRegularExpressionBusiness>("RegularExpressionBusiness");
            SavesListsAndDeletes(new RegularExpression(), g => expressions.SaveOrUpdate(g), expressions.GetAll, expressions.Delete);
            var rules = Database.Get<IRuleBusiness>("RuleBusiness");
            SavesListsAndDeletes(new Rule(), g => rules.SaveOrUpdate(g), rules.GetAll, rules.Delete);
        }

        [Fact]
        public void OutputBusinessInitializeDisablesEveryOutputAndEmptiesIt()
        {
            var business = Database.Get<IOutputBusiness>("OutputBusiness");
            business.SaveOrUpdate(new Output { Enable = true, RemainingProxies = 5 });
            business.SaveOrUpdate(new Output { Enable = false, RemainingProxies = 3 });

            // Initialize turns Enable off on every output, but sets RemainingProxies to 0 only on
            // the one that was enabled, as the expected 0 and 3 show.
            business.Initialize();

            // Sorting by Id puts the enabled output, which was saved first, at index 0.
            var outputs = business.GetAll().OrderBy(g => g.Id).ToList();
            Assert.All(outputs, g => Assert.False(g.Enable));
            Assert.Equal(new[] { 0, 3 }, outputs.Select(g => g.RemainingProxies));
            business.Delete(outputs[0]);
            Assert.Single(business.GetAll());
        }

        [Fact]
        public void ProxyFilterBusinessFindsTheFiltersWithTheGivenEnableFlag()
        {
            var business = Database.Get<IProxyFilterBusiness>("ProxyFilterBusiness");
            // SaveOrUpdate returns the stored filter, and its Id identifies the rows that Find
            // gives back.
            var enabled = business.SaveOrUpdate(new ProxyFilter { Enable = true });
            var disabled = business.SaveOrUpdate(new ProxyFilter { Enable = false });

            Assert.Equal(enabled.Id, Assert.Single(business.Find(true)).Id);
            Assert.Equal(disabled.Id, Assert.Single(business.Find(false)).Id);
            business.Delete(enabled);
            Assert.Equal(disabled.Id, Assert.Single(business.GetAll()).Id);
        }

        [Fact]
        public void ProxySourceBusinessFindsLeechResultsOrSourcesByAdress()
        {
            var business = Database.Get<IProxySourceBusiness>("ProxySourceBusiness");
            var leeched = new ProxySource { IsLeechResult = true, Adress = "list.example/a" };
            var listed = new ProxySource { Adress = "list.example/b" };
            business.SaveOrUpdate(leeched);
            business.SaveOrUpdate(listed);

            // With true, the leech result comes back even though its address is not the one given.
            // With false, the address acts as a pattern where % matches any text, and leech
            // results are not excluded, so "list.%" finds both sources.
            Assert.Equal(leeched.Id, Assert.Single(business.Find(true, "list.example/b")).Id);
            Assert.Equal(listed.Id, Assert.Single(business.Find(false, "list.example/b")).Id);
            Assert.Equal(2, business.Find(false, "list.%").Count);
        }

        [Fact]
        public void ProxySourceBusinessCountsAllAndActiveSources()
        {
            var business = Database.Get<IProxySourceBusiness>("ProxySourceBusiness");
            business.SaveOrUpdate(new ProxySource { Status = SourceStatus.Active });
            business.SaveOrUpdate(new ProxySource { Status = SourceStatus.Inactive });

            // GetCount counts every source, while GetAvailable counts only those whose Status is
            // Active.
            Assert.Equal(2, business.GetCount());
            Assert.Equal(1, business.GetAvailable());
        }

        [Fact]
        public void ProxySourceBusinessDeletesThroughASessionOrAStatelessSession()
        {
            var business = Database.Get<IProxySourceBusiness>("ProxySourceBusiness");
            var first = new ProxySource();
            var second = new ProxySource();
            business.SaveOrUpdate(first);
            business.SaveOrUpdate(second);

            // The flag picks how the delete is done; both ways remove the row, as the check after
            // each call shows.
            business.Delete(first, true);
            Assert.Equal(second.Id, Assert.Single(business.GetAll()).Id);
            business.Delete(second, false);
            Assert.Equal(0, business.GetCount());

            // Each stateless delete gives its connection back, so further ones open no more.
            var sources = Enumerable.Range(0, 3).Select(g => new ProxySource()).ToList();
            sources.ForEach(business.SaveOrUpdate);
            business.Delete(sources[0], true);
            // The baseline is read after the first stateless delete, so whatever connection that
            // delete leaves is already counted; the next two deletes must not raise the count.
            var connections = Database.Connections();
            business.Delete(sources[1], true);
            business.Delete(sources[2], true);

            Assert.Equal(connections, Database.Connections());
        }

        [Fact]
        public void ProxySourceBusinessPassesOnAFailedSave()
        {
            var business = Database.Get<IProxySourceBusiness>("ProxySourceBusiness");

            // A 300-character address makes the save throw. The test requires only that some
            // exception reaches the caller and that no row remains.
            Assert.NotNull(Record.Exception(() => business.SaveOrUpdate(new ProxySource { Adress = new string('a', 300) })));

            Assert.Equal(0, business.GetCount());
        }
    }
}
