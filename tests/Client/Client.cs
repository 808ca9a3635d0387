using System;
using System.Collections.Concurrent;
using System.Threading;
using CommonServiceLocator;
using Unity;
using Unity.Lifetime;
using Velvotra.Veldelio.EntitiesManagers.Commons.Contracts;
using Velvotra.Veldelio.EntitiesManagers.Presentation.Agents;
using Velvotra.Veldelio.Tests.Server;
using Velvotra.Veldelio.UI.EventBroker;
using Velvotra.Veldelio.UI.Modules;

namespace Velvotra.Veldelio.Tests.Client
{
    /// <summary>
    /// The client side as the shell joins it: a container with the shell's core services and the
    /// service locator over it, the in-process entity manager service registered for
    /// LocalProxyFactory, and the local agent.
    /// </summary>
    public static class Client
    {
        public static readonly IUnityContainer Container = Build();

        public static IEventAggregator EventAggregator
        {
            get { return Container.Resolve<IEventAggregator>(); }
        }

        private static IUnityContainer Build()
        {
            var container = new UnityContainer();
            container.RegisterType<IModuleCatalog, ConfigurationModuleCatalog>(new ContainerControlledLifetimeManager());
            container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
            container.RegisterType<IModuleInitializer, ModuleInitializer>(new ContainerControlledLifetimeManager());
            container.RegisterType<IModuleManager, ModuleManager>(new ContainerControlledLifetimeManager());
            container.RegisterType<IServiceLocator, UnityServiceLocator>(new ContainerControlledLifetimeManager());
            ServiceLocator.SetLocatorProvider(() => container.Resolve<IServiceLocator>());
            container.RegisterInstance<IEntityManagerService>(Database.Server.EntityManagerService);
            container.RegisterType<IEntityManagerServiceAgent, LocalEntityManagerServiceAgent>(new ContainerControlledLifetimeManager());
            return container;
        }

        /// <summary>
        /// Sends, then returns the first message on the topic that matches the id send returned.
        /// </summary>
        public static T Reply<T>(string topic, Func<Guid> send, Func<T, Guid, bool> match)
        {
            var received = new BlockingCollection<T>();
            EventAggregator.GetTopic<T>(topic).Subscribe(received.Add);
            var id = send();
            T message;
            while (received.TryTake(out message, TimeSpan.FromSeconds(10)))
            {
                if (match(message, id))
                {
                    return message;
                }
            }

            throw new TimeoutException("No reply on " + topic);
        }
    }

    /// <summary>
    /// A UI thread's synchronization context for the test thread: posted callbacks run only when
    /// the test pumps, as a message loop would run them.
    /// </summary>
    public sealed class PumpedContext : SynchronizationContext, IDisposable
    {
        private readonly BlockingCollection<Action> posted = new BlockingCollection<Action>();

        private readonly SynchronizationContext previous = Current;

        public PumpedContext()
        {
            SetSynchronizationContext(this);
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            posted.Add(() => callback(state));
        }

        public void PumpUntil(Func<bool> done)
        {
            var deadline = DateTime.UtcNow.AddSeconds(10);
            while (!done())
            {
                Action action;
                if (posted.TryTake(out action, 50))
                {
                    action();
                }
                else if (DateTime.UtcNow > deadline)
                {
                    throw new TimeoutException();
                }
            }
        }

        public void Dispose()
        {
            SetSynchronizationContext(previous);
        }
    }

    /// <summary>
    /// The module the tests' App.config lists; initializing it registers a marker.
    /// </summary>
    public class ProbeModule : IModule
    {
        private readonly IUnityContainer container;

        public ProbeModule(IUnityContainer container)
        {
            this.container = container;
        }

        public void Initialize()
        {
            container.RegisterInstance("ProbeModule", this);
        }
    }
}
