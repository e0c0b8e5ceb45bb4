using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Mobile.Domain.Deals;

namespace Mobile.Infrastructure.Server.Translators;

/// <summary>
/// Light closing deals of the deal list as domain deals: each is read as the closing deal it
/// stands for (its close details with the net profit as profit, swap and commission) and
/// translated as one, with its symbol and the offsets it closed. Deals that fail are left out.
/// </summary>
[Export(typeof(ILightDealTranslator))]
public sealed class LightDealTranslator : ILightDealTranslator
{
	private readonly IClosingProtoDealToLightDealTranslator _closingProtoDealToLightDealTranslator;

	public LightDealTranslator(IClosingProtoDealToLightDealTranslator closingProtoDealToLightDealTranslator)
	{
		_closingProtoDealToLightDealTranslator = closingProtoDealToLightDealTranslator;
	}

	public async Task<Result<IReadOnlyCollection<IClosingLightDeal>>> TranslateAsync(IEnumerable<ProtoLightClosingDeal> protoObjects,
		IPublicCancellationToken publicCancellationToken)
	{
		var deals = new List<IClosingLightDeal>();
		foreach (var light in protoObjects)
		{
			var detail = light.ClosePositionDetail;
			var protoDeal = new ProtoDeal
			{
				DealId = light.DealId, PositionId = light.PositionId, SymbolId = light.SymbolId, TradeSide = light.TradeSide,
				Volume = light.FilledVolume, FilledVolume = light.FilledVolume, ExecutionPrice = light.ExecutionPrice,
				CreateTimestamp = light.ExecutionTimestamp, ExecutionTimestamp = light.ExecutionTimestamp, DealStatus = ProtoDealStatus.FILLED,
				BaseToUsdConversionRate = light.BaseToUsdConversionRate,
				ClosePositionDetail = new ProtoClosePositionDetail
				{
					EntryPrice = detail.EntryPrice, Profit = detail.Profit, Swap = detail.Swap, Commission = detail.Commission,
					NetProfit = detail.Profit + detail.Swap + detail.Commission, ClosedVolume = detail.ClosedVolume, MoneyDigits = detail.MoneyDigits,
				},
			};
			if (await _closingProtoDealToLightDealTranslator.TranslateAsync(protoDeal, publicCancellationToken) is Ok<IClosingLightDeal> { Value: var deal })
				deals.Add(deal);
		}

		return new Ok<IReadOnlyCollection<IClosingLightDeal>>(deals);
	}
}
