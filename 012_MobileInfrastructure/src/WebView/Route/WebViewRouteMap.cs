/*
 * Lists the regex patterns the route parser tests, each paired with the route it selects.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Mobile.Infrastructure.WebView.Route;

public class WebViewRouteMap
{
  /// <summary>
  /// Order sets priority when a type matches more than one pattern; the Plugin pattern is not
  /// listed, so it never selects a route.
  /// </summary>
  public static readonly List<(Regex Pattern, WebViewPostMessageRoute Type)> PatternTypePairs =
  [
    (WebViewRouteRegex.Algo(), WebViewPostMessageRoute.Algo),
    (WebViewRouteRegex.Invite(), WebViewPostMessageRoute.Invite),
    (WebViewRouteRegex.MobileWeb(), WebViewPostMessageRoute.MobileWeb)
  ];
}
