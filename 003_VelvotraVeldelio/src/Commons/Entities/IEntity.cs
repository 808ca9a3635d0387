namespace Velvotra.Veldelio.Commons.Entities
{
    /// <summary>
    /// Marks a persistent domain object; properties of such a type are relations, not values.
    /// </summary>
    public interface IEntity
    {
    }
}
