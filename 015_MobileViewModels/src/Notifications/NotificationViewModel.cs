using System;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.PopupNotifications;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Notifications
{
    /// <summary>
    /// One popup notification on the panel. Its state follows a two-state notification as it changes;
    /// closing asks the popup service to close it, and once the panel removes it the view model is empty. Its texts are
    /// read on the main thread after the work that raised it (a trade command's notification comes before the command
    /// is sent) and again on each state change.
    /// </summary>
    [Export(InstanceKind.Transient, typeof(INotificationViewModel))]
    public sealed class NotificationViewModel : ViewModel, INotificationViewModel
    {
        private readonly IPopupNotification _notification;
        private bool _isEmpty;

        public NotificationViewModel(IPopupNotification notification, IPopupNotificationService popupNotificationService, IMainThreadDispatcher mainThreadDispatcher)
        {
            _notification = notification;
            mainThreadDispatcher.ExecuteAsync(UpdateTexts, nameof(NotificationViewModel));
            CloseCommand = new MobileRelayCommand(() => popupNotificationService.CloseNotificationImmediately(_notification));

            if (_notification is ITwoStatePopupNotification twoStateNotification)
                twoStateNotification.StateChanged += OnNotificationStateChanged;
        }

        public string Caption { get; private set; }

        public string Description { get; private set; }

        public bool IsEmpty
        {
            get => _isEmpty;
            private set => SetProperty(ref _isEmpty, value);
        }

        public PopupNotificationState State => _notification.State;

        public IMobileCommand CloseCommand { get; }

        public event Action StateChanged;

        public void Remove(IPopupNotification notification)
        {
            if (notification == _notification)
                IsEmpty = true;
        }

        private void OnNotificationStateChanged(ITwoStatePopupNotification notification)
        {
            RaisePropertyChanged(nameof(State));
            UpdateTexts();
            StateChanged?.Invoke();
        }

        private void UpdateTexts()
        {
            Caption = _notification.Caption;
            Description = _notification.Description;
            RaisePropertyChanged(nameof(Caption));
            RaisePropertyChanged(nameof(Description));
        }

        public override void Dispose()
        {
            if (_notification is ITwoStatePopupNotification twoStateNotification)
                twoStateNotification.StateChanged -= OnNotificationStateChanged;
            CloseCommand.Dispose();
            base.Dispose();
        }
    }
}
