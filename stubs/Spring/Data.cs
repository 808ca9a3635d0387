// Stand-in for Spring.NET's NHibernate support and transaction attribute (Spring.Data,
// Spring.Data.NHibernate), which no package registry serves. There is no transaction manager:
// each session is its own unit of work, and [Transaction] is inert.
using System;
using System.Data;
using NHibernate;

namespace Spring.Data.NHibernate
{
    public static class SessionFactoryUtils
    {
        /// <summary>
        /// Opens a new session; with allowCreate false there is no bound session to give.
        /// </summary>
        public static ISession DoGetSession(ISessionFactory sessionFactory, bool allowCreate)
        {
            if (!allowCreate)
            {
                throw new InvalidOperationException("No session is bound and none may be created.");
            }

            return sessionFactory.OpenSession();
        }

        /// <summary>
        /// Writes the session's pending changes, then closes it.
        /// </summary>
        public static void ReleaseSession(ISession session, ISessionFactory sessionFactory)
        {
            try
            {
                session.Flush();
            }
            finally
            {
                session.Close();
            }
        }
    }
}

namespace Spring.Transaction.Interceptor
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(IsolationLevel isolationLevel)
        {
        }

        public bool ReadOnly { get; set; }
    }
}
