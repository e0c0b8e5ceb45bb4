/*
 * Reads a web view message as JSON, takes its string "type" field, and maps it to a route using
 * the regex table in WebViewRouteMap. Bad JSON, a missing, non-object or non-string type, or a
 * type that matches no pattern all give Unknown.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Infrastructure.Extensions;

namespace Mobile.Infrastructure.WebView.Route;

[Export(typeof(IWebViewMessageTypeParser))]
public class WebViewMessageRouteParser : IWebViewMessageTypeParser
{
  private static readonly ILogger _logger = LoggerFactory.GetClassLogger("WebViewMessageRouteParser");
  
  public WebViewPostMessageRoute Parse(string message)
  {
    if (!TryParseToJson(message, out var jsonObject))
    {
      return WebViewPostMessageRoute.Unknown;
    }
    
    if (TryGetMessageType(jsonObject, out var postMessageType))
    {
      return GetRouteTypeOrUnknown(postMessageType);
    }

    return WebViewPostMessageRoute.Unknown;
  }

  private static WebViewPostMessageRoute GetRouteTypeOrUnknown(string postMessageType)
  {
    // Patterns are tried in map order and the first match wins; when nothing matches, the default
    // Unknown is returned.
    var matchedRoute = WebViewRouteMap.PatternTypePairs
       .Where(pair => IsPatternMatch(pair.Pattern, postMessageType))
       .Select(pair => pair.Type)
       .FirstOrDefault(WebViewPostMessageRoute.Unknown);

    return matchedRoute;
  }
  
  private static bool IsPatternMatch(System.Text.RegularExpressions.Regex pattern, string input)
  {
    try
    {
      // The generated patterns use a one-second timeout, and a timeout counts as no match, so the
      // next pattern is tried.
      return pattern.IsMatch(input);
    }
    catch (System.Text.RegularExpressions.RegexMatchTimeoutException e)
    {
      _logger.Info(e, $"Regex timeout occurred for pattern {pattern} with input: {input}");
      _logger.DevError("Regex timeout occurred");
      return false;
    }
  }
  
  private static bool TryGetMessageType(JsonNode jsonNode, out string postMessageType)
  {
    // The literal JSON null gives a null node and therefore a null type. A numeric "type" fails
    // TryGetValue<string>. The text is trimmed, so " Invite/x " is tested as "Invite/x".
    var messageType = (jsonNode as JsonObject)?["type"] is JsonValue typeValue && typeValue.TryGetValue<string>(out var typeText) ? typeText.Trim() : null;
    
    if (messageType is null)
    {
      postMessageType = string.Empty;
      _logger.DevError("Failed to parse json message from webView. Type is null");
      return false;
    }
    
    postMessageType = messageType;
    return true;
  }
  
  private static bool TryParseToJson(string message, out JsonNode? jsonObject)
  {
    jsonObject = null;
    
    try
    {
      jsonObject = JsonNode.Parse(message);
    }
    catch (System.Text.Json.JsonException e)
    {
      _logger.DevError("Failed to parse json message from webView. Reason: " + e.Message);
      return false;
    }
    
    return true;
  } 
}
