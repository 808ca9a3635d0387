namespace Velvotra.Veldelio.BusinessComponents.Repositories
{
    /// <summary>
    /// Marks the repositories that RepositoryManager registers and hands out.
    /// </summary>
    public interface IRepository
    {
    }
}
