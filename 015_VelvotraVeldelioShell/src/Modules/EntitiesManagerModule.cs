using System;
using System.Linq;
using NHibernate;
using Unity;
using Unity.Lifetime;
using Velvotra.Veldelio.EntitiesManagers.Presentation.Agents;
using Velvotra.Veldelio.EntitiesManagers.Presentation.ViewModels;
using Velvotra.Veldelio.Shell.Views;
using Velvotra.Veldelio.UI;
using Velvotra.Veldelio.UI.Menus;
using Velvotra.Veldelio.UI.Modules;
using Velvotra.Veldelio.UI.Navigations;
using Velvotra.Veldelio.UI.Placeholders;

namespace Velvotra.Veldelio.Shell.Modules
{
    /// <summary>
    /// The entity manager: the local agent, and a menu entry per mapped entity type that opens
    /// the entity screen for that type.
    /// </summary>
    public class EntitiesManagerModule : IModule
    {
        private readonly IUnityContainer container;

        public EntitiesManagerModule(IUnityContainer container)
        {
            this.container = container;
        }

        public void Initialize()
        {
            container.RegisterType<IEntityManagerServiceAgent, LocalEntityManagerServiceAgent>(new ContainerControlledLifetimeManager());
            var entities = new MenuItem { Caption = "Entities" };
            foreach (var type in container.Resolve<ISessionFactory>().GetAllClassMetadata().Values.Select(g => g.MappedClass).OrderBy(g => g.Name))
            {
                entities.Children.Add(new MenuItem { Caption = type.Name, Action = () => Open(type) });
            }

            container.Resolve<IMenuExtensionService>().Add(new[] { entities });
        }

        /// <summary>
        /// The entity screen for the type: its view model navigated with "Type", loaded through
        /// the view builder.
        /// </summary>
        public EntityGridScreen CreateScreen(Type type)
        {
            var viewModel = container.Resolve<EntityGridViewModel>();
            var navigationContext = new NavigationContext();
            navigationContext.Parameters["Type"] = type;
            viewModel.Navigate(navigationContext);
            var view = new EntityGridScreen { DataContext = viewModel };
            container.Resolve<IViewBuilder>().Load(view);
            return view;
        }

        /// <summary>
        /// Shows the entity screen for the type in a dialog titled with the type's name.
        /// </summary>
        public void Open(Type type)
        {
            var view = CreateScreen(type);
            var placeholder = container.Resolve<IFormPlaceholderProvider>().Get(type.Name, view);
            placeholder.Key = type.Name;
            placeholder.Title = type.Name;
            placeholder.Show();
        }
    }
}
