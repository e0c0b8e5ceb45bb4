/*
 * Holds the state shared by executed deals: identifiers, symbol, side, status and timestamps, plus
 * closing figures taken from optional close-position details. When details are present, the
 * constructor copies commissions, swap, gross profit, closed size and entry price, then asks the
 * profit calculation service for net profit. Without details, only zero commissions are set.
 * Position impact is derived last, from the deal status and whether details exist.
 */
using System;
using System.Diagnostics;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Deals
{
	[DebuggerDisplay("DID{Id}")]
	public abstract class BaseDeal
	{
		protected BaseDeal(long id, long? priceSnapshotId, long positionId, long orderId, ISymbol symbol, DealStatus dealStatus,
			TradeSide tradeSide, DealType dealType, DateTime executionTime, DateTime createTime, IProfitCalculationService profitCalculationService,
			ILightClosePositionDetails? closePositionDetails, decimal? balance, bool? isMirroringCommissionInner, decimal baseToUsdConversionRate)
		{
			Id = id;
			CreateTime = createTime;
			ExecutionTimeUtc = executionTime;
			DealType = dealType;
			TradeSide = tradeSide;
			DealStatus = dealStatus;
			Symbol = symbol;
			OrderId = orderId;
			PositionId = positionId;
			DepthSnapshotId = priceSnapshotId;
			Balance = balance;
			BaseToUsdConversionRate = baseToUsdConversionRate;
			

			// When no details are given, the closing fields and NetProfit keep their defaults
			// (zero or null).
			if (closePositionDetails != null)
			{
				Commissions = new Commissions(closePositionDetails.Commission, closePositionDetails.PartnerCommission, closePositionDetails.FollowerCommission, isMirroringCommissionInner);
				PnlConversionFee = closePositionDetails.PnlConversionFee;
				ClosedSize = closePositionDetails.ClosedSize;
				EntryPrice = closePositionDetails.EntryPrice;
				GrossProfit = closePositionDetails.GrossProfit;
				Swap = closePositionDetails.Swap;
				// This call must come after Commissions, GrossProfit, Swap and PnlConversionFee
				// are assigned, because it reads those properties.
				NetProfit = profitCalculationService.CalculateNetProfit(GrossProfit, Swap, Commissions, PnlConversionFee);
			}
			else
			{
				// Zero commissions with a null mirroring flag; isMirroringCommissionInner is not
				// used on this path.
				Commissions = new Commissions(0m, 0m, 0m, null);
			}
			PositionImpact = CalculatePositionImpact(closePositionDetails);
		}

		/// <summary>
		/// Filled or partially filled deals that have details close a position, and those without
		/// details open one; any other status yields null. Example: PartiallyFilled with null
		/// details gives Opening.
		/// </summary>
		private PositionImpact? CalculatePositionImpact(ILightClosePositionDetails? closePositionDetails)
		{
			switch (DealStatus)
			{
				case DealStatus.Filled:
				case DealStatus.PartiallyFilled:
					return closePositionDetails == null ? Deals.PositionImpact.Opening : Deals.PositionImpact.Closing;
				default:
					return null;
			}
		}

		public decimal PnlConversionFee { get; }
		public long? DepthSnapshotId { get; }

		public decimal GrossProfit { get; }

		public Commissions Commissions { get; }

		public decimal Swap { get; }

		public long PositionId { get; }

		public long OrderId { get; }

		public Size ClosedSize { get; }

		public decimal NetProfit { get; }

		public ISymbol Symbol { get; }

		public DealStatus DealStatus { get; }

		public TradeSide TradeSide { get; }

		public DealType DealType { get; }

		public PositionImpact? PositionImpact { get; }

		public DateTime ExecutionTimeUtc { get; }

		public DateTime CreateTime { get; }

		public long Id { get; }

		public decimal? EntryPrice { get; }
		public decimal? Balance { get; }
		public decimal BaseToUsdConversionRate { get; }
	}
}
