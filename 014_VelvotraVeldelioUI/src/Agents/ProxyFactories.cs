using System;
using System.ServiceModel;
using CommonServiceLocator;

namespace Velvotra.Veldelio.UI.Agents
{
    /// <summary>
    /// Gives the object that serves the ContractType for an endpoint configuration name.
    /// </summary>
    public interface IProxyFactory
    {
        Type ContractType { get; }

        object Create(string endPointConfigurationName);
    }

    /// <summary>
    /// A WCF channel to the endpoint configured under the name.
    /// </summary>
    public class DefaultProxyFactory<T> : IProxyFactory
    {
        public Type ContractType
        {
            get { return typeof(T); }
        }

        public object Create(string endPointConfigurationName)
        {
            return new ChannelFactory<T>(endPointConfigurationName).CreateChannel();
        }
    }

    /// <summary>
    /// The in-process T registered in the container; the endpoint name is not used.
    /// </summary>
    public class LocalProxyFactory<T> : IProxyFactory
    {
        public Type ContractType
        {
            get { return typeof(T); }
        }

        public object Create(string endPointConfigurationName)
        {
            return ServiceLocator.Current.GetInstance<T>();
        }
    }
}
