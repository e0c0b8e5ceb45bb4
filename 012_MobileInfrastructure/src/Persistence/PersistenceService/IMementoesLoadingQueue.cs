/*
 * TryDequeue returns a nullable MementoQueueItem, so a caller must handle null.
 */
namespace Mobile.Infrastructure.Persistence.PersistenceService
{
    public interface IMementoesLoadingQueue
    {
        MementoQueueItem? TryDequeue();
        void Remove(string identity);
    }
}
