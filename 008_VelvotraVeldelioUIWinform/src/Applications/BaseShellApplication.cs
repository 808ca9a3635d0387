/*
 * Starts a WinForms shell application. A subclass fills the Configuror in Initialize. Run then
 * registers the logger, authenticates and shows a splash screen. It registers the core UI services
 * as container singletons, calls the subclass's Register and runs the module manager. Last, it
 * opens the shell form. Configuror services are built once with their parameterless constructors,
 * not resolved from the container. Initialize must set the splash service and the shell form type,
 * because Run and Start read both without a null check.
 */
using System;
using System.Windows.Forms;
using CommonServiceLocator;
using Unity;
using Unity.Lifetime;
using Velvotra.Veldelio.UI.Actions;
using Velvotra.Veldelio.UI.EventBroker;
using Velvotra.Veldelio.UI.Logger;
using Velvotra.Veldelio.UI.Modules;
using Velvotra.Veldelio.UI.Services;

namespace Velvotra.Veldelio.UI.Winform.Applications
{
    public abstract class BaseShellApplication
    {
        private readonly Configuror configuror = new Configuror();

        public BaseShellApplication(IUnityContainer container)
        {
            Container = container;
        }

        public Form ShellForm
        {
            // Returns null until SetShellFormType is called; otherwise the first read creates the
            // form.
            get { return configuror.LazyShellForm == null ? null : configuror.LazyShellForm.Value; }
        }

        public IUnityContainer Container { get; private set; }

        protected abstract void Initialize(Configuror configuror);
        protected abstract void Register();

        public void Run()
        {
            Initialize(configuror);
            // The logger is registered as this one existing object, so later resolutions of
            // ILogger in the container return it.
            if (configuror.LazyLogger != null)
                Container.RegisterInstance(configuror.LazyLogger.Value, new ContainerControlledLifetimeManager());
            if (configuror.LazyAuthenticationService != null)
                configuror.LazyAuthenticationService.Value.Authenticate();
            // Authentication finishes before the splash screen is shown, and the splash service
            // stays open until the modules have run.
            configuror.LazySplashFormService.Value.Show();
            configuror.LazySplashFormService.Value.EnqueueStatusText("Register services");
            Container.RegisterType<IActionService, ActionService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IModuleCatalog, ConfigurationModuleCatalog>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IModuleInitializer, ModuleInitializer>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IModuleManager, ModuleManager>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IServiceLocator, UnityServiceLocator>(new ContainerControlledLifetimeManager());
            Container.AddExtension(new ActionUnityContainerExtension());
            // This provider resolves the singleton IServiceLocator, so ServiceLocator.Current
            // works from here on, inside Register and during module loading.
            ServiceLocator.SetLocatorProvider(() => Container.Resolve<IServiceLocator>());
            Register();
            // Modules run after the subclass's registrations, so they can resolve them.
            Container.Resolve<IModuleManager>().Run();
            configuror.LazySplashFormService.Value.Close();
            Start();
        }

        protected void Start()
        {
            var shell = configuror.LazyShellForm.Value;
            shell.Text = Application.ProductName;
            // Blocks on the shell form's message loop until the form closes.
            Application.Run(shell);
        }

        public sealed class Configuror
        {
            public Lazy<ILogger> LazyLogger { get; private set; }
            public Lazy<ISplashFormService> LazySplashFormService { get; private set; }
            public Lazy<Form> LazyShellForm { get; private set; }
            public Lazy<IAuthenticationService> LazyAuthenticationService { get; private set; }

            public Configuror SetShellFormType<T>() where T : Form, new()
            {
                LazyShellForm = new Lazy<Form>(CreateLazyBuildUp<Form, T>());
                return this;
            }

            public Configuror SetSplashScreenService<T>(System.Drawing.Image splashImage) where T : ISplashFormService, new()
            {
                LazySplashFormService = new Lazy<ISplashFormService>(CreateLazyBuildUp<ISplashFormService, T>());
                // Reading Value creates the splash object now, so the image is set before Run
                // shows it.
                LazySplashFormService.Value.SplashImage = splashImage;
                return this;
            }

            public Configuror SetAuthenticationService<T>() where T : IAuthenticationService, new()
            {
                LazyAuthenticationService = new Lazy<IAuthenticationService>(CreateLazyBuildUp<IAuthenticationService, T>());
                return this;
            }

            public Configuror SetLogger<T>() where T : ILogger, new()
            {
                LazyLogger = new Lazy<ILogger>(CreateLazyBuildUp<ILogger, T>());
                return this;
            }

            /// <summary>
            /// Each call gives a factory over its own Lazy&lt;TTo&gt;, so the factory returns the
            /// same instance every time. Calling a setter again replaces the Lazy.
            /// </summary>
            static Func<TFrom> CreateLazyBuildUp<TFrom, TTo>() where TTo : TFrom, new()
            {

                var init = new Lazy<TTo>();
                
                Func<TFrom> func = ()=> init.Value;
                return func;
            }
        }
    }
}
