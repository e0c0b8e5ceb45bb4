/*
 * Maps an optional trend direction to a style id, reusing the three ids of
 * TradeSideToTextColorConverter. Null and Flat share Up's id, and disabled overrides every
 * direction.
 */
using System;
using Mobile.Domain.Symbols.Trend;

namespace Mobile.Droid.miriNex.Converters;

public static class TrendDirectionToThemeConverter
{
    public static int Convert(TrendDirection? value, bool enabled)
    {
        if (!enabled)
            return 2131821151;

        return value switch
        {
            TrendDirection.Up => 2131821153,
            TrendDirection.Down => 2131821152,
            null or TrendDirection.Flat => 2131821153,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null),
        };
    }
}
