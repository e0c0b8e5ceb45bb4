/*
 * Disposable clock that raises per-second and date-change events. The per-second event is also
 * offered as a listener event.
 */
using Mobile.Domain.Application.Events;
using System;

namespace Mobile.Domain.Time
{
    public interface IActiveStateClockService : IDisposable
    {
        event Action SecondPassed;

        event Action DateChanged;

        IEvent<ISecondPassedEventListener> SecondPassedEvent { get; }
    }
}
