/*
 * Binding converter that maps Buy and Sell to fixed image ids. These are the ids
 * TradeSideAndOrderTypeToImageIdConverter falls back to for other order types. Any other side
 * throws.
 */
using System;
using Core.Binding.Converters;
using Mobile.Domain.Traders;

namespace Mobile.Droid.miriNex.Converters;

public sealed class TradeSideToImageIdConverter : ValueConverter<TradeSide, int>
{
    public static readonly TradeSideToImageIdConverter Instance = new();

    protected override int TypedConvert(TradeSide value, object parameter)
        => value switch
        {
            TradeSide.Buy => 2131165995,
            TradeSide.Sell => 2131165999,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
}
