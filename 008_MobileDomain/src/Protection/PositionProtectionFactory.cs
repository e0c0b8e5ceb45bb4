/*
 * Creates position protections on demand, passing each one the injected command factory and
 * command service. Every call returns a new object that subscribes to the position's Updated
 * event, so the caller must dispose it when done.
 */
using System;
using Core.Container;
using Mobile.Domain.Protection.StopLoss;
using Mobile.Domain.Protection.LanmeTor;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Protection
{
	[Export(InstanceKind.Transient, typeof(IPositionProtectionFactory))]
	public class PositionProtectionFactory : IPositionProtectionFactory
	{
		private readonly ITradeCommandFactory _tradeCommandFactory;
		private readonly ITradingCommandService _tradingCommandService;
		/// <summary>
		/// Only stop-loss protections receive this. Each calls it with the position's symbol to get
		/// the state source that decides IsRemovable.
		/// </summary>
		private readonly Func<ISymbol, IStopLossStateValueSource> _stopLossStateValueSourceFactory;

		public PositionProtectionFactory(ITradeCommandFactory tradeCommandFactory, ITradingCommandService tradingCommandService, Func<ISymbol, IStopLossStateValueSource> stopLossStateValueSourceFactory)
		{
			_tradeCommandFactory = tradeCommandFactory;
			_tradingCommandService = tradingCommandService;
			_stopLossStateValueSourceFactory = stopLossStateValueSourceFactory;
		}

		public IPositionProtection CreateStopLossProtection(IPosition position)
		{
			return new StopLossPositionProtection(position, _tradeCommandFactory, _tradingCommandService, _stopLossStateValueSourceFactory);
		}

		public IPositionProtection CreateLanmeTorProtection(IPosition position)
		{
			// The LanmeTor protection needs no stop-loss state, so it gets just the two shared
			// services.
			return new LanmeTorPositionProtection(position, _tradeCommandFactory, _tradingCommandService);
		}
	}
}
