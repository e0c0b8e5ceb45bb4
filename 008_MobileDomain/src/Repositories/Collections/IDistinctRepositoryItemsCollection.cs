namespace Mobile.Domain.Repositories.Collections
{
    /// <summary>
    /// The items of a source, each once, kept in step with the source's events.
    /// </summary>
    public interface IDistinctRepositoryItemsCollection<T> : IDisposableRepositoryItems<T>, IRepositoryItemsEventsListener<T>
    {
    }
}
