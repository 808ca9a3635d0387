/*
 * Declares the control repository contract and its NHibernate-backed implementation, both taking
 * all their members from the generic base types.
 */
namespace Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Repositories
{
    using Velvotra.Veldelio.BusinessComponents.Repositories;
    using NHibernate;
    using Velvotra.Veldelio.Websuite.Proxies.Commons.Entities;
    using NHibernate.Criterion;
    using BusinessComponents;

	/// <summary>
	/// IControlRepository interface
	/// </summary>
	public interface IControlRepository : IEntityRepository<Control>
	{
	}

    public class ControlRepository : NHibernateRepository<Control>, IControlRepository
	{
	}
}
