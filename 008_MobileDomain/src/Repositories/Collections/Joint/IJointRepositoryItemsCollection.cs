namespace Mobile.Domain.Repositories.Collections.Joint
{
    /// <summary>
    /// The items of several sources as one collection, kept in step with the sources.
    /// </summary>
    public interface IJointRepositoryItemsCollection<T> : IDisposableRepositoryItems<T>
    {
    }
}
