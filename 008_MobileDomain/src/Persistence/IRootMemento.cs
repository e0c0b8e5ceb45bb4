namespace Mobile.Domain.Persistence
{
    /// <summary>
    /// Marks a memento that is saved on its own, under its identity in the mementoes identity map,
    /// rather than as part of another memento.
    /// </summary>
    public interface IRootMemento
    {
    }
}
