/*
 * Disposable projection to property values, where the entry for one source item can be
 * invalidated.
 */
namespace Mobile.Domain.Repositories.Collections
{
    public interface ISelectedRepositoryItemsCollection<in T, out TProperty> : IDisposableRepositoryItems<TProperty>
    {
        void Invalidate(T item);
    }
}
