using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.ErrorScreens.InternetDisconnected;

/// <summary>
/// The page could not load because the device is offline; the title is the page's own.
/// </summary>
[Export(InstanceKind.Factory, typeof(InternetDisconnectedErrorScreenViewModel))]
public sealed class InternetDisconnectedErrorScreenViewModel : WebViewErrorScreenViewModelBase, IInternetDisconnectedErrorScreenViewModel
{
    public InternetDisconnectedErrorScreenViewModel(string title, INavigationService navigationService)
        : base(title, navigationService)
    {
    }

    public override string AnalyticScreenId => AnalyticScreen.InternetDisconnectedErrorScreen;

    public string Description => MobileStrings.NoInternetConnection;

    public string DescriptionBulletList => MobileStrings.NoInternetConnectionCheckNetworkSettings;
}
