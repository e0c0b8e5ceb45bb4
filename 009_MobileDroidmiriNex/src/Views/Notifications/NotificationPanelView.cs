using System.Collections.Specialized;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Notifications;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Views.Notifications;

/// <summary>
/// The panel of in-app notifications under the action bar: one row per notification, each with a
/// close button that runs the notification's close command. Rows follow the collection.
/// </summary>
[Register("ctrader.NotificationPanelView")]
public class NotificationPanelView : BindableView<NotificationPanelView, INotificationPanelViewModel>
{
    private UIThreadCollection<INotificationViewModel> _notifications;

    public NotificationPanelView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override int LayoutId => Resource.Layout.notification_panel_view;

    protected override InflatePriority InflatePriority => InflatePriority.Now;

    private LinearLayout ItemsContainer => FindViewById<LinearLayout>(Resource.Id.notificationPanelItemsContainer);

    public UIThreadCollection<INotificationViewModel> Notifications
    {
        get => _notifications;
        set
        {
            if (ReferenceEquals(_notifications, value))
            {
                return;
            }

            if (_notifications is not null)
            {
                _notifications.CollectionChanged -= OnNotificationsChanged;
            }

            _notifications = value;

            if (_notifications is not null)
            {
                _notifications.CollectionChanged += OnNotificationsChanged;
            }

            RebuildRows();
        }
    }

    protected override void CreateBindings(BindingDescriptionSet<NotificationPanelView, INotificationPanelViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
        bindingSet.Bind(this).For(v => v.Notifications).To(vm => vm.Notifications).OneWay();
    }

    private void OnNotificationsChanged(object sender, NotifyCollectionChangedEventArgs e) => RebuildRows();

    private void RebuildRows()
    {
        if (ItemsContainer is not { } container)
        {
            return;
        }

        container.RemoveAllViews();
        if (_notifications is null)
        {
            return;
        }

        foreach (INotificationViewModel notification in _notifications)
        {
            var row = new LinearLayout(Context) { Orientation = Orientation.Horizontal };
            var close = new TextView(Context) { Text = "×" };
            close.Click += (_, _) =>
            {
                if (notification.CloseCommand?.CanExecute() == true)
                {
                    notification.CloseCommand.Execute();
                }
            };
            row.AddView(close);
            container.AddView(row);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && _notifications is not null)
        {
            _notifications.CollectionChanged -= OnNotificationsChanged;
            _notifications = null;
        }

        base.Dispose(disposing);
    }
}
