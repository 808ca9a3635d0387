/*
 * Checks that the attribute leaves an operation with a single
 * DataContractSerializerOperationBehavior whose serializer is a NetDataContractSerializer. It also
 * checks that this serializer reads back messages written by a default NetDataContractSerializer,
 * keeping their types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using Velvotra.Veldelio.Commons.Types;
using Velvotra.Veldelio.Communication.Description;
using Velvotra.Veldelio.DomainValues.Commons.Entities;
using Velvotra.Veldelio.EntitiesManagers.Commons.Contracts;
using Xunit;

namespace Velvotra.Veldelio.Tests.Commons
{
    public class CommunicationTests
    {
        [Fact]
        public void UseNetDataContractSerializerSwapsTheOperationsSerializer()
        {
            var operation = new OperationDescription("Find", new ContractDescription("IEntityManagerService"));
            operation.Behaviors.Add(new DataContractSerializerOperationBehavior(operation));

            new UseNetDataContractSerializerAttribute().ApplyClientBehavior(operation, null);

            var behavior = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
            var serializer = Assert.IsType<NetDataContractSerializer>(behavior.CreateSerializer(typeof(object), "Find", "urn:test", new List<Type>()));
            // Single: the original behavior was replaced, not joined by a second one.
            Assert.Single(operation.Behaviors);

            // A message reads back with its types; one naming a type that no message carries is refused.
            var label = new InternationalizedString();
            label.Values["fr-FR"] = "Rouge";
            Assert.Equal("Rouge", RoundTrip(serializer, new DomainValue { Code = "RED", Label = label }).Label.Values["fr-FR"]);
            Assert.Equal(typeof(DomainValue), RoundTrip(serializer, new EntityFindRequest { Type = typeof(DomainValue) }).Type);
            // FileInfo is not a message type, so reading it back must fail with
            // SerializationException, even though the writer accepted it.
            Assert.Throws<SerializationException>(() => RoundTrip(serializer, new FileInfo("x")));
        }

        private static T RoundTrip<T>(XmlObjectSerializer serializer, T message)
        {
            var stream = new MemoryStream();
            // Written by a separate default serializer, so only the reading side tests the
            // serializer under check.
            new NetDataContractSerializer().WriteObject(stream, message);
            stream.Position = 0;
            return (T)serializer.ReadObject(stream);
        }
    }
}
