namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// Volatility of an economic event as the server sends it: a higher number is a more volatile
/// event.
/// </summary>
public enum VolatilityId
{
    Regular = 0,
    Low = 1,
    Medium = 2,
    High = 3
}
