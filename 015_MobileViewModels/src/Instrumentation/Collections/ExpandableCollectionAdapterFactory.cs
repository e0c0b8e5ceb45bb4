/*
 * Exported factory for ExpandableCollectionAdapter. The non-generic Create uses object as T, so
 * only items that implement IExpandableGroup<object> are treated as groups.
 */
using System.Collections;
using Core.Container;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    [Export(typeof(IExpandableCollectionAdapterFactory))]
    public class ExpandableCollectionAdapterFactory : IExpandableCollectionAdapterFactory
        {
        public IExtendedExpandableCollectionAdapter Create<T>(IEnumerable originalCollection)
        {
            return new ExpandableCollectionAdapter<T>(originalCollection);
        }

        public IExtendedExpandableCollectionAdapter Create(IEnumerable originalCollection)
        {
            return Create<object>(originalCollection);
        }
    
    }
}
