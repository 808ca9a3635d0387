/*
 * Runs an HQL string on an NHibernate session obtained through the inherited Execute, and copies
 * every result into a new list, initializing each one first.
 */
using System.Collections;
using System.Collections.Generic;
using Velvotra.Veldelio.BusinessComponents.Repositories;
using NHibernate;

namespace Velvotra.Veldelio.EntitiesManagers.Server.BusinessComponents.Repositories
{
    public class EntityManagerRepository : NHibernateRepository<object> ,IEntityManagerRepository
    {
        #region Implementation of IEntityManagerRepository

        public IList<object> Find(string query)
        {
            return Execute(session =>
            {
                IList<object> results = new List<object>();

                IList list = session.CreateQuery(query).List();

                foreach (object element in list)
                {
                    // Forces a lazy proxy to load while the session is still open, so callers can
                    // read the element after Execute returns.
                    NHibernateUtil.Initialize(element);
                    results.Add(element);
                }

                return results;
            });
        }

        #endregion
    }
}
