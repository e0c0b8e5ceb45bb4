using System.Collections;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    public interface IExpandableCollectionAdapterFactory
    {
        IExtendedExpandableCollectionAdapter Create<T>(IEnumerable originalCollection);

        /// <summary>
        /// Same as Create&lt;object&gt;: items that are IExpandableGroup&lt;object&gt; are the groups.
        /// </summary>
        IExtendedExpandableCollectionAdapter Create(IEnumerable originalCollection);
    }
}
