using Mobile.Domain.Repositories.Collections.Sorting;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    /// <summary>
    /// A view model collection that shows a single default item while its source is empty.
    /// </summary>
    public interface IDefaultItemCollectionWrapper<out T> : IViewModelCollection<T>
    {
    }
}
