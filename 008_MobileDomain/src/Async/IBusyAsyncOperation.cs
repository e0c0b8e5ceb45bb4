/*
 * Operation that reports its busy state with a change event and tries to start, returning a bool.
 */
using System;
using System.Threading.Tasks;

namespace Mobile.Domain.Async
{
  public interface IBusyAsyncOperation
  {
    bool IsBusy { get; }

    event Action? IsBusyChanged;

    Task<bool> TryStartAsync();
  }
}
