/*
 * Forwards Output listing, saving, deletion and reset to the output repository, resolved through
 * RepositoryManager on each call. Initialize hands off to the repository, which clears the enabled
 * flag and remaining count of every currently enabled output.
 */
namespace Velvotra.Veldelio.Websuite.Proxies.Server.BusinessComponents.Business
{
    using Velvotra.Veldelio.Websuite.Proxies.Commons.Entities;
    using Velvotra.Veldelio.BusinessComponents.Business;
    using Velvotra.Veldelio.BusinessComponents.Repositories;
    using Server.BusinessComponents.Repositories;
    using System.Collections.Generic;

	public interface IOutputBusiness
	{
		IList<Output> GetAll();
		void Delete(Output Output);
		Output SaveOrUpdate(Output Output);
        void Initialize();
	}

	public class OutputBusiness : BaseBusiness, IOutputBusiness
	{
        public IList<Output> GetAll()
        {
            return RepositoryManager.Get<IOutputRepository>().GetAll();
        }

        public void Delete(Output Output)
        {
            RepositoryManager.Get<IOutputRepository>().Delete(Output);
        }

        /// <summary>
        /// Returns the same instance that was passed in once the repository has handled it, so the
        /// caller's reference and the result are one object.
        /// </summary>
        public Output SaveOrUpdate(Output Output)
        {
            RepositoryManager.Get<IOutputRepository>().SaveOrUpdate(Output);
            return Output;
        }

        public void Initialize()
        {
            RepositoryManager.Get<IOutputRepository>().Initialize();
        }

        public Output GetById(int OutputId, bool deep)
        {
            return null;
        }
	}
}
