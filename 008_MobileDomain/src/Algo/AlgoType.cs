/*
 * Algo kinds numbered 0 to 4; each alias shares its target's value, e.g. cBot equals Bot equals 1.
 */
namespace Mobile.Domain.Algo;

public enum AlgoType
{
  Unknown = 0,
  Bot,
  Indicator,
  Plugin,
  WebPlugin,
  Unspecified = Unknown,
  Robot = Bot,
  cBot = Bot,
  Cfd = Indicator,
  Adviser = Plugin,
  Individual = WebPlugin,
  WebViewPlugin = WebPlugin,
  WebView = WebPlugin,
}
