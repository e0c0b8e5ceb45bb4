/*
 * Exported factory whose wrapper, returned through the interface, also raises CollectionChanged as
 * a Reset on every change of the wrapped collection.
 */
using Core.Container;
using Mobile.Domain.Repositories.Collections.Sorting;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    [Export(typeof(IDefaultItemCollectionWrapperFactory))]
    public sealed class DefaultItemCollectionWrapperFactory : IDefaultItemCollectionWrapperFactory
    {
        public IDefaultItemCollectionWrapper<T> Create<T>(IViewModelCollection<T> originalCollection, T defaultItem)
        {
            return new DefaultItemCollectionWrapper<T>(originalCollection, defaultItem);
        }
    }
}
