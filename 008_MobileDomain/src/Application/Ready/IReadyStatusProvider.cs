/*
 * Adds a listener-based IsReadyChangedEvent to the base IsReady flag and the IsReadyChanged Action
 * event.
 */
using Mobile.Domain.Application.Events;

namespace Mobile.Domain.Application.Ready
{
  public interface IReadyStatusProvider : IReadyStatusProviderBase
  {
    IEvent<IIsReadyChangedListener> IsReadyChangedEvent { get; }
  }
}
