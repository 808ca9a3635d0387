/*
 * Sets up the WinForms shell for BaseShellApplication. Initialize picks the splash service with
 * its drawn image, and sets ShellForm as the shell form type. Register builds the in-process
 * server and puts its session factory, its entity manager service and the UI services into the
 * container. Register posts status text through the splash that Initialize keeps, so Initialize
 * has to run first.
 */
using System.Drawing;
using NHibernate.Cfg;
using Unity;
using Velvotra.Veldelio.EntitiesManagers.Commons.Contracts;
using Velvotra.Veldelio.UI.Menus;
using Velvotra.Veldelio.UI.Placeholders;
using Velvotra.Veldelio.UI.Services;
using Velvotra.Veldelio.UI.Winform.Applications;
using Velvotra.Veldelio.UI.Winform.DevExpressExtensions.Forms;
using Velvotra.Veldelio.UI.Winform.Placeholders;
using Velvotra.Veldelio.UI.Winform.Services;

namespace Velvotra.Veldelio.Shell
{
    /// <summary>
    /// The shell: the splash and main window, and the server built in process from the program's
    /// config, registered for LocalProxyFactory; the modules listed in the config do the rest.
    /// </summary>
    public class ShellApplication : BaseShellApplication
    {
        private ISplashFormService splash;

        public ShellApplication(IUnityContainer container)
            : base(container)
        {
        }

        protected override void Initialize(Configuror configuror)
        {
            configuror.SetSplashScreenService<SplashFormService>(SplashImage()).SetShellFormType<ShellForm>();
            // Kept for Register, which posts status text to it.
            splash = configuror.LazySplashFormService.Value;
        }

        protected override void Register()
        {
            splash.EnqueueStatusText("Open the database");
            var server = new InProcessServer(new Configuration().Configure());
            // Registered as ISessionFactory, the property's type, which EntitiesManagerModule
            // resolves to list the mapped entity types.
            Container.RegisterInstance(server.SessionFactory);
            Container.RegisterInstance<IEntityManagerService>(server.EntityManagerService);
            // The cast holds because Initialize set ShellForm as the shell form type.
            var shell = (ShellForm)ShellForm;
            Container.RegisterInstance<IMenuExtensionService>(new NavBarMenuExtensionService(shell.NavBar));
            Container.RegisterInstance<IFormPlaceholderProvider>(new DialogFormPlaceholderProvider(shell));
            // Registered as a type, not an instance, so Unity builds a new ViewBuilder on each
            // resolve.
            Container.RegisterType<IViewBuilder, ViewBuilder>();
            splash.EnqueueStatusText("Load the modules");
        }

        private static Image SplashImage()
        {
            var image = new Bitmap(420, 230);
            using (var graphics = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, 22))
            {
                graphics.Clear(Color.White);
                graphics.DrawString("Velvotra Veldelio", font, Brushes.SteelBlue, 40, 90);
            }

            return image;
        }
    }
}
