/*
 * Wraps a closing deal and the offsets of the opening deals it closed into a ClosingLightDeal. It
 * copies the deal's fields and passes along the profit calculation service.
 */
using Mobile.Domain.Deals;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade.Calculations;
using Core.Container;

namespace Mobile.Infrastructure.Server.Translators;

[Export(typeof(IClosingDealToLightDealTranslator))]
public class ClosingDealToLightDealTranslator : IClosingDealToLightDealTranslator
{
	private readonly IProfitCalculationService _profitCalculationService;

	public ClosingDealToLightDealTranslator(IProfitCalculationService profitCalculationService, IPipsCalculationService pipsCalculationService)
	{
		_profitCalculationService = profitCalculationService;
	}

	public IClosingLightDeal? ToClosingLightDeal(IDeal closingDeal, IClosingDealOffset[]? openingDealOffsets)
	{
		// With no opening-deal offsets null is returned, which
		// ClosingProtoDealToLightDealTranslator turns into an Error.
		if (openingDealOffsets == null || openingDealOffsets.Length == 0)
		{
			return null;
		}
		// ExecutionPrice may be absent, in which case a null price is passed on.
		return new ClosingLightDeal(closingDeal.Id, closingDeal.DepthSnapshotId, closingDeal.PositionId, closingDeal.OrderId, closingDeal.Symbol, closingDeal.DealStatus, closingDeal.TradeSide, closingDeal.DealType, closingDeal.ExecutionTimeUtc, closingDeal.CreateTime, _profitCalculationService, closingDeal.ClosePositionDetails, closingDeal.Balance, closingDeal.IsMirroringCommissionInner, openingDealOffsets, closingDeal.ExecutionPrice?.Value, closingDeal.BaseToUsdConversionRate);
	}
}
