using System;
using System.Drawing;
using CommonServiceLocator;
using Unity;

namespace Velvotra.Veldelio.UI.Services
{
    /// <summary>
    /// The splash window shown while the shell starts, with a line of status text.
    /// </summary>
    public interface ISplashFormService
    {
        Image SplashImage { get; set; }

        void Show();

        void EnqueueStatusText(string text);

        void Close();
    }

    /// <summary>
    /// Signs the user in before the shell starts.
    /// </summary>
    public interface IAuthenticationService
    {
        void Authenticate();
    }

    /// <summary>
    /// Registrations through the service locator, over the container it resolves.
    /// </summary>
    public static class ServiceLocatorExtensions
    {
        public static bool IsTypeRegistered(this IServiceLocator locator, Type type, string key)
        {
            return locator.GetInstance<IUnityContainer>().IsRegistered(type, key);
        }

        public static void Register(this IServiceLocator locator, Type type, string key)
        {
            locator.GetInstance<IUnityContainer>().RegisterType(type, key);
        }
    }
}
