namespace Mobile.ViewModels.Services.WebViews;

/// <summary>
/// The web apps shown in cached web views; each kind has its own web view.
/// </summary>
public enum WebAppKind
{
    Algo,
    BrokerSelection,
    ChartSettings,
    Onboarding
}
