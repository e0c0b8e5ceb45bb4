/*
 * Raises current culture changes to ICurrentCultureChangedUIThreadListener subscribers through
 * CurrentCultureChangedEvent. The UIThreadZone attribute marks the service itself.
 */
using Mobile.Domain.Application.Events;
using Mobile.ViewModels.Instrumentation.ThreadZone;

namespace Mobile.ViewModels.Localization;

[UIThreadZone]
public interface ICurrentCultureUIThreadNotificationService
{
    IEvent<ICurrentCultureChangedUIThreadListener> CurrentCultureChangedEvent { get; }

    void RaiseCurrentCultureChanged();
}
