// Stand-in for the Unity service locator adapter, which neither the Unity package nor the
// CommonServiceLocator package holds: a ServiceLocatorImplBase over a Unity container.
using System;
using System.Collections.Generic;
using CommonServiceLocator;

namespace Unity
{
    public class UnityServiceLocator : ServiceLocatorImplBase
    {
        private readonly IUnityContainer container;

        public UnityServiceLocator(IUnityContainer container)
        {
            this.container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return container.Resolve(serviceType, key);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return container.ResolveAll(serviceType);
        }
    }
}
