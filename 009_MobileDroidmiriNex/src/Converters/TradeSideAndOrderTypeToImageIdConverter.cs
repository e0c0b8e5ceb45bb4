/*
 * Maps a trade side and order type pair to an integer image id for bindings. It splits first by
 * side, then by order type, and is used through one shared instance.
 */
using System;
using Core.Binding.Converters;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders;

namespace Mobile.Droid.miriNex.Converters;

public sealed class TradeSideAndOrderTypeToImageIdConverter : ValueConverter<TradeSideAndOrderType, int>
{
    public static readonly TradeSideAndOrderTypeToImageIdConverter Instance = new();

    /// <summary>
    /// A side other than Buy or Sell throws, and the whole pair is reported as the bad value.
    /// </summary>
    protected override int TypedConvert(TradeSideAndOrderType value, object parameter)
        => value.TradeSide switch
        {
            TradeSide.Buy => GetImageIdForBuy(value.OrderType),
            TradeSide.Sell => GetImageIdForSell(value.OrderType),
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
        };

    /// <summary>
    /// Limit, Stop and StopLimit each get their own id. Any other order type falls back to one id
    /// per side, which is the same id TradeSideToImageIdConverter returns for that side.
    /// </summary>
    private static int GetImageIdForSell(OrderType orderType)
        => orderType switch
        {
            OrderType.Limit => 2131165967,
            OrderType.Stop => 2131165972,
            OrderType.StopLimit => 2131165971,
            _ => 2131165999,
        };

    private static int GetImageIdForBuy(OrderType orderType)
        => orderType switch
        {
            OrderType.Limit => 2131165966,
            OrderType.Stop => 2131165969,
            OrderType.StopLimit => 2131165970,
            _ => 2131165995,
        };
}
