/*
 * Decides which numeric plugin payload types may pass by checking them against a fixed set of
 * event and command numbers declared in CommonEventsNumbers; anything not in the set is rejected.
 */
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Security;

namespace Mobile.Infrastructure.WebView.Plugins;

[Export(typeof(IPluginEventWhitelist))]
public class PluginEventWhitelist : IPluginEventWhitelist, IWhiteList<int>
{
  /// <summary>
  /// Built once per instance and never changed afterwards, so IsAllowed is a plain set lookup; a
  /// number declared in CommonEventsNumbers but missing here is still rejected.
  /// </summary>
  private readonly HashSet<int> _allowedEventTypes = new()
  {
    CommonEventsNumbers.TickEvent,
    CommonEventsNumbers.BarEvent,
    CommonEventsNumbers.TickSubscribeCommand,
    CommonEventsNumbers.BarSubscribeCommand,
    CommonEventsNumbers.UnsubscribeTickCommand,
    CommonEventsNumbers.UnsubscribeBarCommand,
    CommonEventsNumbers.PluginPositionEvent,
    CommonEventsNumbers.PluginChartObjectDoubleClicked,
    CommonEventsNumbers.SymbolDataEvent,
    CommonEventsNumbers.CreateTraderOrderCommand,
    CommonEventsNumbers.ModifyTraderOrderCommand,
    CommonEventsNumbers.CancelTraderOrderCommand
  };

  public bool IsAllowed(int payloadType)
  {
    // An exact integer match: if 124 is in the set it passes, and 123 or any negative value
    // returns false.
    return _allowedEventTypes.Contains(payloadType);
  }
}

/// <summary>
/// Each value must stay unique, because the whitelist set would silently merge two names that share
/// one number.
/// </summary>
public static class CommonEventsNumbers
{
  public const int TickEvent = 124;
  public const int BarEvent = 125;
  public const int PluginPositionEvent = 300;
  public const int SymbolDataEvent = 3;

  public const int TickSubscribeCommand = 478;
  public const int BarSubscribeCommand = 842;
  public const int UnsubscribeTickCommand = 164;
  public const int UnsubscribeBarCommand = 602;
  public const int PluginChartObjectDoubleClicked = 609;
  public const int CreateTraderOrderCommand = 859;
  public const int ModifyTraderOrderCommand = 126;
  public const int CancelTraderOrderCommand = 138;
}
