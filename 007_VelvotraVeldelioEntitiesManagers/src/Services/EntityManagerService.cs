/*
 * Exposes entity find, save and delete through the service contract, handing the work to
 * EntityManagerBusiness, which must be set before use. Each public method runs inside a
 * Spring-declared transaction. Find and SaveAll also attach dependency lists: for each property of
 * the requested type whose type implements IEntity, every stored instance of that property's type
 * is loaded. A client can then show the candidate values for each reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Velvotra.Veldelio.Commons.Entities;
using Velvotra.Veldelio.EntitiesManagers.Commons.Contracts;
using Velvotra.Veldelio.EntitiesManagers.Server.BusinessComponents.Business;
using Spring.Transaction.Interceptor;
using System.Data;

namespace Velvotra.Veldelio.EntitiesManagers.Server.Services
{
    public class EntityManagerService : IEntityManagerService
    {
        #region Implementation of IEntityManagerService

        public IEntityManagerBusiness EntityManagerBusiness { get; set; }

        #region Implementation of IEntityManagerService

        [Transaction(IsolationLevel.ReadCommitted)]
        public void Delete(EntityDeleteRequest request)
        {
            // A request without an entity is ignored silently rather than failing the transaction.
            if (request.Entity == null) return;
            EntityManagerBusiness.Delete(request.Entity);
        }

        [Transaction(IsolationLevel.ReadUncommitted, ReadOnly = true)]
        public EntityFindResponse Find(EntityFindRequest request)
        {
            EntityFindResponse response = new EntityFindResponse();

            // With no type there is nothing to query, so an empty response goes back with its Type
            // and Dependencies unset.
            if (request.Type == null)
            {
                return response;
            }

            BuildResponse(response, request.Type);

            // The HQL is built from the short class name, so type Customer gives "from Customer",
            // which returns every stored Customer; the Select is an identity projection before the
            // array copy.
            response.Entities = EntityManagerBusiness.Find("from " + request.Type.Name).Select(g => g).ToArray();

            return response;
        }

        [Transaction(IsolationLevel.ReadCommitted)]
        public EntitySaveResponse Save(EntitySaveRequest request)
        {
            EntitySaveResponse response = new EntitySaveResponse();

            if (request.Entity == null)
            {
                return response;
            }

            EntityManagerBusiness.Save(request.Entity);

            // Returns the same instance that was passed in and saved; a null entity leaves Entity
            // unset.
            response.Entity = request.Entity;
            return response;
        }

        [Transaction(IsolationLevel.ReadCommitted)]
        public EntitiesSaveAllResponse SaveAll(EntitiesSaveAllRequest request)
        {
            // Unlike Find, a missing type fails the call instead of returning an empty response.
            if (request.Type == null)
            {
                throw new ArgumentNullException("Type property is null");
            }

            EntitiesSaveAllResponse response = new EntitiesSaveAllResponse();

            // Accepted because EntitiesSaveAllResponse must derive from EntityFindResponse for
            // this call to compile; it fills the dependencies and type before any changes are
            // written.
            BuildResponse(response, request.Type);

            IList<object> results = new List<object>();

            // Deletes run first, then updates, then inserts, all in this one transaction; deleted
            // objects are not added to the results.
            foreach (var deletedObject in request.DeletedObjects)
            {
                EntityManagerBusiness.Delete(deletedObject);
            }

            foreach (var updatedObject in request.UpdatedObjects)
            {
                EntityManagerBusiness.Update(updatedObject);
                // The results list holds the updated objects followed by the inserted ones, in
                // request order.
                results.Add(updatedObject);
            }

            foreach (var insertedObject in request.InsertedObjects)
            {
                EntityManagerBusiness.Save(insertedObject);
                results.Add(insertedObject);
            }

            response.Entities = results.ToArray();

            return response;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Issues one "from X" query per entity-typed public property, so a type with two such
        /// properties gives two Dependency entries, each named after its property.
        /// </summary>
        private void BuildResponse(EntityFindResponse response, Type type)
        {
            PropertyInfo[] propertyInfos = type.GetProperties().Where(g => IsEntity(g.PropertyType)).ToArray();

            IList<Dependency> results = new List<Dependency>();

            Array.ForEach(propertyInfos, propertyInfo =>
                                             {
                                                 results.Add(new Dependency
                                                                 {
                                                                     Name = propertyInfo.Name,
                                                                     Entities =
                                                                         EntityManagerBusiness.Find(
                                                                             "from " + propertyInfo.PropertyType.Name)
                                                                         .Select(g => g).ToArray()
                                                                 });
                                             });

            response.Dependencies = results.ToArray();
            response.Type = type;
        }

        private bool IsEntity(Type type)
        {
            if (type == null)
            {
                return false;
            }

            // Only implemented interfaces are checked, so a property declared as the IEntity
            // interface itself does not count as an entity.
            foreach (Type interfaceType in type.GetInterfaces())
            {
                if (interfaceType == typeof(IEntity))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #endregion
    }
}
