/*
 * Exposes listing, saving and deleting of Control entities by handing each call straight to the
 * control repository that RepositoryManager resolves. No state is held here, and each method looks
 * up the repository again on every call.
 */
namespace Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Business
{
    using Velvotra.Veldelio.Websuite.Proxies.Commons.Entities;
    using Velvotra.Veldelio.BusinessComponents.Business;
    using Velvotra.Veldelio.BusinessComponents.Repositories;
    using Server.BusinessComponents.Repositories;
    using System.Collections.Generic;
    
	public interface IControlBusiness
	{
		IList<Control> GetAll();
		void SaveOrUpdate(Control Control);
		void Delete(Control control);
	}

    public class ControlBusiness : BaseBusiness, IControlBusiness
	{
        /// <summary>
        /// Returns whatever list the repository yields, with no filtering here.
        /// </summary>
        public IList<Control> GetAll()
        {
            return RepositoryManager.Get<IControlRepository>().GetAll();
        }

        public void SaveOrUpdate(Control control)
        {
            RepositoryManager.Get<IControlRepository>().SaveOrUpdate(control);
        }

        public void Delete(Control control)
        {
            RepositoryManager.Get<IControlRepository>().Delete(control);
        }

	}
}
