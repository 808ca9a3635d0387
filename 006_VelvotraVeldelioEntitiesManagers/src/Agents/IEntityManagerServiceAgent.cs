using System;
using Velvotra.Veldelio.UI.Agents;
using Velvotra.Veldelio.EntitiesManagers.Commons.Contracts;

namespace Velvotra.Veldelio.EntitiesManagers.Presentation.Agents
{
    /// <summary>
    /// Each call returns a Guid for its request. The grid screen passes it to Wait and matches
    /// replies by their Id.
    /// </summary>
    public interface IEntityManagerServiceAgent
    {
        Guid Delete(EntityDeleteRequest request);
        Guid Find(EntityFindRequest request);
        /// <summary>
        /// Sauvegarder
        /// </summary>
        Guid Save(EntitySaveRequest request);
        Guid SaveAll(EntitiesSaveAllRequest request);
        /// <summary>
        /// Obtenir ou installer le point de terminaison du serveur de service.
        /// </summary>
        string EndPointConfigurationName { get; set; }

    }
}
