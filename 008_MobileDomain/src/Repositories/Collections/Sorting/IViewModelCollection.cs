/*
 * Combines non-generic ICollection, typed enumeration, property-change notification, disposal and
 * a parameterless Changed event.
 */
using System;
using System.ComponentModel;

namespace Mobile.Domain.Repositories.Collections.Sorting
{
    public interface IViewModelCollection<out TViewModel> : System.Collections.ICollection, System.Collections.Generic.IEnumerable<TViewModel>, INotifyPropertyChanged, IDisposable
    {
        event Action Changed;
    }
}
