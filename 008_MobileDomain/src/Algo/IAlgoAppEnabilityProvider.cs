/*
 * Disposable readiness-reporting contract giving IsEnabled, an EnabilityChanged event, and a
 * cancellable wait that returns a bool.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Algo
{
  public interface IAlgoAppEnabilityProvider : IReadyStatusProvider, IDisposable
  {
    bool IsEnabled { get; }
    event Action? EnabilityChanged;

    Task<bool> TryWaitForBecomeEnabled(IPublicCancellationToken? cancellationToken);
  }
}
