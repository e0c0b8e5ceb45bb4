using System.Threading.Tasks;

namespace Mobile.ViewModels.ErrorScreens;

/// <summary>
/// Shows the error screen of a web page that could not be loaded. Each task completes with true
/// when the user chose to retry, false when the screen was closed.
/// </summary>
public interface IWebViewErrorScreenService
{
    Task<bool> ShowInternetDisconnectedErrorScreen(string title);

    Task<bool> ShowBrokerSiteIsNotAvailableErrorScreen(string title);
}
