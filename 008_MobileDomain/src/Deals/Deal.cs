/*
 * Full deal model built on BaseDeal that adds requested and filled volumes, sizes, labels,
 * channels and conversion figures. The constructor derives sizes either from a stake or from
 * volume and lot size. A depth snapshot can be attached later through UpdateDepthSnapshot, which
 * sets a spot rate and then raises DepthSnapshotReceived. Opening and closing sides are computed
 * from the position impact that the base sets.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Core.Tools.Extensions;
using Mobile.Domain.Extensions;
using Mobile.Domain.PriceSnapshot;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Deals
{
	[DebuggerDisplay("DID{Id}")]
	public class Deal : BaseDeal, IDeal
	{
		private IDepthSnapshot _depthSnapshot;

		public Deal(long id, long? priceSnapshotId, long positionId, long orderId, decimal filledVolume,
			decimal requestedVolume, string label, string comment, string channel,
			ISymbol symbol, DealStatus dealStatus, TradeSide tradeSide, DealType dealType,
			DateTime executionTime, DateTime createTime, IProfitCalculationService profitCalculationService,
			decimal? executionPrice, ClosePositionDetails? closePositionDetails, decimal? balance,
			decimal baseToUsdConversionRate, bool? isMirroringCommissionInner, decimal? stake, decimal lotSize,
			decimal? marginRate, IReadOnlyCollection<AdditionalChannel> additionalChannel)
			: base(id, priceSnapshotId, positionId, orderId, symbol, dealStatus, tradeSide, dealType,
				executionTime, createTime, profitCalculationService, closePositionDetails, balance, isMirroringCommissionInner, baseToUsdConversionRate)
		{
			PositionOpenTime = closePositionDetails?.PositionOpenTime;
			Stake = stake;
			ClosePositionDetails = closePositionDetails;
			IsMirroringCommissionInner = isMirroringCommissionInner;
			LotSize = lotSize;
			Channel = channel;
			Label = label;
			Comment = comment;
			AdditionalChannels = additionalChannel;
			MarginRate = marginRate;
			RequestedVolume = requestedVolume;
			FilledVolume = filledVolume;
			// USD volume is the filled volume times the base-to-USD rate, e.g. 10000 × 1.1 =
			// 11000.
			FilledUsdVolume = filledVolume * BaseToUsdConversionRate;
			ExecutionPrice = executionPrice.ToQuote(symbol.DigitsInfo);
			// A stake takes precedence over volume; without one, the size comes from the volume
			// and the lot size.
			RequestedSize = stake.HasValue ? Size.FromStake(stake.Value) : Size.FromVolume(requestedVolume, lotSize);
			// With a stake, the filled size is the whole stake once any volume has filled, and
			// zero otherwise. For example, a stake of 50 with filled volume 0 gives a zero stake
			// size.
			FilledSize = stake.HasValue
				? Size.FromStake(filledVolume > 0 ? stake.Value : 0m)
				: Size.FromVolume(filledVolume, lotSize);
			
			// For deals without close details, the closed volumes, equity range and conversion
			// rate stay at zero or null.
			if (closePositionDetails != null)
			{
				ClosedVolume = closePositionDetails.ClosedSize.Volume;
				ClosedUsdVolume = ClosedVolume * BaseToUsdConversionRate;
				MinEquity = closePositionDetails.MinEquity;
				MaxEquity = closePositionDetails.MaxEquity;
				QuoteToDepositConversionRate = closePositionDetails.QuoteToDepositConversionRate;
			}
			
		}

		/// <summary>
		/// A null impact arises only when the status is neither Filled nor PartiallyFilled.
		/// </summary>
		private bool IsWithError => PositionImpact == null;

		public DateTime? PositionOpenTime { get; }
		public Size RequestedSize { get; }
		/// <summary>
		/// The size still open after this deal: filled minus closed when a closed size exists.
		/// </summary>
		public Size OpeningSize => ClosedSize != null ? FilledSize - ClosedSize : FilledSize;
		public Size FilledSize { get; }
		public decimal? Stake { get; }
		public decimal? SpotRate { get; private set; }

		public void UpdateDepthSnapshot(IDepthSnapshot depthSnapshot)
		{
			// Buy deals take the lowest non-null ask and sell deals the highest non-null bid. When
			// that side has no values, SpotRate keeps its previous value.
			var depthSnapshotEntryCollection = depthSnapshot.Depthes;

			if (TradeSide == TradeSide.Buy)
			{
				var items = depthSnapshotEntryCollection
					.Where(x => x.Ask != null).ToArray();

				if (items.Any())
					SpotRate = items.Min(x => x.Ask.Value);
			}
			else
			{
				var items = depthSnapshotEntryCollection
					.Where(x => x.Bid != null).ToArray();

				if (items.Any())
					SpotRate = items.Max(x => x.Bid.Value);
			}

			// Assigned after SpotRate, so handlers of DepthSnapshotReceived see both values
			// already updated.
			DepthSnapshot = depthSnapshot;
		}

		public IDepthSnapshot DepthSnapshot
		{
			get => _depthSnapshot;
			private set
			{
				_depthSnapshot = value;
				DepthSnapshotReceived.Raise();
			}
		}

		public event Action DepthSnapshotReceived;

		/// <summary>
		/// Errored or opening deals report their own side, while closing deals report the opposite
		/// side; for example, a closing Sell yields Buy.
		/// </summary>
		public TradeSide OpeningTradeSide => IsWithError || PositionImpact == Deals.PositionImpact.Opening
			? TradeSide
			: InvertTradeSide;

		/// <summary>
		/// Null for opening deals; errored deals still report their own side.
		/// </summary>
		public TradeSide? ClosingTradeSide =>
			PositionImpact == Deals.PositionImpact.Opening ? default(TradeSide?) : TradeSide;

		public ILightClosePositionDetails ClosePositionDetails { get; }

		private Mobile.Domain.Traders.TradeSide InvertTradeSide => TradeSide == TradeSide.Buy
			? TradeSide.Sell
			: TradeSide.Buy;
		public bool? IsMirroringCommissionInner { get; }
		public decimal LotSize { get; }
		public string Label { get; }
		public string Comment { get; }
		public string Channel { get; }
		public IReadOnlyCollection<AdditionalChannel> AdditionalChannels { get; }
		public decimal? MinEquity { get; }
		public decimal? MaxEquity { get; }
		public decimal ClosedUsdVolume { get; }
		public decimal FilledUsdVolume { get; }
		/// <summary>
		/// The only publicly settable member; the constructor does not set it.
		/// </summary>
		public Commissions UnrealizedCommission { get; set; }
		public decimal? MarginRate { get; }
		public decimal QuoteToDepositConversionRate { get; }
		public decimal FilledVolume { get; }
		public decimal ClosedVolume { get; }
		public decimal RequestedVolume { get; }
		public Quote? ExecutionPrice { get;  }
	}
}
