using System.Linq;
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

        [Fact]
        public void ControlBusinessSavesListsAndDeletes()
        {
            var business = Database.Get<IControlBusiness>("ControlBusiness");
            var control = new Control();

            business.SaveOrUpdate(control);
            Assert.Equal(control.Id, Assert.Single(business.GetAll()).Id);
            business.Delete(control);

            Assert.Empty(business.GetAll());
        }

        [Fact]
        public void OutputBusinessInitializeDisablesEveryOutputAndEmptiesIt()
        {
            var business = Database.Get<IOutputBusiness>("OutputBusiness");
            business.SaveOrUpdate(new Output { Enable = true, RemainingProxies = 5 });
            business.SaveOrUpdate(new Output { Enable = false, RemainingProxies = 3 });

            business.Initialize();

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

            business.Delete(first, true);
            Assert.Equal(second.Id, Assert.Single(business.GetAll()).Id);
            business.Delete(second, false);

            Assert.Equal(0, business.GetCount());
        }

        [Fact]
        public void ProxySourceBusinessSwallowsAFailedSave()
        {
            var business = Database.Get<IProxySourceBusiness>("ProxySourceBusiness");

            business.SaveOrUpdate(new ProxySource { Adress = new string('a', 300) });

            Assert.Equal(0, business.GetCount());
        }

        [Fact]
        public void RegularExpressionBusinessSavesListsAndDeletes()
        {
            var business = Database.Get<IRegularExpressionBusiness>("RegularExpressionBusiness");

            var expression = business.SaveOrUpdate(new RegularExpression());
            Assert.Equal(expression.Id, Assert.Single(business.GetAll()).Id);
            business.Delete(expression);

            Assert.Empty(business.GetAll());
        }

        [Fact]
        public void RuleBusinessSavesListsAndDeletes()
        {
            var business = Database.Get<IRuleBusiness>("RuleBusiness");

            var rule = business.SaveOrUpdate(new Rule());
            Assert.Equal(rule.Id, Assert.Single(business.GetAll()).Id);
            business.Delete(rule);

            Assert.Empty(business.GetAll());
        }
    }
}
