/*
 * Turns a trend direction into an up or down triangle character for display, or an empty string
 * for a flat trend. The private constructor limits use to the shared Instance.
 */
using System;
using Core.Binding.Converters;
using Mobile.Domain.Symbols.Trend;

namespace Mobile.Droid.miriNex.Converters;

public sealed class TrendDirectionToSymbolConverter : ValueConverter<TrendDirection, string>
{
    public static readonly TrendDirectionToSymbolConverter Instance = new();

    private TrendDirectionToSymbolConverter()
    {
    }

    protected override string TypedConvert(TrendDirection value, object parameter) => Convert(value);
    
    /// <summary>
    /// Public so code outside bindings can get the same text. Undefined enum values throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public string Convert(TrendDirection value)
        => value switch
        {
            TrendDirection.Up => "▲",
            TrendDirection.Down => "▼",
            TrendDirection.Flat => string.Empty,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
}
