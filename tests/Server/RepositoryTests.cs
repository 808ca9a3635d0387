/*
 * Tests the NHibernate repository over the shared server's session factory, the
 * RepositoryManager's lookup of repositories by interface, and the StringArrayUserType mapping of
 * Tagged.Tags. The repositories are built directly in the tests, while the manager test reads the
 * manager and the repositories from the server's context by object name. Tests that write clear
 * their tables first.
 */
using System.Linq;
using Velvotra.Veldelio.BusinessComponents.Repositories;
using Velvotra.Veldelio.DomainValues.Commons.Entities;
using Velvotra.Veldelio.EntitiesManagers.Server.BusinessComponents.Repositories;
using Velvotra.Veldelio.Websuite.Proxies.Commons.Entities;
using Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Repositories;
using Xunit;

namespace Velvotra.Veldelio.Tests.Server
{
    [Collection("Database")]
    public class RepositoryTests
    {
        [Fact]
        public void NHibernateRepositorySavesReadsUpdatesMergesAndDeletes()
        {
            // Tagged goes before DomainValue because Tagged rows refer to domain values.
            Database.Clear("Tagged", "DomainValue");
            var repository = new NHibernateRepository<DomainValue> { SessionFactory = Database.Server.SessionFactory };
            var entity = new DomainValue { Code = "A" };

            // Save inserts "A"; Update then writes "B", Merge writes "C", SaveOrUpdate inserts a
            // new "D", and Delete removes the first entity, so only "D" is left.
            repository.Save(entity);
            entity.Code = "B";
            repository.Update(entity);
            Assert.Equal("B", Assert.Single(repository.GetAll()).Code);
            entity.Code = "C";
            repository.Merge(entity);
            Assert.Equal("C", Assert.Single(repository.GetAll()).Code);
            var other = new DomainValue { Code = "D" };
            repository.SaveOrUpdate(other);
            repository.Delete(entity);

            Assert.Equal("D", Assert.Single(repository.GetAll()).Code);
        }

        [Fact]
        public void NHibernateRepositoryWrapsFailuresInRepositoryException()
        {
            var repository = new NHibernateRepository<Proxy> { SessionFactory = Database.Server.SessionFactory };

            // With this session factory, saving a Proxy fails inside NHibernate with a
            // MappingException, and the repository rethrows it as a RepositoryException carrying
            // the original as InnerException.
            var exception = Assert.Throws<RepositoryException>(() => repository.Save(new Proxy()));

            Assert.IsAssignableFrom<NHibernate.MappingException>(exception.InnerException);
        }

        [Fact]
        public void RepositoryManagerHandsOutEachRepositoryAddedAfterItByItsOwnInterface()
        {
            var manager = Database.Get<IRepositoryManager>("RepositoryManager");

            // Each lookup by interface returns the very instance the context holds under that
            // repository's name.
            Assert.Same(Database.Get<object>("ControlRepository"), manager.Get<IControlRepository>());
            Assert.Same(Database.Get<object>("OutputRepository"), manager.Get<IOutputRepository>());
            Assert.Same(Database.Get<object>("ProxyFilterRepository"), manager.Get<IProxyFilterRepository>());
            Assert.Same(Database.Get<object>("ProxySourceRepository"), manager.Get<IProxySourceRepository>());
            Assert.Same(Database.Get<object>("RegularExpressionRepository"), manager.Get<IRegularExpressionRepository>());
            Assert.Same(Database.Get<object>("RuleRepository"), manager.Get<IRuleRepository>());
            // Nothing implementing IEntityManagerRepository reached the manager, so Get returns
            // null instead of throwing.
            Assert.Null(manager.Get<IEntityManagerRepository>());

            // A repository with two repository interfaces and another interface is found by each.
            var twoInterfaces = new TwoInterfacesRepository();
            // A manager created outside the context is given one object by calling the
            // post-processor hook directly, as the context does for each object it builds.
            var own = new RepositoryManager();
            own.PostProcessBeforeInitialization(twoInterfaces, "TwoInterfacesRepository");
            Assert.Same(twoInterfaces, own.Get<IFirstRepository>());
            Assert.Same(twoInterfaces, own.Get<ISecondRepository>());
        }

        public interface IFirstRepository : IRepository
        {
        }

        public interface ISecondRepository : IRepository
        {
        }

        /// <summary>
        /// IDisposable sits beside the two repository interfaces, and the object must still be
        /// found under each repository interface.
        /// </summary>
        private class TwoInterfacesRepository : IFirstRepository, ISecondRepository, System.IDisposable
        {
            public void Dispose()
            {
            }
        }

        [Fact]
        public void StringArrayUserTypeKeepsAListOfStringsInOneColumn()
        {
            Database.Clear("Tagged");
            var repository = new NHibernateRepository<Tagged> { SessionFactory = Database.Server.SessionFactory };
            // The four rows cover two values, a null list, a list with an empty string, and an
            // empty list, so the single column must keep null, "" and no items apart.
            repository.Save(new Tagged { Tags = new[] { "red", "green" } });
            repository.Save(new Tagged());
            repository.Save(new Tagged { Tags = new[] { "", "blue" } });
            repository.Save(new Tagged { Tags = new string[0] });

            // Sorting by Id puts the rows back in insert order, since GetAll promises no order.
            var loaded = repository.GetAll().OrderBy(g => g.Id).ToList();
            var tags = loaded.Select(g => g.Tags).ToList();

            Assert.Equal(new[] { "red", "green" }, tags[0]);
            Assert.Null(tags[1]);
            Assert.Equal(new[] { "", "blue" }, tags[2]);
            Assert.Empty(tags[3]);
            // A loaded list takes new items.
            tags[0].Add("blue");
            // Add works on the loaded list, so the user type hands back a growable list rather
            // than a fixed-size array, whose Add would throw NotSupportedException.
            repository.Update(loaded[0]);
            Assert.Equal(new[] { "red", "green", "blue" }, repository.GetAll().OrderBy(g => g.Id).First().Tags);
        }
    }
}
