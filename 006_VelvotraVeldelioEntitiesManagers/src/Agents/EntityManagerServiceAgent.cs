/*
 * Sends entity manager service calls asynchronously and reports their outcomes through an event
 * aggregator. Delete, Find, Save and SaveAll each build a request from the endpoint name, the
 * service method name as text, the proxy factory type from GetProxyFactoryType and two callbacks
 * on this instance. Each then queues the request and returns its RequestId at once instead of a
 * result. Later a callback publishes the payload on the matching topic. EndPointConfigurationName
 * and EventAggregator must be set before requests are built or callbacks run.
 */
using System;
using Unity;
using Velvotra.Veldelio.UI.Agents;
using Velvotra.Veldelio.UI.EventBroker;
using Velvotra.Veldelio.EntitiesManagers.Commons.Contracts;

namespace Velvotra.Veldelio.EntitiesManagers.Presentation.Agents
{
	/// <summary>
	/// Subclasses change only the proxy factory by overriding GetProxyFactoryType; the request flow
	/// is inherited unchanged.
	/// </summary>
	public class EntityManagerServiceAgent : Velvotra.Veldelio.EntitiesManagers.Presentation.Agents.IEntityManagerServiceAgent
	{
		/// <summary>
		/// Created once per agent and not injected, so every operation of this instance goes
		/// through the same DefaultRequestManager.
		/// </summary>
		private readonly Velvotra.Veldelio.UI.Agents.IRequestManager requestManager = new Velvotra.Veldelio.UI.Agents.DefaultRequestManager();

		/// <summary>
		/// Topics come in pairs for each operation: a Return topic for successful payloads and an
		/// Exception topic for CommunicationException. Subscribers must use these exact strings.
		/// </summary>
		public const string TOPIC_ENTITYMANAGERSERVICEAGENT_DELETE_RETURN = "topic://EntityManagerServiceAgent/DeleteReturn";

		public const string TOPIC_ENTITYMANAGERSERVICEAGENT_DELETE_EXCEPTION = "topic://EntityManagerServiceAgent/DeleteException";

		public const string TOPIC_ENTITYMANAGERSERVICEAGENT_FIND_RETURN = "topic://EntityManagerServiceAgent/FindReturn";

		public const string TOPIC_ENTITYMANAGERSERVICEAGENT_FIND_EXCEPTION = "topic://EntityManagerServiceAgent/FindException";

		public const string TOPIC_ENTITYMANAGERSERVICEAGENT_SAVE_RETURN = "topic://EntityManagerServiceAgent/SaveReturn";

		public const string TOPIC_ENTITYMANAGERSERVICEAGENT_SAVE_EXCEPTION = "topic://EntityManagerServiceAgent/SaveException";

		public const string TOPIC_ENTITYMANAGERSERVICEAGENT_SAVEALL_RETURN = "topic://EntityManagerServiceAgent/SaveAllReturn";

		public const string TOPIC_ENTITYMANAGERSERVICEAGENT_SAVEALL_EXCEPTION = "topic://EntityManagerServiceAgent/SaveAllException";

		/// <summary>
		/// Read each time a request is built, so a change affects only requests built afterward;
		/// the value is passed on without any check, including null.
		/// </summary>
		private System.String endPointConfigurationName;

		private Velvotra.Veldelio.UI.EventBroker.IEventAggregator eventAggregator;

		/// <summary>
		/// Unity sets this by property injection when the agent is resolved from a container. An
		/// agent built by hand keeps null until it is assigned, and every On* handler reads it to
		/// publish.
		/// </summary>
		[Unity.DependencyAttribute]
		public Velvotra.Veldelio.UI.EventBroker.IEventAggregator EventAggregator
		{
			get
			{
				return eventAggregator;
			}
			set
			{
				eventAggregator = value;
			}
		}

		public System.String EndPointConfigurationName
		{
			get
			{
				return endPointConfigurationName;
			}
			set
			{
				endPointConfigurationName = value;
			}
		}

		/// <summary>
		/// Virtual so a subclass can swap the proxy factory; the builder receives the type, not an
		/// instance, and here it is the default factory for IEntityManagerService.
		/// </summary>
		public virtual System.Type GetProxyFactoryType()
		{
			return typeof(Velvotra.Veldelio.UI.Agents.DefaultProxyFactory<Velvotra.Veldelio.EntitiesManagers.Commons.Contracts.IEntityManagerService>);
		}

