/*
 * Displays one alert at a time. Each MessageAdded event from the provider stores the message,
 * announces its title and icon, and makes the panel visible; the hide command only clears
 * visibility.
 */
using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Controls.Alerts;

/// <summary>
/// Shows the latest alert raised through IAlertMessageService until the user taps it away or the next alert replaces it.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(IAlertsPanelViewModel))]
public sealed class AlertsPanelViewModel : ViewModel, IAlertsPanelViewModel
{
    private readonly IAlertMessageProvider _alertMessageProvider;
    private IAlertMessage _message;
    private bool _isVisible;

    public AlertsPanelViewModel(IAlertMessageProvider alertMessageProvider, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _alertMessageProvider = alertMessageProvider;
        // Hiding keeps the last message, so Title and Icon still return it until a new alert
        // arrives.
        HideAlertCommand = mobileRelayCommandFactory.Create(() => IsVisible = false);
        _alertMessageProvider.MessageAdded += OnMessageAdded;
    }

    public bool IsVisible
    {
        get => _isVisible;
        private set => SetProperty(ref _isVisible, value);
    }

    public string Title => _message?.Title;

    public AlertMessageIcon? Icon => _message?.Icon;

    public bool HasIcon => Icon != null;

    public IMobileCommand HideAlertCommand { get; }

    private void OnMessageAdded(IAlertMessage message)
    {
        _message = message;
        // Content is announced before IsVisible is set, so the panel becomes visible with the new
        // title and icon already in place.
        RaisePropertyChanged(nameof(Title));
        RaisePropertyChanged(nameof(Icon));
        RaisePropertyChanged(nameof(HasIcon));
        IsVisible = true;
    }

    public override void Dispose()
    {
        _alertMessageProvider.MessageAdded -= OnMessageAdded;
        // The command is created in this class, so it is disposed here.
        HideAlertCommand.Dispose();
        base.Dispose();
    }
}
