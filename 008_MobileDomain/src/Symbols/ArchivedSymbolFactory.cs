/*
 * Builds a Symbol for an archived instrument from the few facts still known about it: id, name,
 * description, last update time and lot size. Every other constructor argument is filled with a
 * zero, empty, false or null value or a fixed enum value. Both asset slots get a fresh empty Asset
 * from CreateEmptyAsset. Each creation is logged at info level with the id and name.
 */
using System;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.Domain.Symbols.Trend;

namespace Mobile.Domain.Symbols
{
    public static class ArchivedSymbolFactory
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ArchivedSymbolFactory));

        public static Symbol CreateArchivedSymbol(
            long id, string name, string description, DateTime utcLastUpdateTime, decimal lotSize)
        {
            // Logged on every call, so creating many archived symbols produces one log line each.
            _logger.Info($"Creating archived symbol with id {id} and name {name}");
            // The arguments are positional, so any change to the Symbol constructor's parameter
            // order must be mirrored here. Only id, name, description, lotSize and
            // utcLastUpdateTime come from the caller.
            return new Symbol(
                id,
                name,
                new AssetClass(),
                new SymbolCategory(0, new AssetClass()),
                new VolumeConstraints(decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero),
                new SizeConstraints(decimal.Zero, decimal.Zero, decimal.Zero),
                new SymbolQuotes(0, 0, (decimal?)null, (decimal?)null, (decimal?)null, (decimal?)null, (TrendDirection?)null, (TrendDirection?)null, (decimal?)null),
                Array.Empty<SymbolTradingInterval>(),
                CreateEmptyAsset(),
                CreateEmptyAsset(),
                false,
                description,
                decimal.Zero,
                string.Empty,
                new SymbolSwap(decimal.Zero, decimal.Zero),
                lotSize,
                decimal.Zero,
                CommissionType.UsdPerMillionUsdVolume,
                decimal.Zero,
                string.Empty,
                MinCommissionType.Asset,
                false,
                false,
                string.Empty,
                string.Empty,
                utcLastUpdateTime,
                false,
                decimal.Zero,
                new GracePeriod(0),
                TimeZoneInfo.Utc,
                (long?)null,
                TradingMode.FullAccess,
                false,
                decimal.Zero,
                decimal.Zero,
                decimal.Zero,
                decimal.Zero,
                SymbolDistanceType.DistanceInPoints,
                0,
                SwapCalculationType.Pips,
                null,
                string.Empty,
                string.Empty,
                true,
                decimal.Zero, new EmptySymbolFuturesSettings(),
                Array.Empty<TradingSessions.ISymbolHoliday>(),
                string.Empty);
        }

        /// <summary>
        /// Returns a new Asset with id 0, zero digits, empty strings, Currency type and every flag
        /// false. The two calls above each get their own instance.
        /// </summary>
        private static Asset CreateEmptyAsset()
        {
            return new Asset(new AssetInfo(0, string.Empty, 0), string.Empty, string.Empty, string.Empty, Symbols.AssetType.Currency, false, false, false);
        }
    }
}
