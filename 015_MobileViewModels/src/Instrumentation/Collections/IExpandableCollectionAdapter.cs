using System;
using System.Collections;
using System.Collections.Specialized;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    /// <summary>
    /// A read-only flat list of groups and the items of the expanded groups, as an expandable list
    /// view shows it. Changes of the list are raised through CollectionChanged.
    /// </summary>
    public interface IExpandableCollectionAdapter : IList, INotifyCollectionChanged, IDisposable
    {
    }
}
