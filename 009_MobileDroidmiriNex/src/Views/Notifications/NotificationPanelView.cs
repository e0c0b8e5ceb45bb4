using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Notifications;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Views.Notifications;

/// <summary>
/// The panel of in-app notifications under the action bar: one row per notification, with its caption and
/// description and a close button that runs the notification's close command. Rows follow the collection.
/// </summary>
[Register("ctrader.NotificationPanelView")]
public class NotificationPanelView : ItemsContainerView<NotificationPanelView, INotificationPanelViewModel, INotificationViewModel>
{
    public NotificationPanelView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override int LayoutId => Resource.Layout.notification_panel_view;

    protected override int ContainerId => Resource.Id.notificationPanelItemsContainer;

    public UIThreadCollection<INotificationViewModel> Notifications
    {
        get => (UIThreadCollection<INotificationViewModel>)ItemsSource;
        set => ItemsSource = value;
    }

    protected override void CreateBindings(BindingDescriptionSet<NotificationPanelView, INotificationPanelViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
        bindingSet.Bind(this).For(v => v.Notifications).To(vm => vm.Notifications).OneWay();
    }

    protected override void AddItemView(LinearLayout container, INotificationViewModel notification)
    {
        var row = new LinearLayout(Context) { Orientation = Orientation.Horizontal };
        if (notification is NotificationViewModel popup)
        {
            var caption = new TextView(Context) { Text = popup.Caption };
            var description = new TextView(Context) { Text = popup.Description };
            // A two-state notification (an order sent, then filled) changes its texts in place.
            popup.PropertyChanged += (_, _) => caption.Post(() => (caption.Text, description.Text) = (popup.Caption, popup.Description));
            row.AddView(caption);
            row.AddView(description);
        }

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
