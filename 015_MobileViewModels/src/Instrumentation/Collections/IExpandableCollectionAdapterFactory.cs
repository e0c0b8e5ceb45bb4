using System.Collections;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    public interface IExpandableCollectionAdapterFactory
    {
        IExtendedExpandableCollectionAdapter Create<T>(IEnumerable originalCollection);
    }
}
