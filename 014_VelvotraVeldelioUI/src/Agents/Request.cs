/*
 * Describes one asynchronous service call: its endpoint, the contract method by name, the proxy
 * factory type, the arguments and the two callbacks. Only the nested builder can set these values.
 * It does so through chained setters on the single Request it creates up front.
 */
using System;

namespace Velvotra.Veldelio.UI.Agents
{
    /// <summary>
    /// One call to a service method, identified by RequestId, with the callbacks that receive its
    /// result or its failure.
    /// </summary>
    public class Request
    {
        private Request()
        {
            // Each request gets a fresh Guid when its builder is made. DefaultRequestManager later
            // writes it into a reply message's Id.
            RequestId = Guid.NewGuid();
        }

        /// <summary>
        /// A new builder on each access.
        /// </summary>
        public static RequestBuilder Builder
        {
            get { return new RequestBuilder(); }
        }

        public Guid RequestId { get; private set; }

        public string EndPointConfigurationName { get; private set; }

        public string MethodName { get; private set; }

        /// <summary>
        /// An IProxyFactory type with a parameterless constructor.
        /// </summary>
        public Type ProxyFactoryType { get; private set; }

        /// <summary>
        /// Passed to the contract method in order, so their count and types must fit that method.
        /// </summary>
        public object[] Parameters { get; private set; }

        public CommandCallback ReturnCallback { get; private set; }

        public CommandCallback ExceptionCallback { get; private set; }

        public class RequestBuilder
        {
            private readonly Request request = new Request();

            public RequestBuilder SetEndPointConfigurationName(string endPointConfigurationName)
            {
                request.EndPointConfigurationName = endPointConfigurationName;
                return this;
            }

            public RequestBuilder SetMethodName(string methodName)
            {
                request.MethodName = methodName;
                return this;
            }

            public RequestBuilder SetProxyFactoryType(Type proxyFactoryType)
            {
                request.ProxyFactoryType = proxyFactoryType;
                return this;
            }

            public RequestBuilder SetParameters(object[] parameters)
            {
                request.Parameters = parameters;
                return this;
            }

            public RequestBuilder SetReturnCallback(CommandCallback returnCallback)
            {
                request.ReturnCallback = returnCallback;
                return this;
            }

            public RequestBuilder SetExceptionCallback(CommandCallback exceptionCallback)
            {
                request.ExceptionCallback = exceptionCallback;
                return this;
            }

            public Request Build()
            {
                // Build returns the same instance every time, so a setter called after Build still
                // changes that request.
                return request;
            }
        }
    }
}
