/*
 * Formats a TimeSpan offset as UTC text. Whole hours are shown alone, and minutes are added only
 * when they are non-zero.
 */
using System;
using Core.Binding.Converters;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// A time zone offset as text: "UTC+3", "UTC-5:30", "UTC" for zero.
/// </summary>
public sealed class UtcTimeOffsetConverter : ValueConverter<TimeSpan, string>
{
    public static readonly UtcTimeOffsetConverter Instance = new();

    private UtcTimeOffsetConverter()
    {
    }

    protected override string TypedConvert(TimeSpan value, object parameter)
    {
        if (value == TimeSpan.Zero)
        {
            return "UTC";
        }

        // The sign is taken first and Duration drops it. For example, −5:30 gives sign "-" and
        // offset 5:30; TotalHours 5.5 is cast to 5, giving "UTC-5:30". An offset of +3:00 gives
        // "UTC+3". Seconds never appear.
        var sign = value < TimeSpan.Zero ? "-" : "+";
        var offset = value.Duration();
        return offset.Minutes == 0
            ? $"UTC{sign}{(int)offset.TotalHours}"
            : $"UTC{sign}{(int)offset.TotalHours}:{offset.Minutes:00}";
    }
}
