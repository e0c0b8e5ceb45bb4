/*
 * Builds an IDefaultItemCollectionWrapper<T> from an existing view model collection and a default
 * item of the same type.
 */
using Mobile.Domain.Repositories.Collections.Sorting;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    public interface IDefaultItemCollectionWrapperFactory
    {
        IDefaultItemCollectionWrapper<T> Create<T>(IViewModelCollection<T> originalCollection, T defaultItem);
    }
}
