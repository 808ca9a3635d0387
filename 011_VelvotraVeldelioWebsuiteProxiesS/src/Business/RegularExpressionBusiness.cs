/*
 * Provides listing, saving and deletion of RegularExpression entities by forwarding each call to
 * the regular expression repository, which RepositoryManager resolves per call. No validation or
 * extra logic is applied to the entities on the way through.
 */
namespace Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Business
{
    using Velvotra.Veldelio.Websuite.Proxies.Commons.Entities;
    using Velvotra.Veldelio.BusinessComponents.Business;
    using Velvotra.Veldelio.BusinessComponents.Repositories;
    using Server.BusinessComponents.Repositories;
    using System.Collections.Generic;

	public interface IRegularExpressionBusiness
	{
		IList<RegularExpression> GetAll();
		void Delete(RegularExpression regularExpression);
		RegularExpression SaveOrUpdate(RegularExpression regularExpression);
	}

	public class RegularExpressionBusiness : BaseBusiness, IRegularExpressionBusiness
	{
        public IList<RegularExpression> GetAll()
        {
            return RepositoryManager.Get<IRegularExpressionRepository>().GetAll();
        }

        public void Delete(RegularExpression regularExpression)
        {
            RepositoryManager.Get<IRegularExpressionRepository>().Delete(regularExpression);
        }

        /// <summary>
        /// Returns its argument unchanged once the repository call has finished, so the result is
        /// the same reference the caller passed.
        /// </summary>
        public RegularExpression SaveOrUpdate(RegularExpression regularExpression)
        {
            RepositoryManager.Get<IRegularExpressionRepository>().SaveOrUpdate(regularExpression);
            return regularExpression;
        }

	}
}
