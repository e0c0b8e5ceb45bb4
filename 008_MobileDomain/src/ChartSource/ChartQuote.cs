/*
 * Immutable chart quote holding a time, an optional bid and ask, and IsTrustedServerTime, which is
 * true unless passed.
 */
using System.Diagnostics;

namespace Mobile.Domain.ChartSource;

[DebuggerDisplay("bid:{Bid} ask:{Ask}")]
public readonly struct ChartQuote(DateTime time, double? bid, double? ask, bool isTrustedServerTime = true)
    : IEquatable<ChartQuote>
{
    public DateTime Time { get; } = time;
    public double? Bid { get; } = bid;
    public double? Ask { get; } = ask;
    public bool IsTrustedServerTime { get; } = isTrustedServerTime;

    /// <summary>
    /// Equality and the hash use only Bid and Ask, so quotes at different times with equal prices
    /// are equal.
    /// </summary>
    public bool Equals(ChartQuote other) => Bid.Equals(other.Bid) && Ask.Equals(other.Ask);

    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        return obj is ChartQuote other && Equals(other);
    }

    public override int GetHashCode() => (Bid.GetHashCode() * 397) ^ Ask.GetHashCode();
}
