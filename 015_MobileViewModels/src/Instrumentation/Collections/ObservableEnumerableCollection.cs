/*
 * An ObservableCollection<T> that also implements IObservableEnumerable<T>. Each constructor
 * passes its argument unchanged to the matching base constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Mobile.ViewModels.Instrumentation.Collections
{
    public class ObservableEnumerableCollection<T> : ObservableCollection<T>, IObservableEnumerable<T>
    {
        public ObservableEnumerableCollection()
        {
        }

        public ObservableEnumerableCollection(List<T> list) : base(list)
        {
        }

        public ObservableEnumerableCollection(IEnumerable<T> collection) : base(collection)
        {
        }
    }
}
