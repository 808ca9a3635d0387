/*
 * Serializable contract pairing a name with an untyped array of entities, used in find responses.
 */
using System;
using Velvotra.Veldelio.Commons.Contracts;

namespace Velvotra.Veldelio.EntitiesManagers.Commons.Contracts
{
    [Serializable]
    public class Dependency 
    {
        public string Name { get; set; }
        public virtual  object [] Entities { get; set; }
    }
}
