/*
 * Maps a nullable volatility number to a fixed image id by comparing it with VolatilityId values
 * cast to int.
 */
using System;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

public sealed class VolatilityToImageIdConverter : ValueConverter<int?, int?>
{
    public static readonly VolatilityToImageIdConverter Instance = new();

    private VolatilityToImageIdConverter()
    {
    }

    protected override int? TypedConvert(int? volatility, object parameter) => Convert(volatility);

    public static int? Convert(int? volatility)
    {
        // Null gets the same id as Regular.
        if (volatility == null)
            return 2131166069;

        var volatilityId = volatility switch
        {
            (int)VolatilityId.Regular => 2131166069,
            (int)VolatilityId.Low => 2131166066,
            (int)VolatilityId.Medium => 2131166067,
            (int)VolatilityId.High => 2131166068,
            _ => throw new ArgumentOutOfRangeException($"Cannot find icon for volatility {volatility}")
        };

        return volatilityId;
    }
}
