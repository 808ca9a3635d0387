using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using Velvotra.Veldelio.Communication.Description;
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
            Assert.IsType<NetDataContractSerializer>(behavior.CreateSerializer(typeof(object), "Find", "urn:test", new List<Type>()));
            Assert.Single(operation.Behaviors);
        }
    }
}
