using System;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Velvotra.Veldelio.Commons.Contracts;

namespace Velvotra.Veldelio.UI.Agents
{
    public interface IRequestManager
    {
        /// <summary>
        /// Queues the request and returns at once; its callbacks run later.
        /// </summary>
        void Enqueue(Request request);
    }

    /// <summary>
    /// Runs each request on a pool thread. The reply reaches the return callback (a Response when
    /// the method returns nothing), with a BaseMessage's Id set to the RequestId; a failure reaches
    /// the exception callback as a CommunicationException. Callbacks are posted to the
    /// synchronization context of the thread that enqueued, when it has one, so they run after
    /// the enqueuing code has finished.
    /// </summary>
    public class DefaultRequestManager : IRequestManager
    {
        public void Enqueue(Request request)
        {
            var context = SynchronizationContext.Current;
            ThreadPool.QueueUserWorkItem(state => Execute(request, context));
        }

        private static void Execute(Request request, SynchronizationContext context)
        {
            CommandCallback callback;
            object argument;
            try
            {
                var factory = (IProxyFactory)Activator.CreateInstance(request.ProxyFactoryType);
                var proxy = factory.Create(request.EndPointConfigurationName);
                var method = factory.ContractType.GetMethod(request.MethodName);
                using (proxy as IClientChannel)
                {
                    argument = method.Invoke(proxy, request.Parameters);
                }

                if (method.ReturnType == typeof(void))
                {
                    argument = new Response();
                }

                var message = argument as BaseMessage;
                if (message != null)
                {
                    message.Id = request.RequestId;
                }

                callback = request.ReturnCallback;
            }
            catch (Exception exception)
            {
                var failure = exception is TargetInvocationException && exception.InnerException != null ? exception.InnerException : exception;
                argument = new CommunicationException(failure.Message, failure);
                callback = request.ExceptionCallback;
            }

            if (context != null)
            {
                context.Post(state => callback.Invoke(argument), null);
            }
            else
            {
                callback.Invoke(argument);
            }
        }
    }
}
