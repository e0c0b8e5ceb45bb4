using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    /// <summary>
    /// A read-only list for views: its items and its CollectionChanged events belong to the UI
    /// thread, whatever thread changes the collection it follows.
    /// </summary>
    public interface IUIThreadCollection<out T> : IReadOnlyList<T>, INotifyCollectionChanged, IDisposable
    {
        /// <summary>
        /// Raised on the UI thread once a change of the source has been applied and announced.
        /// </summary>
        event Action UpdateFinished;
    }
}
