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

    public static double ToDouble(this int value) => value;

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

    /// <summary>
    /// The smallest multiple of ten that is not below the value: 23 gives 30, 30 stays 30, -7 gives 0.
    /// </summary>
    public static decimal RoundUpToNextTen(this decimal value) => Math.Ceiling(value / 10m) * 10m;

    /// <summary>
    /// The largest multiple of ten that is not above the value: 27 gives 20, 30 stays 30, -7 gives -10.
    /// </summary>
    public static decimal RoundDownToNextTen(this decimal value) => Math.Floor(value / 10m) * 10m;
}
