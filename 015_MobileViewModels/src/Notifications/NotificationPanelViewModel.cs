/*
 * Keeps the notification panel's list of notification view models in step with the aggregator's
 * Added, Removed and BroughtIntoView events, and derives the panel's visibility and overall state
 * from that list. A new notification first evicts older lowest-priority notifications, then goes
 * into the first aggregated view model that accepts it; otherwise the factory builds a fresh view
 * model for it. _activeNotifications holds the raw notifications, while _notificationsCollection
 * holds their view models, which can group several notifications each. After most changes
 * InvalidateViewProperties recomputes IsVisible and State, and every handler asserts that it runs
 * on the main thread.
 */
using System.Collections.ObjectModel;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.PopupNotifications;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Notifications.Aggregation;
using Mobile.ViewModels.Notifications.Factories;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Notifications;

[Export(InstanceKind.Transient, typeof(INotificationPanelViewModel))]
public sealed class NotificationPanelViewModel : ViewModel, INotificationPanelViewModel
{
    private readonly IAggregatedNotificationStateCalculator _aggregatedNotificationStateCalculator;

    private readonly IBackStackInformationService
        _backStackInformationService;

    private readonly IMobileNotificationAggregator _notificationAggregator;

    private readonly ObservableCollection<INotificationViewModel>
        _notificationsCollection;

    private readonly INotificationViewModelsFactory
        _notificationViewModelsFactory;

    private readonly ITopViewModelService _topViewModelService;

    /// <summary>
    /// Raw notifications currently on the panel. BroughtIntoView uses it to tell a new notification
    /// from a known one, and eviction uses it to find lowest-priority entries.
    /// </summary>
    private readonly HashSet<IPopupNotification> _activeNotifications = new();

    private bool _isVisible;

    private PopupNotificationState _state;

    public NotificationPanelViewModel(
        IMobileNotificationAggregator notificationAggregator,
        INotificationViewModelsFactory notificationViewModelsFactory,
        IChartSettingsPersistenceService chartSettingsPersistenceService,
        ITopViewModelService topViewModelService,
        IAggregatedNotificationStateCalculator aggregatedNotificationStateCalculator,
        IBackStackInformationService backStackInformationService)
    {
        _notificationAggregator = notificationAggregator;
        _notificationViewModelsFactory = notificationViewModelsFactory;
        _topViewModelService = topViewModelService;
        _aggregatedNotificationStateCalculator = aggregatedNotificationStateCalculator;
        _backStackInformationService = backStackInformationService;
        _notificationsCollection = new();
        // Bindings read this UI-thread wrapper; it is disposed in Dispose.
        Notifications = _notificationsCollection.AsUIThreadCollection();

        _notificationAggregator.Added += AddNotification;
        _notificationAggregator.Removed += RemoveNotification;
        _notificationAggregator.BroughtIntoView += OnNotificationBroughtIntoView;


        // Navigation changes can alter the back stack, which decides visibility, so the view
        // properties are recomputed.
        _topViewModelService.TypeOfNavigatableViewModelChanged +=
            InvalidateViewProperties;
    }

    public UIThreadCollection<INotificationViewModel> Notifications { get; }

    public bool IsVisible
    {
        get => _isVisible;

        private set
        {
            // The guard keeps PropertyChanged from firing when the value is unchanged; the State
            // setter uses the same guard.
            if (_isVisible == value)
            {
                return;
            }

            _isVisible = value;
            RaisePropertyChanged(nameof(IsVisible));
        }
    }

    public PopupNotificationState State
    {
        get => _state;

        private set
        {
            if (_state == value)
            {
                return;
            }

            _state = value;
            RaisePropertyChanged(nameof(State));
        }
    }

    private void OnNotificationBroughtIntoView(IPopupNotification notification)
    {
        ThreadAssert.IsMain();

        // A notification that is not yet tracked is handled as a new addition; a known one only
        // triggers a recompute.
        if (!_activeNotifications.Contains(notification))
        {
            AddNotification(notification);
            return;
        }

        InvalidateViewProperties();
    }

