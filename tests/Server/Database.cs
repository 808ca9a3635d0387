using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Cfg;
using Velvotra.Veldelio.Commons.Entities;
using Velvotra.Veldelio.DomainValues.Commons.Entities;
using Velvotra.Veldelio.Shell;

namespace Velvotra.Veldelio.Tests.Server
{
    /// <summary>
    /// The in-process server over the tests' database (hibernate.cfg.xml), built once; tests
    /// that use it share the "Database" collection so they run one at a time.
    /// </summary>
    public static class Database
    {
        public static readonly InProcessServer Server = new InProcessServer(new Configuration().Configure());

        public static T Get<T>(string name)
        {
            return (T)Server.Context.GetObject(name);
        }

        /// <summary>
        /// Deletes every row of the mapped entities named.
        /// </summary>
        public static void Clear(params string[] entityNames)
        {
            using (var session = Server.SessionFactory.OpenSession())
            {
                foreach (var entityName in entityNames)
                {
                    session.CreateQuery("delete from " + entityName).ExecuteUpdate();
                }
            }
        }

        /// <summary>
        /// The codes of the stored domain values, in order.
        /// </summary>
        public static List<string> StoredCodes()
        {
            using (var session = Server.SessionFactory.OpenSession())
            {
                return session.CreateQuery("select g.Code from DomainValue g order by g.Code").List<string>().ToList();
            }
        }

        /// <summary>
        /// The connections open to the tests' database.
        /// </summary>
        public static int Connections()
        {
            using (var session = Server.SessionFactory.OpenSession())
            {
                return Convert.ToInt32(session.CreateSQLQuery("select count(*) from pg_stat_activity where datname = current_database()").UniqueResult());
            }
        }

        public static int Count(string entityName)
        {
            using (var session = Server.SessionFactory.OpenSession())
            {
                return Convert.ToInt32(session.CreateQuery("select count(*) from " + entityName).UniqueResult());
            }
        }
    }

    /// <summary>
    /// A mapped entity of the tests (Tagged.hbm.xml) with a relation to DomainValue and a list of
    /// strings kept by StringArrayUserType.
    /// </summary>
    [Serializable]
    public class Tagged : BaseEntity<int>
    {
        public virtual DomainValue Kind { get; set; }

        public virtual IList<string> Tags { get; set; }
    }
}
