/*
 * Reduced close-position figures implementing ILightClosePositionDetails. It lacks the pocket
 * fields, the partner deposit rate, current equity and the stop-loss method that
 * ClosePositionDetails carries.
 */
using System;
using Mobile.Domain.Sizes;

namespace Mobile.Domain.Deals
{
	public class LightClosePositionDetails : ILightClosePositionDetails
	{
		public LightClosePositionDetails(decimal commission, decimal swap, decimal grossProfit, Size closedSize,
			decimal offsettingRate, decimal quoteToDepositConversionRate,
			decimal followerCommission, decimal partnerCommission,

			decimal? minEquity, decimal? maxEquity, DateTime positionOpenTime, decimal pnlConversionFee)
		{
			MaxEquity = maxEquity;
			PositionOpenTime = positionOpenTime;

			MinEquity = minEquity;
			PartnerCommission = partnerCommission;

			FollowerCommission = followerCommission;

			QuoteToDepositConversionRate = quoteToDepositConversionRate;
			Commission = commission;
			Swap = swap;
			GrossProfit = grossProfit;
			// The offsetting rate is exposed through the interface as EntryPrice.
			EntryPrice = offsettingRate;
			ClosedSize = closedSize;
			PnlConversionFee = pnlConversionFee;
		}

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
		public decimal PnlConversionFee { get; }

		/// <summary>
		/// Unlike the other members, ClosedSize can be reassigned after construction.
		/// </summary>
		public Size ClosedSize { get; set; }
	}
}
