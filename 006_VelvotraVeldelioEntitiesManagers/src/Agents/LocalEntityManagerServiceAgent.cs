/*
 * Runs the same entity manager agent requests through a local proxy factory instead of the default
 * one.
 */
using System;
using Velvotra.Veldelio.UI.Agents;
using Velvotra.Veldelio.EntitiesManagers.Commons.Contracts;

namespace Velvotra.Veldelio.EntitiesManagers.Presentation.Agents
{
	public class LocalEntityManagerServiceAgent : Velvotra.Veldelio.EntitiesManagers.Presentation.Agents.EntityManagerServiceAgent
	{
		/// <summary>
		/// This is the only override; everything else is inherited.
		/// </summary>
		public override System.Type GetProxyFactoryType()
		{
			return typeof(Velvotra.Veldelio.UI.Agents.LocalProxyFactory<Velvotra.Veldelio.EntitiesManagers.Commons.Contracts.IEntityManagerService>);
		}
	}
}
