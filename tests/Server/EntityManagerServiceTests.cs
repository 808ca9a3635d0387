/*
 * Exercises the entity manager service of the shared in-process server: Save, SaveAll, Find and
 * Delete, with results checked through the service and Database counts. xUnit builds a new
 * instance for each test, so the constructor gives every test empty tables. The "Database"
 * collection keeps these tests from running alongside others that use the same database.
 */
using System;
using System.Linq;
using Velvotra.Veldelio.DomainValues.Commons.Entities;
using Velvotra.Veldelio.EntitiesManagers.Commons.Contracts;
using Xunit;

namespace Velvotra.Veldelio.Tests.Server
{
    [Collection("Database")]
    public class EntityManagerServiceTests
    {
        /// <summary>
        /// The service comes from the static server, so every test instance uses the same one.
        /// </summary>
        private readonly IEntityManagerService service = Database.Server.EntityManagerService;

        public EntityManagerServiceTests()
        {
            // Tagged is cleared before DomainValue, because a Tagged row refers to a domain value
            // through Kind.
            Database.Clear("Tagged", "DomainValue");
        }

        [Fact]
        public void FindReturnsTheRowsOfTheTypeAndTheEntitiesOfEachEntityProperty()
        {
            // The DomainValue read back from the response becomes the Kind, so the Tagged row
            // refers to a stored value.
            var kind = (DomainValue)service.Save(new EntitySaveRequest { Entity = new DomainValue { Code = "K" } }).Entity;
            service.Save(new EntitySaveRequest { Entity = new Tagged { Kind = kind } });

            var response = service.Find(new EntityFindRequest { Type = typeof(Tagged) });

            Assert.Equal(typeof(Tagged), response.Type);
            Assert.Equal("K", ((Tagged)Assert.Single(response.Entities)).Kind.Code);
            // Tagged has one entity property, Kind, so exactly one dependency named after it is
            // expected, holding the stored domain value.
            var dependency = Assert.Single(response.Dependencies);
            Assert.Equal("Kind", dependency.Name);
            Assert.Equal(kind.Id, ((DomainValue)Assert.Single(dependency.Entities)).Id);
        }

        [Fact]
        public void FindWithoutTypeGivesAnEmptyResponse()
        {
            // With no Type, both lists in the response are null, not empty.
            var response = service.Find(new EntityFindRequest());

            Assert.Null(response.Entities);
            Assert.Null(response.Dependencies);
        }

        [Fact]
        public void SaveStoresTheEntityAndReturnsIt()
        {
            var entity = new DomainValue { Code = "S" };

            // Save returns the same instance it was given; its Id has been set by the store, while
            // 0 would mean it was never stored.
            Assert.Same(entity, service.Save(new EntitySaveRequest { Entity = entity }).Entity);
            Assert.NotEqual(0, entity.Id);
            Assert.Equal(1, Database.Count("DomainValue"));
        }

        [Fact]
        public void SaveAllDeletesUpdatesAndInsertsThenReturnsTheUpdatedAndInserted()
        {
            var kept = new DomainValue { Code = "KEPT" };
            var removed = new DomainValue { Code = "REMOVED" };
            service.Save(new EntitySaveRequest { Entity = kept });
            service.Save(new EntitySaveRequest { Entity = removed });
            kept.Code = "UPDATED";
            var inserted = new DomainValue { Code = "INSERTED" };

            var response = service.SaveAll(new EntitiesSaveAllRequest
            {
                Type = typeof(DomainValue),
                InsertedObjects = new object[] { inserted },
                UpdatedObjects = new object[] { kept },
                DeletedObjects = new object[] { removed }
            });

            // The response lists the updated entity, then the inserted one; the deleted entity is
            // absent.
            Assert.Equal(new object[] { kept, inserted }, response.Entities);
            Assert.Equal(typeof(DomainValue), response.Type);
            // Find's order is not asserted, so the codes are sorted before they are compared.
            var codes = service.Find(new EntityFindRequest { Type = typeof(DomainValue) }).Entities.Cast<DomainValue>().Select(g => g.Code);
            Assert.Equal(new[] { "INSERTED", "UPDATED" }, codes.OrderBy(g => g));
        }

        [Fact]
        public void SaveAllWithoutTypeThrows()
        {
            Assert.Throws<ArgumentNullException>(() => service.SaveAll(new EntitiesSaveAllRequest()));
        }

        [Fact]
        public void DeleteRemovesTheEntity()
        {
            var entity = new DomainValue { Code = "D" };
            service.Save(new EntitySaveRequest { Entity = entity });

            service.Delete(new EntityDeleteRequest { Entity = entity });

            Assert.Equal(0, Database.Count("DomainValue"));
        }
    }
}
