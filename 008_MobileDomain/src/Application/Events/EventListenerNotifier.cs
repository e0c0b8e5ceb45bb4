using Mobile.Domain.Application.Ready;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Application.Events;

/// <summary>
/// Adds a listener and, when asked, calls it once at once, as if the event had just been raised,
/// so it starts from the current state. The event does not know its sender, so listeners that take
/// one get null; the listeners added this way do not read it.
/// </summary>
internal static class EventListenerNotifier
{
    public static void AddAndNotify<TListener>(IEvent<TListener> @event, TListener listener, bool notifyNow)
    {
        @event.AddListener(listener);
        if (!notifyNow)
        {
            return;
        }

        switch (listener)
        {
            case IInvalidatedEventListener invalidatedEventListener:
                invalidatedEventListener.OnInvalidated();
                break;
            case ICurrentCultureChangedListener currentCultureChangedListener:
                currentCultureChangedListener.OnCurrentCultureChanged();
                break;
            case IIsReadyChangedListener isReadyChangedListener:
                isReadyChangedListener.OnIsReadyChanged(null);
                break;
            case IDeferExchangerChangedListener deferExchangerChangedListener:
                deferExchangerChangedListener.OnDeferExchangerChanged(null);
                break;
        }
    }
}
