namespace Mobile.Domain.Persistence
{
    /// <summary>
    /// Marks a root memento that is written to storage through its class map.
    /// </summary>
    public interface IStorableMemento
    {
    }
}
