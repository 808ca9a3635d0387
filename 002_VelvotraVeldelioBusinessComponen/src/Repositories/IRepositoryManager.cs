/*
 * Finds a registered repository from its repository interface type.
 */
namespace Velvotra.Veldelio.BusinessComponents.Repositories
{
    public interface IRepositoryManager
    {
        T Get<T>() where T : IRepository;

    }
}
