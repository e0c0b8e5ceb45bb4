/*
 * Immutable full set of figures describing how a position was closed: commissions split by party,
 * swap, gross profit, closed size, entry price, conversion rates, equity range, stop-loss trigger
 * method and open time. It implements ILightClosePositionDetails, so BaseDeal reads its closing
 * figures from it. Deal also takes the open time, equity range and conversion rate from it.
 */
using System;
using Mobile.Domain.Sizes;
using Mobile.Domain.Trading.Protection;

namespace Mobile.Domain.Deals
{
	public class ClosePositionDetails : ILightClosePositionDetails
	{
		/// <summary>
		/// Pocket markup, pocket commission, the equity values and the stop-loss trigger method are
		/// nullable and stored as given; no value is checked or derived here.
		/// </summary>
		public ClosePositionDetails(decimal commission, decimal swap, decimal grossProfit, Size closedSize, decimal entryPrice,
			decimal quoteToDepositConversionRate, decimal? pocketMarkup,
			decimal? pocketCommission, decimal followerCommission, decimal partnerCommission, decimal depositToPartnerDepositRate,
			decimal? equity, decimal? minEquity, decimal? maxEquity, OrderTriggerMethod? stopLossTriggerMethod, 
			DateTime positionOpenTime, decimal pnlConversionFee)
		{
			MaxEquity = maxEquity;
			StopLossTriggerMethod = stopLossTriggerMethod;
			PositionOpenTime = positionOpenTime;
			PnlConversionFee = pnlConversionFee;
			MinEquity = minEquity;
			Equity = equity;
			PartnerCommission = partnerCommission;
			DepositToPartnerDepositRate = depositToPartnerDepositRate;
			FollowerCommission = followerCommission;
			QuoteToDepositConversionRate = quoteToDepositConversionRate;
			PocketMarkup = pocketMarkup;
			PocketCommission = pocketCommission;
			Commission = commission;
			Swap = swap;
			GrossProfit = grossProfit;
			EntryPrice = entryPrice;
			ClosedSize = closedSize;
			
		}

		public decimal? PocketMarkup { get; }

		public decimal? PocketCommission { get; }
		
		public decimal DepositToPartnerDepositRate { get; }

		public decimal? Equity { get; }

		/// <summary>
		/// Null when no trigger method was supplied.
		/// </summary>
		public OrderTriggerMethod? StopLossTriggerMethod { get; }

		public decimal Commission { get; }

		public decimal FollowerCommission { get; }

		public decimal GrossProfit { get; }

		public decimal EntryPrice { get; }

		public decimal Swap { get; }

		public decimal QuoteToDepositConversionRate { get; }

		public decimal PartnerCommission { get; }

		public decimal? MinEquity { get; }

		public decimal? MaxEquity { get; }

		public DateTime PositionOpenTime { get; }

		public Size ClosedSize { get; }
		public decimal PnlConversionFee { get; }
	}
}
