/*
 * Drives the container's agent through one successful call and one failing call. Each outcome is
 * caught with Client.Reply, which subscribes before sending and then waits up to ten seconds per
 * message for one its predicate accepts.
 */
using System;
using System.Linq;
using Unity;
using Velvotra.Veldelio.DomainValues.Commons.Entities;
using Velvotra.Veldelio.EntitiesManagers.Commons.Contracts;
using Velvotra.Veldelio.EntitiesManagers.Presentation.Agents;
using Velvotra.Veldelio.Tests.Server;
using Velvotra.Veldelio.UI.Agents;
using Xunit;
using Agent = Velvotra.Veldelio.EntitiesManagers.Presentation.Agents.EntityManagerServiceAgent;

namespace Velvotra.Veldelio.Tests.Client
{
    /// <summary>
    /// The local agent as the container gives it: each call goes through DefaultRequestManager
    /// and LocalProxyFactory to the in-process service, and its outcome is published on a topic.
    /// </summary>
    [Collection("Database")]
    public class AgentTests
    {
        private readonly IEntityManagerServiceAgent agent = Client.Container.Resolve<IEntityManagerServiceAgent>();

        public AgentTests()
        {
            Database.Clear("Tagged", "DomainValue");
        }

        [Fact]
        public void FindPublishesTheRowsWithTheRequestId()
        {
            Database.Server.EntityManagerService.Save(new EntitySaveRequest { Entity = new DomainValue { Code = "F" } });

            // The predicate accepts only a response whose Id equals the Guid that Find returned,
            // so a reply to some other Find on the same topic is skipped.
            var reply = Client.Reply<EntityFindResponse>(Agent.TOPIC_ENTITYMANAGERSERVICEAGENT_FIND_RETURN,
                () => agent.Find(new EntityFindRequest { Type = typeof(DomainValue) }), (g, id) => g.Id == id);

            Assert.Equal("F", ((DomainValue)Assert.Single(reply.Entities)).Code);
        }

        [Fact]
        public void AFailingCallPublishesTheFailureOnTheExceptionTopic()
        {
            // The request is sent with nothing set. The predicate ignores the returned id and
            // takes the first failure whose inner exception is an ArgumentNullException; its
            // message must then name Type.
            var failure = Client.Reply<CommunicationException>(Agent.TOPIC_ENTITYMANAGERSERVICEAGENT_SAVEALL_EXCEPTION,
                () => agent.SaveAll(new EntitiesSaveAllRequest()), (g, id) => g.InnerException is ArgumentNullException);

            Assert.Contains("Type", failure.Message);
        }
    }
}