		/// <summary>
		/// Runs as the Delete return callback. Unlike the other return handlers, it publishes the
		/// general Response type rather than an operation-specific response.
		/// </summary>
		public void OnDeleteReturn(Velvotra.Veldelio.UI.Agents.Response returnValue)
		{
			Velvotra.Veldelio.UI.EventBroker.ExtensionMethodsExtensions.GetTopic<Velvotra.Veldelio.UI.Agents.Response>(EventAggregator, TOPIC_ENTITYMANAGERSERVICEAGENT_DELETE_RETURN).Publish(returnValue);
		}

		/// <summary>
		/// All the exception handlers publish CommunicationException, each on its own operation
		/// topic, so failures of different operations can be told apart.
		/// </summary>
		public void OnDeleteException(Velvotra.Veldelio.UI.Agents.CommunicationException returnValue)
		{
			Velvotra.Veldelio.UI.EventBroker.ExtensionMethodsExtensions.GetTopic<Velvotra.Veldelio.UI.Agents.CommunicationException>(EventAggregator, TOPIC_ENTITYMANAGERSERVICEAGENT_DELETE_EXCEPTION).Publish(returnValue);
		}

		/// <summary>
		/// The request is wrapped as the single parameter. The method name and the callback names
		/// are given as text, not delegates, so they must match the service method and the handler
		/// methods here.
		/// </summary>
		public System.Guid Delete(Velvotra.Veldelio.EntitiesManagers.Commons.Contracts.EntityDeleteRequest request)
		{
			Velvotra.Veldelio.UI.Agents.Request.RequestBuilder requestBuilder = 
				Velvotra.Veldelio.UI.Agents.Request.Builder.
				SetEndPointConfigurationName(endPointConfigurationName).
				SetMethodName("Delete").
				SetProxyFactoryType(GetProxyFactoryType()).
				SetExceptionCallback(new Velvotra.Veldelio.UI.Agents.CommandCallback(this, "OnDeleteException")).SetReturnCallback(new Velvotra.Veldelio.UI.Agents.CommandCallback(this, "OnDeleteReturn"));
			Velvotra.Veldelio.UI.Agents.Request agentRequest = requestBuilder.SetParameters(new object[] { request }).Build();
			// Queuing hands the work to the request manager; the outcome arrives later through
			// OnDeleteReturn or OnDeleteException, not through this method.
			requestManager.Enqueue(agentRequest);
			// The id is the caller's handle for the queued request; the result itself is only
			// available from the published topics.
			return agentRequest.RequestId;
		}

		public void OnFindReturn(Velvotra.Veldelio.EntitiesManagers.Commons.Contracts.EntityFindResponse returnValue)
		{
			Velvotra.Veldelio.UI.EventBroker.ExtensionMethodsExtensions.GetTopic<Velvotra.Veldelio.EntitiesManagers.Commons.Contracts.EntityFindResponse>(EventAggregator, TOPIC_ENTITYMANAGERSERVICEAGENT_FIND_RETURN).Publish(returnValue);
		}

		public void OnFindException(Velvotra.Veldelio.UI.Agents.CommunicationException returnValue)
		{
			Velvotra.Veldelio.UI.EventBroker.ExtensionMethodsExtensions.GetTopic<Velvotra.Veldelio.UI.Agents.CommunicationException>(EventAggregator, TOPIC_ENTITYMANAGERSERVICEAGENT_FIND_EXCEPTION).Publish(returnValue);
		}

		/// <summary>
		/// Same flow as Delete with method name Find; on success it publishes EntityFindResponse on
		/// the Find return topic.
		/// </summary>
		public System.Guid Find(Velvotra.Veldelio.EntitiesManagers.Commons.Contracts.EntityFindRequest request)
		{
			Velvotra.Veldelio.UI.Agents.Request.RequestBuilder requestBuilder = 
				Velvotra.Veldelio.UI.Agents.Request.Builder.
				SetEndPointConfigurationName(endPointConfigurationName).
				SetMethodName("Find").
				SetProxyFactoryType(GetProxyFactoryType()).
				SetExceptionCallback(new Velvotra.Veldelio.UI.Agents.CommandCallback(this, "OnFindException")).SetReturnCallback(new Velvotra.Veldelio.UI.Agents.CommandCallback(this, "OnFindReturn"));
			Velvotra.Veldelio.UI.Agents.Request agentRequest = requestBuilder.SetParameters(new object[] { request }).Build();
			requestManager.Enqueue(agentRequest);
			return agentRequest.RequestId;
		}

