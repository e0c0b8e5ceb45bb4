/*
 * Every test symbol in this project comes from here, so its 5 digits, pip position and lot size
 * drive the pip arithmetic and price formatting that the view-model tests check. Quotes, lot size
 * and the two minimum distances are the only values a caller can set; everything else is fixed.
 */
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.Domain.Symbols.Trend;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// Builds the domain's own Symbol: EURUSD-like, 5 digits, pip at the 4th digit, with the given
/// quotes and minimum protection distances in points.
/// </summary>
internal static class TestSymbols
{
    public static Symbol Create(decimal? bid = null, decimal? ask = null,
        decimal minStopLossDistance = 0m, decimal minLanmeTorDistance = 0m, decimal lotSize = 100_000m)
    {
        // The quotes have 5 digits with the pip at the 4th, so one pip is 0.0001 and one point is
        // 0.00001. Both minimum distances are passed near the end and measured in points, as
        // DistanceInPoints states. The futures settings are empty, so no futures dates can be
        // calculated, and the timestamp is read from the clock, so it differs from run to run.
        return new Symbol(
            1,
            "EURUSD",
            new AssetClass(),
            new SymbolCategory(0, new AssetClass()),
            new VolumeConstraints(1_000m, 10_000_000m, 1_000m, lotSize),
            new SizeConstraints(1m, 1_000m, 1m),
            new SymbolQuotes(5, 4, bid: bid, ask: ask),
            Array.Empty<SymbolTradingInterval>(),
            CreateAsset(),
            CreateAsset(),
            true,
            "Euro vs US Dollar",
            decimal.Zero,
            string.Empty,
            new SymbolSwap(decimal.Zero, decimal.Zero),
            lotSize,
            decimal.Zero,
            CommissionType.UsdPerMillionUsdVolume,
            decimal.Zero,
            string.Empty,
            MinCommissionType.Asset,
            true,
            false,
            string.Empty,
            string.Empty,
            DateTime.UtcNow,
            true,
            decimal.Zero,
            new GracePeriod(0),
            TimeZoneInfo.Utc,
            (long?)null,
            TradingMode.FullAccess,
            false,
            minLanmeTorDistance,
            minStopLossDistance,
            decimal.Zero,
            decimal.Zero,
            SymbolDistanceType.DistanceInPoints,
            0,
            SwapCalculationType.Pips,
            null,
            string.Empty,
            string.Empty,
            false,
            decimal.Zero,
            new EmptySymbolFuturesSettings(),
            Array.Empty<ISymbolHoliday>(),
            string.Empty);
    }

    /// <summary>
    /// Returns a new currency asset with empty names on each call; it is used for both assets of
    /// the symbol.
    /// </summary>
    private static Asset CreateAsset()
    {
        return new Asset(new AssetInfo(0, string.Empty, 0), string.Empty, string.Empty, string.Empty, AssetType.Currency, false, false, false);
    }
}
