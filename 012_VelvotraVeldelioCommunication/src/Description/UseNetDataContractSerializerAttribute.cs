/*
 * Swaps an operation's WCF data contract serializer for a NetDataContractSerializer, on both the
 * client and the service side. On either side the attribute replaces the stock
 * DataContractSerializerOperationBehavior with the nested subclass. That subclass builds every
 * serializer with a MessageTypeBinder, which refuses any type named in a message that fails
 * IsMessageType.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace Velvotra.Veldelio.Communication.Description
{
    /// <summary>
    /// Carries an operation's messages with the NetDataContractSerializer, so .NET types (object
    /// arrays, Type, entities) travel with their full type information on both sides; reading
    /// binds only the types that these messages carry.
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
            // With no data contract behavior there is nothing to swap. One already replaced is
            // left alone, so applying both sides adds no second behavior.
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
                // The type and knownTypes arguments go unused because the
                // NetDataContractSerializer writes each object's type into the message, and the
                // binder checks those names on reading.
                return new NetDataContractSerializer(name, ns) { Binder = new MessageTypeBinder() };
            }

            public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
            {
                return new NetDataContractSerializer(name, ns) { Binder = new MessageTypeBinder() };
            }
        }

        /// <summary>
        /// Binds this program's own types and, of the framework's, primitives, enums, arrays and the
        /// listed types that the messages hold; any other type named in a message is refused.
        /// </summary>
        private class MessageTypeBinder : SerializationBinder
        {
            /// <summary>
            /// Generic types are listed as open definitions, since IsMessageType checks a
            /// constructed type's definition and its arguments apart. UnitySerializationHolder is
            /// looked up by name because it is not public.
            /// </summary>
            private static readonly Type[] FrameworkTypes =
            {
                typeof(object), typeof(string), typeof(decimal), typeof(DateTime), typeof(Guid), typeof(TimeSpan),
                typeof(CultureInfo), typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), typeof(Nullable<>),
                EqualityComparer<string>.Default.GetType().GetGenericTypeDefinition(),
                typeof(Type).Assembly.GetType("System.UnitySerializationHolder")
            };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // The assembly-qualified name is tried first, then the bare name. Both calls
                // return null rather than throw.
                var type = Type.GetType(typeName + ", " + assemblyName, false) ?? Type.GetType(typeName, false);
                if (type == null || !IsMessageType(type))
                {
                    throw new SerializationException(string.Format("The type {0}, {1} is not one that these messages carry.", typeName, assemblyName));
                }

                return type;
            }

            private static bool IsMessageType(Type type)
            {
                if (type.HasElementType)
                {
                    // Arrays pass when their element type does, so string[][] reduces to string.
                    return IsMessageType(type.GetElementType());
                }

                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                {
                    // For example, List<Dictionary<string, int>> passes: both definitions are
                    // listed, string is listed and int is primitive. List<Uri> fails on Uri.
                    return IsMessageType(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsMessageType);
                }

                // The program's own types are known by an assembly name that starts with
                // Velvotra.Veldelio.
                return type.IsPrimitive || type.IsEnum || type.Assembly.GetName().Name.StartsWith("Velvotra.Veldelio") || FrameworkTypes.Contains(type);
            }
        }
    }
}