    private void AddNotification(IPopupNotification notification)
    {
        ThreadAssert.IsMain();

        // The notification is tracked before eviction and excluded from it, so it survives even if
        // it is itself lowest priority. Example: active {A lowest, B}, adding C removes A and
        // leaves {B, C}.
        _activeNotifications.Add(notification);

        RemoveAllLowestPriorityNotificationsExcept(notification);

        // The first aggregated view model that accepts the notification absorbs it, and the method
        // returns without creating a new view model.
        foreach (var aggregatedNotification in _notificationsCollection.OfType<IAggregatedNotificationViewModel>())
        {
            if (aggregatedNotification.TryAdd(notification))
            {
                return;
            }
        }

        var viewModel = _notificationViewModelsFactory.Create(notification);


        // Changes in a view model's state feed the panel's aggregated State. RemoveNotification
        // and Dispose detach this handler.
        viewModel.StateChanged += OnNotificationStateChanged;

        _notificationsCollection.Add(viewModel);

        InvalidateViewProperties();
    }

    /// <summary>
    /// Removes all notifications in <see cref="_activeNotifications" /> that are lowest in priority,
    /// except <paramref name="popupNotification" />.
    /// </summary>
    private void RemoveAllLowestPriorityNotificationsExcept(IPopupNotification popupNotification)
    {
        // ToList takes a snapshot because RemoveNotification removes from _activeNotifications;
        // enumerating the HashSet live while it changes would throw.
        var toRemove = _activeNotifications.Where(x =>
            x.LowestPriority && x != popupNotification).ToList();

        foreach (var notification in toRemove)
        {
            RemoveNotification(notification);
        }
    }

    private void OnNotificationStateChanged()
    {
        InvalidateViewProperties();
    }

    private void RemoveNotification(IPopupNotification notification)
    {
        ThreadAssert.IsMain();

        _activeNotifications.Remove(notification);

        // ToArray takes a snapshot because emptied view models are removed inside the loop. Every
        // view model is asked to drop the notification, since an aggregated one may hold it
        // alongside others.
        foreach (var viewModel in _notificationsCollection.ToArray())
        {
            viewModel.Remove(notification);

            // Only a view model left with nothing in it is detached, removed and disposed.
            if (viewModel.IsEmpty)
            {
                viewModel.StateChanged -= OnNotificationStateChanged;
                _notificationsCollection.Remove(viewModel);
                viewModel.DisposeIfDisposable();
            }
        }

        InvalidateViewProperties();
    }

    private void InvalidateViewProperties()
    {
        ThreadAssert.IsMain();

        // The panel is visible only when it has at least one view model and no authentication view
        // model is in the back stack.
        IsVisible = _notificationsCollection.Count > 0 &&
                    !_backStackInformationService.ContainsAnyAssignableType([typeof(IAuthenticationViewModelBase)]);

        // The states of all view models go to the calculator; with no view models it receives an
        // empty array.
        var states = _notificationsCollection
            .Select(model => model.State).ToArray();
        State = _aggregatedNotificationStateCalculator.Calculate(states);
    }

    public override void Dispose()
    {
        ThreadAssert.IsMain();

        // Every remaining view model is detached and disposed before the external subscriptions
        // are dropped.
        foreach (var notification in _notificationsCollection)
        {
            notification.StateChanged -= OnNotificationStateChanged;
            notification.DisposeIfDisposable();
        }

        _notificationAggregator.Added -= AddNotification;
        _notificationAggregator.Removed -= RemoveNotification;
        _notificationAggregator.BroughtIntoView -= OnNotificationBroughtIntoView;

        _topViewModelService.TypeOfNavigatableViewModelChanged -=
            InvalidateViewProperties;

        Notifications.Dispose();

        base.Dispose();
    }
}
