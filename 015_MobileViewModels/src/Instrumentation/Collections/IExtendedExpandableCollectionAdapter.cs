using System.Collections;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    /// <summary>
    /// An expandable adapter that also exposes the tree of groups and items it flattens.
    /// </summary>
    public interface IExtendedExpandableCollectionAdapter : IExpandableCollectionAdapter
    {
        IEnumerable OriginalCollection { get; }
    }
}
