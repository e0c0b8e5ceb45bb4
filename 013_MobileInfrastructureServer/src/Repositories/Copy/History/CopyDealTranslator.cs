using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.JavaMirror.Messages;
using Core.Tools.Time;
using Mobile.Domain.Copy;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Infrastructure.Server.Deals;
using Mobile.Infrastructure.Server.Repositories.Positions;

namespace Mobile.Infrastructure.Server.Repositories.Copy.History;

/// <summary>
/// Maps a copy server deal to a domain copy deal, the same way the position translator maps positions: money in the
/// deal's digits (the net profit is the profit with swap and commissions), volumes in units (the server sends hundredths), times from milliseconds since 1970.
/// </summary>
[Export(typeof(ICopyDealTranslator), InstanceKind.Single)]
public sealed class CopyDealTranslator : ICopyDealTranslator
{
	public ICopyDeal Translate(ProtoJMDeal deal)
	{
		var protoSymbol = deal.Symbol;
		var symbol = new CIdSymbolInfo(protoSymbol.SymbolName, protoSymbol.Description, new DigitsInfo(protoSymbol.Digits, protoSymbol.PipPosition),
			protoSymbol.BaseAssetName, protoSymbol.BaseAssetType.ToDomain(), protoSymbol.AssetClassDefaultLots);
		var close = deal.PositionCloseDetails;
		var closeDetail = close == null ? null : new CopyClosePositionDetail(close.ToMoneyWithPrecision(close.Swap), close.ToMoneyWithPrecision(close.Profit),
			close.ToMoneyWithPrecision(close.Profit + close.Swap + close.Commission + close.IntroducingBrokerCommission + close.MirroringCommission), close.ClosedVolume / 100M, (decimal)close.EntryPrice, close.ToMoneyWithPrecision(close.Commission), close.ToMoneyWithPrecision(close.IntroducingBrokerCommission),
			close.ToMoneyWithPrecision(close.MirroringCommission), (decimal)close.PnlConversionRate, UnixTimeFormatHelper.GetDateTimeFromMilliseconds(close.PositionOpenTimestamp));
		return new CopyDeal(deal.DealId, deal.PositionId, deal.DealStatus.ToDealStatus(), symbol, deal.TradeSide == ProtoCMTradeSide.Buy ? TradeSide.Buy : TradeSide.Sell,
			deal.FilledVolume / 100M, deal.LotSize / 100M, (decimal)deal.BaseToUsdConversionRate, deal.FilledUsdVolume.ToMoneyFromCents(), (decimal)deal.ExecutionPrice,
			deal.Channel, closeDetail, UnixTimeFormatHelper.GetDateTimeFromMilliseconds(deal.CreateTimestamp),
			deal.ShouldSerializePositionOpenTimestamp() ? UnixTimeFormatHelper.GetDateTimeFromMilliseconds(deal.PositionOpenTimestamp) : null,
			UnixTimeFormatHelper.GetDateTimeFromMilliseconds(deal.ExecutionTimestamp));
	}
}
