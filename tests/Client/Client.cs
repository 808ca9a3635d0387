using System;
using System.Collections.Concurrent;
using System.Threading;
using CommonServiceLocator;
using Unity;
using Unity.Lifetime;
using Velvotra.Veldelio.EntitiesManagers.Commons.Contracts;
using DevExpress.XtraNavBar;
using Velvotra.Veldelio.Tests.Server;
using Velvotra.Veldelio.UI.EventBroker;
using Velvotra.Veldelio.UI.Menus;
using Velvotra.Veldelio.UI.Modules;
using Velvotra.Veldelio.UI.Placeholders;
using Velvotra.Veldelio.UI.Winform.Placeholders;
using Velvotra.Veldelio.UI.Winform.Services;

namespace Velvotra.Veldelio.Tests.Client
{
    /// <summary>
    /// The client side as the shell joins it: a container with the shell's core services and the
    /// service locator over it, the in-process server registered for LocalProxyFactory, the menu
    /// and dialog services, and the modules of the tests' App.config initialized.
    /// </summary>
    public static class Client
    {
        public static readonly NavBarControl Menu = new NavBarControl();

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
            container.RegisterInstance(Database.Server.SessionFactory);
            container.RegisterInstance<IEntityManagerService>(Database.Server.EntityManagerService);
            container.RegisterInstance<IMenuExtensionService>(new NavBarMenuExtensionService(Menu));
            container.RegisterInstance<IFormPlaceholderProvider>(new DialogFormPlaceholderProvider(null));
            container.RegisterType<IViewBuilder, ViewBuilder>();
            container.Resolve<IModuleManager>().Run();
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
    /// the test pumps, as a message loop would run them. Made in the test method itself, which
    /// may run on another thread than the test class's constructor.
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
            if (Current == this)
            {
                SetSynchronizationContext(previous);
            }
        }
    }
}
