using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml;
using Unity;

namespace Velvotra.Veldelio.UI.Modules
{
    /// <summary>
    /// A part of the application that registers its services and menus when initialized.
    /// </summary>
    public interface IModule
    {
        void Initialize();
    }

    public interface IModuleCatalog
    {
        IEnumerable<Type> Modules { get; }
    }

    /// <summary>
    /// The module types listed in the program's config, in order:
    /// &lt;modules&gt;&lt;module type="Namespace.Module, Assembly" /&gt;&lt;/modules&gt;, with the
    /// section declared as &lt;section name="modules" type="Velvotra.Veldelio.UI.Modules.ConfigurationModuleCatalog, Velvotra.Veldelio.UI" /&gt;.
    /// </summary>
    public class ConfigurationModuleCatalog : IModuleCatalog, IConfigurationSectionHandler
    {
        public IEnumerable<Type> Modules
        {
            get { return (IEnumerable<Type>)ConfigurationManager.GetSection("modules") ?? Enumerable.Empty<Type>(); }
        }

        public object Create(object parent, object configContext, XmlNode section)
        {
            return section.SelectNodes("module").Cast<XmlElement>().Select(g => Type.GetType(g.GetAttribute("type"), true)).ToList();
        }
    }

    public interface IModuleInitializer
    {
        void Initialize(Type moduleType);
    }

    /// <summary>
    /// Builds the module through the container, so its dependencies are injected, then
    /// initializes it.
    /// </summary>
    public class ModuleInitializer : IModuleInitializer
    {
        private readonly IUnityContainer container;

        public ModuleInitializer(IUnityContainer container)
        {
            this.container = container;
        }

        public void Initialize(Type moduleType)
        {
            ((IModule)container.Resolve(moduleType)).Initialize();
        }
    }

    public interface IModuleManager
    {
        void Run();
    }

    /// <summary>
    /// Initializes every module of the catalog, in its order.
    /// </summary>
    public class ModuleManager : IModuleManager
    {
        private readonly IModuleCatalog catalog;

        private readonly IModuleInitializer initializer;

        public ModuleManager(IModuleCatalog catalog, IModuleInitializer initializer)
        {
            this.catalog = catalog;
            this.initializer = initializer;
        }

        public void Run()
        {
            foreach (var moduleType in catalog.Modules)
            {
                initializer.Initialize(moduleType);
            }
        }
    }
}
