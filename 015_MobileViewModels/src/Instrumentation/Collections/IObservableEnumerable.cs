using System.Collections.Generic;
using System.Collections.Specialized;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    /// <summary>
    /// A sequence that tells its readers when items are added, removed or moved.
    /// </summary>
    public interface IObservableEnumerable<out T> : IEnumerable<T>, INotifyCollectionChanged
    {
    }
}
