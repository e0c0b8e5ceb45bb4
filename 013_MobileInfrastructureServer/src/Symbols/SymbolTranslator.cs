using System;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.Infrastructure.Server.Symbol;

namespace Mobile.Infrastructure.Server.Symbols;

/// <summary>
/// Builds the domain symbol from the server's symbol message and the asset class, category and
/// assets looked up for it. The message carries id, name, description, assets, category, digits and the volume
/// limits and the lot size (in hundredths of a unit, read as units by the stake translator) and whether a stop loss may be guaranteed; everything it does not carry (swaps, commissions, sessions,
/// protection distances, the other aliases) takes the same neutral values the domain uses for an
/// archived symbol. The Trading Central alias, which the message does not carry, is the symbol's
/// name. Without a pip position in the message, a pip is one point.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ISymbolTranslator))]
public class SymbolTranslator : ISymbolTranslator
{
    private readonly IStakeConstraintsTranslator _stakeConstraintsTranslator;

    public SymbolTranslator(IStakeConstraintsTranslator stakeConstraintsTranslator)
    {
        _stakeConstraintsTranslator = stakeConstraintsTranslator;
    }

    public ISymbol Translate(
        ProtoSymbol protoSymbol,
        IAssetClass? assetClass,
        ISymbolCategory? symbolCategory,
        IAsset? baseAsset,
        IAsset? quoteAsset)
    {
        var stakeConstraints = _stakeConstraintsTranslator.Translate(protoSymbol);
        var lotSize = protoSymbol.LotSize.ToMoneyFromCents();
        var volumeConstraints = new VolumeConstraints(
            stakeConstraints.Min,
            stakeConstraints.Max,
            stakeConstraints.Step,
            lotSize);
        var category = symbolCategory ?? new SymbolCategory(protoSymbol.SymbolCategoryId, assetClass ?? new AssetClass());

        return new Mobile.Domain.Symbols.Symbol(
            protoSymbol.SymbolId,
            protoSymbol.Name,
            assetClass ?? category.AssetClass ?? new AssetClass(),
            category,
            volumeConstraints,
            stakeConstraints,
            new SymbolQuotes(protoSymbol.Digits, protoSymbol.ShouldSerializePipPosition() ? protoSymbol.PipPosition : protoSymbol.Digits),
            protoSymbol.Schedule.Select(interval => new SymbolTradingInterval(interval.StartSecond, interval.EndSecond)).ToArray(),
            baseAsset ?? CreateEmptyAsset(protoSymbol.BaseAssetId),
            quoteAsset ?? CreateEmptyAsset(protoSymbol.QuoteAssetId),
            true,
            protoSymbol.Description,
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
            DateTime.UtcNow,
            true,
            decimal.Zero,
            new GracePeriod(0),
            TimeZoneInfo.Utc,
            null,
            TradingMode.FullAccess,
            protoSymbol.GuaranteedStopLoss,
            decimal.Zero,
            decimal.Zero,
            decimal.Zero,
            decimal.Zero,
            SymbolDistanceType.DistanceInPoints,
            0,
            SwapCalculationType.Pips,
            null,
            protoSymbol.Name,
            string.Empty,
            false,
            decimal.Zero,
            new EmptySymbolFuturesSettings(),
            Array.Empty<ISymbolHoliday>(),
            string.Empty);
    }

    public ISymbol TranslateArchivedSymbol(ProtoArchivedSymbol protoSymbolOrArchivedSymbol)
    {
        return ArchivedSymbolFactory.CreateArchivedSymbol(
            protoSymbolOrArchivedSymbol.SymbolId,
            protoSymbolOrArchivedSymbol.Name,
            string.Empty,
            DateTimeOffset.FromUnixTimeMilliseconds(protoSymbolOrArchivedSymbol.UtcLastUpdateTimestamp).UtcDateTime,
            decimal.Zero);
    }

    private static IAsset CreateEmptyAsset(long assetId)
    {
        return new Asset(new AssetInfo(assetId, string.Empty, 0), string.Empty, string.Empty, string.Empty, AssetType.Currency, false, false, false);
    }
}
