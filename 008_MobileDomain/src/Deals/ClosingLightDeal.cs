/*
 * Closing deal that also carries the offsets it matched and an execution price. The position's
 * opening time is taken from the earliest offset, which is chosen once in the constructor.
 */
using System;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using System.Linq;

namespace Mobile.Domain.Deals
{
	public class ClosingLightDeal : BaseDeal, IClosingLightDeal
	{
		/// <summary>
		/// Set by CalculateFirstOffset during construction and not changed afterwards.
		/// </summary>
		private IClosingDealOffset _firstOffset;

		public ClosingLightDeal(long id, long? priceSnapshotId, long positionId, long orderId, ISymbol symbol,
			DealStatus dealStatus, TradeSide tradeSide,
			DealType dealType, DateTime executionTime, DateTime createTime,
			IProfitCalculationService profitCalculationService, ILightClosePositionDetails closePositionDetails,
			decimal? balance, bool? isMirroringCommissionInner,
			IClosingDealOffset[] dealOffsets, decimal? executionPrice, decimal baseToUsdConversionRate)
			: base(id, priceSnapshotId, positionId, orderId, symbol, dealStatus, tradeSide, dealType, executionTime,
				createTime, profitCalculationService, closePositionDetails, balance, isMirroringCommissionInner, baseToUsdConversionRate)
		{
			Offsets = dealOffsets;
			ExecutionPrice = executionPrice;
			CalculateFirstOffset();
		}

		/// <summary>
		/// The execution time of the earliest-executed offset.
		/// </summary>
		public DateTime PositionOpenTime => _firstOffset.ExecutionTime;

		public IClosingDealOffset[] Offsets { get; }
		
		public decimal? ExecutionPrice { get; }

		private void CalculateFirstOffset()
		{
			// Needs at least one offset, since an empty array makes First throw. A single offset
			// is used directly without sorting; when times tie, the first offset in array order
			// wins because OrderBy is stable.
			_firstOffset = Offsets.Length == 1 ? Offsets[0] : Offsets.OrderBy(offset => offset.ExecutionTime).First();
		}
	}
}
