using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace Velvotra.Veldelio.Communication.Description
{
    /// <summary>
    /// Carries an operation's messages with the NetDataContractSerializer, so .NET types (object
    /// arrays, Type, entities) travel with their full type information on both sides.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class UseNetDataContractSerializerAttribute : Attribute, IOperationBehavior
    {
        #region IOperationBehavior

        public void AddBindingParameters(OperationDescription description, BindingParameterCollection parameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription description, ClientOperation proxy)
        {
            ReplaceSerializerBehavior(description);
        }

        public void ApplyDispatchBehavior(OperationDescription description, DispatchOperation dispatch)
        {
            ReplaceSerializerBehavior(description);
        }

        public void Validate(OperationDescription description)
        {
        }

        #endregion

        private static void ReplaceSerializerBehavior(OperationDescription description)
        {
            var behavior = description.Behaviors.Find<DataContractSerializerOperationBehavior>();
            if (behavior == null || behavior is NetDataContractSerializerOperationBehavior)
            {
                return;
            }

            description.Behaviors.Remove(behavior);
            description.Behaviors.Add(new NetDataContractSerializerOperationBehavior(description));
        }

        /// <summary>
        /// The data contract behavior with its serializer swapped for a NetDataContractSerializer.
        /// </summary>
        private class NetDataContractSerializerOperationBehavior : DataContractSerializerOperationBehavior
        {
            public NetDataContractSerializerOperationBehavior(OperationDescription operation)
                : base(operation)
            {
            }

            public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
            {
                return new NetDataContractSerializer(name, ns);
            }

            public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
            {
                return new NetDataContractSerializer(name, ns);
            }
        }
    }
}
