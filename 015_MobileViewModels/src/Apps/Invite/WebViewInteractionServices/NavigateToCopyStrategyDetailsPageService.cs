/*
 * Turns a strategy id string taken from a WebView link into navigation to the strategy provider
 * details page. When the id is blank or unparsable, or navigation throws, it logs the problem
 * instead.
 */
namespace Mobile.ViewModels.Apps.Invite.WebViewInteractionServices;

using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using CopyApp.StrategyProviders.Details;
using Services.Navigation;

[Export(InstanceKind.Single, new[] { typeof(INavigateToCopyStrategyDetailsPageService) })]
public class NavigateToCopyStrategyDetailsPageService : INavigateToCopyStrategyDetailsPageService
{
    public NavigateToCopyStrategyDetailsPageService(
        INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    public async Task NavigateToStrategy(string strategyIdAsString)
    {
        try
        {
            // Null, empty and whitespace-only ids stop here with an info log.
            if (string.IsNullOrWhiteSpace(strategyIdAsString))
            {
                _logger.Info($"Empty strategyId from a link in ExternalBrowser from WebView");
                return;
            }

            // Only a whole number in long range passes: "42" becomes 42, while "42a" or a value
            // above long.MaxValue fails and is logged.
            if (!long.TryParse(strategyIdAsString, out long strategyId))
            {
                _logger.Info($"Failed to parse strategyId from a link in ExternalBrowser from WebView");
                return;
            }

            _navigationService.Push(typeof(StrategyProviderDetailsTabbedViewModel), StrategyProviderDetailsTabbedViewModelParameters.Create(strategyId));
        }
        catch (Exception ex)
        {
            _logger.Info($"Failed to open a link in ExternalBrowser from WebView");
            _logger.Error(ex);
        }
    }

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("NavigateToCopyStrategyDetailsPageService");

    private readonly INavigationService _navigationService;
}
