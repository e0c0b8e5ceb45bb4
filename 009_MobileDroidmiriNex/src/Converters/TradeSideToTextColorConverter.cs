/*
 * Maps a trade side to a fixed integer style id, either through the shared binding instance or
 * directly through ConvertStatic.
 */
using System;
using Core.Binding.Converters;
using Mobile.Domain.Traders;

namespace Mobile.Droid.miriNex.Converters;

public sealed class TradeSideToTextColorConverter : ValueConverter<TradeSide, int>
{
    public static readonly TradeSideToTextColorConverter Instance = new();

    private TradeSideToTextColorConverter()
    {
    }

    /// <summary>
    /// Binding calls always get enabled as true. Direct callers can pass false to get one id for
    /// every side, with no throw for an unknown side.
    /// </summary>
    public static int ConvertStatic(TradeSide value, bool enabled = true)
    {
        if (!enabled)
            return 2131821151;

        var colorTextStyleRes = value switch
        {
            TradeSide.Buy => 2131821153,
            TradeSide.Sell => 2131821152,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };

        return colorTextStyleRes;
    }

    protected override int TypedConvert(TradeSide value, object parameter) => ConvertStatic(value);
}
