/*
 * A generic NHibernate repository. Each public operation wraps one session call in a delegate and
 * hands it to Execute. Execute gets a session through Spring's SessionFactoryUtils, runs the
 * delegate, turns any exception into RepositoryException and releases the session. SessionFactory
 * must be assigned before any operation runs, because every session comes from it. The void
 * Execute overload adapts an Action to the generic one, so both paths share one error-handling and
 * release routine.
 */
namespace Velvotra.Veldelio.BusinessComponents.Repositories
{
    #region Using

    using System;
    using Common.Logging;
    using NHibernate;
    using Spring.Data.NHibernate;
    using System.Collections.Generic;

    #endregion

    public class NHibernateRepository<TEntity> : IEntityRepository<TEntity> where TEntity : class
    {

        #region private fields

        private ISessionFactory sessionFactory;

        private static readonly ILog Logger = LogManager.GetLogger(typeof(NHibernateRepository<TEntity>));

        #endregion

        #region properties

        public ISessionFactory SessionFactory
        {
            // Only this class and subclasses can read the factory, while the public setter lets it
            // be assigned from outside.
            protected get
            {

                return this.sessionFactory;

            }
            set
            {
                this.sessionFactory = value;
            }
        }


        #endregion

        #region implemantation

        public void Delete(TEntity entity)
        {
            this.Execute(
                session =>
                {
                    session.Delete(entity);
                });
        }

        public IList<TEntity> GetAll()
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("Try to  GetAll");
            }
            return this.Execute(session =>
                                    {
                                        // A criteria query with no restrictions, so every row of
                                        // the mapped entity is loaded into the list.
                                        return session.CreateCriteria<TEntity>().List<TEntity>();
                                    });
        }

        public void Merge(TEntity entity)
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("Try to  SaveOrUpdate" + entity);
            }
            this.Execute(session =>
                             {
                                 // The persistent copy that Merge returns is discarded, and the
                                 // caller's entity is not replaced by it.
                                 return session.Merge(entity);
                             });
        }

        public void Save(TEntity entity)
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("Try to  Save" + entity);
            }
            this.Execute(session =>
                             {
                                 session.Save(entity);
                             });
        }

        public void SaveOrUpdate(TEntity entity)
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("Try to  SaveOrUpdate" + entity);
            }
            this.Execute(session =>
                             {
                                 session.SaveOrUpdate(entity);
                             });
        }

        public void Update(TEntity entity)
        {
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("Try to  Update" + entity);
            }
            this.Execute(session =>
                             {
                                 session.Update(entity);
                             });
        }

        #endregion

        #region core

        protected ISession DoGetSession()
        {
            // The true flag lets SessionFactoryUtils create a new session when none is bound
            // already. If one is bound, it is reused.
            ISession currentSession = SessionFactoryUtils.DoGetSession(this.SessionFactory, true);
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("DoGetSession " + currentSession);
            }
            return currentSession;

        }

        protected void Execute(Action<ISession> executeDelegate)
        {

            this.Execute(
                session =>
                {
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Type to execute");
                    }
                    executeDelegate(session);
                    // This placeholder only satisfies the Func signature, and the void caller
                    // drops it.
                    return new object();
                });
        }

        protected T Execute<T>(Func<ISession, T> executeDelegate)
        {
            // It is declared outside the try so that finally can see it. If it is still null
            // there, DoGetSession failed and there is nothing to release.
            ISession session = null;
            try
            {
                session = this.DoGetSession();
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug("ExecuteDelegate");
                }

                T result = executeDelegate(session);
                return result;
            }
            catch (Exception exception)
            {
                Logger.Error("NHibernate Factory - Execute for type " + typeof(T).FullName, exception);
                // Every failure, including one from DoGetSession, reaches callers as a
                // RepositoryException with the original as its inner exception.
                throw new RepositoryException("Repository Exception.", exception);
            }
            finally
            {
                if (session != null)
                {
                    // The session goes back to Spring's SessionFactoryUtils, which decides whether
                    // to close it or keep a bound session open for later calls.
                    SessionFactoryUtils.ReleaseSession(session, this.sessionFactory);
                }
            }
        }
        #endregion
    }
}
