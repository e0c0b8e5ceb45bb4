namespace Core.Tools.Extensions;

/// <summary>
/// Conversions between number types. Converting a double that is NaN or infinite to decimal throws
/// OverflowException, as Convert.ToDecimal does.
/// </summary>
public static class NumberExtensions
{
    public static decimal ToDecimal(this double value) => (decimal)value;

    public static double? ToDouble(this decimal? value) => value.HasValue ? (double)value.Value : null;

    public static decimal? ToNullableDecimal(this double? value) => value.HasValue ? (decimal)value.Value : null;

    public static double? ToNullableDouble(this decimal? value) => value.HasValue ? (double)value.Value : null;

    public static double ToDouble(this decimal value) => (double)value;

    public static decimal ToAbsDecimal(this decimal value) => Math.Abs(value);

    public static decimal? ToAbsDecimal(this decimal? value) => value.HasValue ? Math.Abs(value.Value) : null;

    public static decimal? ToAbsDecimal(this double? value) => value.HasValue ? Math.Abs((decimal)value.Value) : null;

    /// <summary>
    /// Rounds to the nearest integer, halves away from zero.
    /// </summary>
    public static int ToInt(this double value) => (int)Math.Round(value, MidpointRounding.AwayFromZero);

    public static float ToFloat(this double value) => (float)value;

    public static float ToFloat(this decimal value) => (float)value;

    public static float ToFloat(this int value) => value;
}