		public void OnSaveReturn(Velvotra.Veldelio.EntitiesManagers.Commons.Contracts.EntitySaveResponse returnValue)
		{
			Velvotra.Veldelio.UI.EventBroker.ExtensionMethodsExtensions.GetTopic<Velvotra.Veldelio.EntitiesManagers.Commons.Contracts.EntitySaveResponse>(EventAggregator, TOPIC_ENTITYMANAGERSERVICEAGENT_SAVE_RETURN).Publish(returnValue);
		}

		public void OnSaveException(Velvotra.Veldelio.UI.Agents.CommunicationException returnValue)
		{
			Velvotra.Veldelio.UI.EventBroker.ExtensionMethodsExtensions.GetTopic<Velvotra.Veldelio.UI.Agents.CommunicationException>(EventAggregator, TOPIC_ENTITYMANAGERSERVICEAGENT_SAVE_EXCEPTION).Publish(returnValue);
		}

		/// <summary>
		/// Same flow with method name Save; a successful call publishes EntitySaveResponse.
		/// </summary>
		public System.Guid Save(Velvotra.Veldelio.EntitiesManagers.Commons.Contracts.EntitySaveRequest request)
		{
			Velvotra.Veldelio.UI.Agents.Request.RequestBuilder requestBuilder = 
				Velvotra.Veldelio.UI.Agents.Request.Builder.
				SetEndPointConfigurationName(endPointConfigurationName).
				SetMethodName("Save").
				SetProxyFactoryType(GetProxyFactoryType()).
				SetExceptionCallback(new Velvotra.Veldelio.UI.Agents.CommandCallback(this, "OnSaveException")).SetReturnCallback(new Velvotra.Veldelio.UI.Agents.CommandCallback(this, "OnSaveReturn"));
			Velvotra.Veldelio.UI.Agents.Request agentRequest = requestBuilder.SetParameters(new object[] { request }).Build();
			requestManager.Enqueue(agentRequest);
			return agentRequest.RequestId;
		}

		public void OnSaveAllReturn(Velvotra.Veldelio.EntitiesManagers.Commons.Contracts.EntitiesSaveAllResponse returnValue)
		{
			Velvotra.Veldelio.UI.EventBroker.ExtensionMethodsExtensions.GetTopic<Velvotra.Veldelio.EntitiesManagers.Commons.Contracts.EntitiesSaveAllResponse>(EventAggregator, TOPIC_ENTITYMANAGERSERVICEAGENT_SAVEALL_RETURN).Publish(returnValue);
		}

		public void OnSaveAllException(Velvotra.Veldelio.UI.Agents.CommunicationException returnValue)
		{
			Velvotra.Veldelio.UI.EventBroker.ExtensionMethodsExtensions.GetTopic<Velvotra.Veldelio.UI.Agents.CommunicationException>(EventAggregator, TOPIC_ENTITYMANAGERSERVICEAGENT_SAVEALL_EXCEPTION).Publish(returnValue);
		}

		/// <summary>
		/// Same flow with method name SaveAll, carrying an EntitiesSaveAllRequest and publishing
		/// EntitiesSaveAllResponse on success.
		/// </summary>
		public System.Guid SaveAll(Velvotra.Veldelio.EntitiesManagers.Commons.Contracts.EntitiesSaveAllRequest request)
		{
			Velvotra.Veldelio.UI.Agents.Request.RequestBuilder requestBuilder = 
				Velvotra.Veldelio.UI.Agents.Request.Builder.
				SetEndPointConfigurationName(endPointConfigurationName).
				SetMethodName("SaveAll").
				SetProxyFactoryType(GetProxyFactoryType()).
				SetExceptionCallback(new Velvotra.Veldelio.UI.Agents.CommandCallback(this, "OnSaveAllException")).SetReturnCallback(new Velvotra.Veldelio.UI.Agents.CommandCallback(this, "OnSaveAllReturn"));
			Velvotra.Veldelio.UI.Agents.Request agentRequest = requestBuilder.SetParameters(new object[] { request }).Build();
			requestManager.Enqueue(agentRequest);
			return agentRequest.RequestId;
		}
	}
}
