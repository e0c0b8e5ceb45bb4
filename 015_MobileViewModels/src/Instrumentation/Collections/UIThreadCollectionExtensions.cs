using System.Collections.Generic;
using Core.Tools;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    public static class UIThreadCollectionExtensions
    {
        /// <summary>
        /// A UI-thread copy of the collection that follows its changes through the application's
        /// UI dispatcher.
        /// </summary>
        public static UIThreadCollection<T> AsUIThreadCollection<T>(this IEnumerable<T> source)
        {
            return new UIThreadCollection<T>(InfrastructureServices.UIThreadDispatcher, source);
        }

        /// <summary>
        /// A UI-thread copy of the expandable adapter; disposing the copy disposes the adapter.
        /// </summary>
        public static IExpandableCollectionAdapter AsUIThreadCollection(this IExpandableCollectionAdapter source)
        {
            return new UIThreadExpandableCollectionAdapter(InfrastructureServices.UIThreadDispatcher, source);
        }
    }
}
