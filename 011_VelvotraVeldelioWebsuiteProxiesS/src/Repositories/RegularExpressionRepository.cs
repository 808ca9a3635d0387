/*
 * Declares the regular expression repository contract and its NHibernate implementation; all
 * members come from the generic base types, with no queries or overrides added here.
 */
namespace Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Repositories
{
    using Velvotra.Veldelio.BusinessComponents.Repositories;
    using NHibernate;
    using Velvotra.Veldelio.Websuite.Proxies.Commons.Entities;
    using NHibernate.Criterion;
    using BusinessComponents;

	/// <summary>
	/// IRegularExpressionRepository interface
	/// </summary>
	public interface IRegularExpressionRepository : IEntityRepository<RegularExpression>
	{
	}

    public class RegularExpressionRepository : NHibernateRepository<RegularExpression>, IRegularExpressionRepository
	{
	}
}
