/*
 * Turns a link from a plugin into an absolute deep link, parses it, and replaces the navigation
 * back stack with the parsed result. It returns false when the parser yields nothing, so the
 * caller can handle the link another way.
 */
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Infrastructure.DeepLinks.UniversalDeepLinkParser;
using Mobile.ViewModels.Services.Deeplink;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.Infrastructure.WebView.Plugins;

[Export(typeof(IPluginInternalLinkHandler))]
public class PluginInternalLinkHandler : IPluginInternalLinkHandler
{
  private readonly IDeeplinkCreator _deeplinkCreator;
  private readonly INavigationService _navigationService;
  private readonly IUniversalDeepLinkParser _universalDeepLinkParser;

  public PluginInternalLinkHandler(
     IDeeplinkCreator deeplinkCreator,
     IUniversalDeepLinkParser universalDeepLinkParser,
     INavigationService navigationService)
  {
    _deeplinkCreator = deeplinkCreator;
    _universalDeepLinkParser = universalDeepLinkParser;
    _navigationService = navigationService;
  }

  public async Task<bool> Handle(string url, IPublicCancellationToken publicCancellationToken)
  {
    // The link is made absolute first, so relative links from the plugin reach the parser in the
    // same form as full ones.
    var fixedUrl = _deeplinkCreator.CreateAbsolute(url);

    var result = await _universalDeepLinkParser.ParseAsync(fixedUrl, publicCancellationToken);

    // A null parse result means no route was recognised, and navigation is left untouched.
    if (result == null)
    {
      return false;
    }

    // Navigation happens only after a successful parse, and it replaces the back stack instead of
    // pushing one page.
    _navigationService.SetBackStack(result);

    return true;
  }
}
