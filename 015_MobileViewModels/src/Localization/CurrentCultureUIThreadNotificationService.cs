using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Application.Events;

namespace Mobile.ViewModels.Localization;

/// <summary>
/// Tells the views on the UI thread that the culture changed, so they localize their texts again.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICurrentCultureUIThreadNotificationService))]
public class CurrentCultureUIThreadNotificationService : ICurrentCultureUIThreadNotificationService
{
    private readonly Event<ICurrentCultureChangedUIThreadListener> _currentCultureChangedEvent = new(ThreadKind.UI);

    public IEvent<ICurrentCultureChangedUIThreadListener> CurrentCultureChangedEvent => _currentCultureChangedEvent;

    public void RaiseCurrentCultureChanged() =>
        _currentCultureChangedEvent.ForEachListener(listener => listener.OnCurrentCultureChangedInUIThread());
}
