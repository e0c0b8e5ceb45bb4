/*
 * Binding converter, shared through a static instance, that maps Buy and Sell to fixed image ids
 * and throws ArgumentOutOfRangeException for any other side.
 */
using System;
using Core.Binding.Converters;
using Mobile.Domain.Traders;

namespace Mobile.Droid.miriNex.Converters;

public sealed class TradeSideToDealImageIdConverter : ValueConverter<TradeSide, int>
{
    public static readonly TradeSideToDealImageIdConverter Instance = new();

    protected override int TypedConvert(TradeSide value, object parameter)
        => value switch
        {
            TradeSide.Buy => 2131165582,
            TradeSide.Sell => 2131165583,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
}
