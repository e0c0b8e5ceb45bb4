/*
 * Presents an open position's stop loss as a protection. Removability comes from a per-symbol
 * stop-loss state source, created for the position's symbol and evaluated eagerly on the main
 * thread; its invalidations raise Updated. Both commands send a ModifyPositionCommand with the
 * position's current LanmeTor, so only the stop loss changes.
 */
using System;
using Core.Tools.Threading;
using Mobile.LocalizedStrings;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Protection.StopLoss
{
	public class StopLossPositionProtection : PositionProtectionBase, IStopLossPositionProtection
	{
		private readonly IEagerValueSource<Mobile.Domain.Protection.StopLoss.StopLossState> _stopLossStateValueSource;

		public StopLossPositionProtection(IPosition position, ITradeCommandFactory tradeCommandFactory, ITradingCommandService tradingCommandService, Func<ISymbol, IStopLossStateValueSource> stopLossStateValueSourceFactory)
			: base(position, tradeCommandFactory, tradingCommandService)
		{
			// The state source is owned by this instance and disposed in Dispose.
			_stopLossStateValueSource = stopLossStateValueSourceFactory(position.Symbol).AsEager(ThreadKind.Main);
			_stopLossStateValueSource.Invalidated += OnStopLossStateValueInvalidated;
		}

		public bool IsGuaranteed => Position.IsGuaranteedStopLoss;

		public override string Title
		{
			get
			{
				// Trailing takes precedence over guaranteed when choosing the title.
				return Position.IsStopLossTrailing
					? MobileStrings.TSL
					: Position.IsGuaranteedStopLoss
						? MobileStrings.GSL
						: MobileStrings.SL;
			}
		}

		public override ProtectionType ProtectionType => ProtectionType.StopLoss;

		public override decimal? ProtectionPrice => Position.StopLoss;

		/// <summary>
		/// Only the FullAccess state allows removal.
		/// </summary>
		public override bool IsRemovable => _stopLossStateValueSource.Value == StopLossState.FullAccess;

		private void OnStopLossStateValueInvalidated()
		{
			RaiseUpdated();
		}

		protected override ITradeCommand CreateRemoveProtectionCommand()
		{
			// A null stop loss clears it, and the position's LanmeTor is passed as is.
			return TradeCommandFactory.ModifyPositionCommand(Position, null, Position.LanmeTor);
		}

		protected override ITradeCommand CreateModifyProtectionCommand(double? newProtectionPrice)
		{
			// A missing trigger method becomes the enum's default value. The trailing and
			// guaranteed flags are copied from the position.
			var stopLoss = AbsoluteStopLoss.TryCreate(newProtectionPrice is { } price ? (decimal?)price : null, Position.StopLossTriggerMethod.GetValueOrDefault(), Position.IsStopLossTrailing, Position.IsGuaranteedStopLoss);
			return TradeCommandFactory.ModifyPositionCommand(Position, stopLoss, Position.LanmeTor);
		}

		public override void Dispose()
		{
			// The handler is detached before the source is disposed. base.Dispose then detaches
			// from the position's Updated event.
			_stopLossStateValueSource.Invalidated -= OnStopLossStateValueInvalidated;
			_stopLossStateValueSource.Dispose();

			base.Dispose();
		}
	}
}
