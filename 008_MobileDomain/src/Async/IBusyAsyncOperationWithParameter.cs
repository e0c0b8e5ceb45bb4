/*
 * Declares an operation that takes one argument, exposes a busy flag and a change event, and
 * reports through a bool whether TryStartAsync started it; the in modifier makes TParameter
 * contravariant.
 */
using System;
using System.Threading.Tasks;

namespace Mobile.Domain.Async
{
    public interface IBusyAsyncOperationWithParameter<in TParameter>
    {
        bool IsBusy { get; }
        event Action IsBusyChanged;
        Task<bool> TryStartAsync(TParameter parameter);
    }
}
