/*
 * Shared core of every protection. Subclasses supply the display and price properties plus the two
 * command builders. RemoveProtection and ModifyProtection build a command and hand it to the
 * trading command service, which runs it with a notification. Subclasses raise Updated through
 * RaiseUpdated when their underlying data changes.
 */
using System;
using Mobile.Domain.Promises;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Traders;
using Core.Tools.Extensions;

namespace Mobile.Domain.Protection
{
	public abstract class ProtectionBase : IProtection
	{
		private readonly ITradingCommandService _tradingCommandService;

		protected ProtectionBase(ITradeCommandFactory tradeCommandFactory, ITradingCommandService tradingCommandService)
		{
			TradeCommandFactory = tradeCommandFactory;
			_tradingCommandService = tradingCommandService;
		}

		public abstract string Title { get; }

		public abstract ISymbol Symbol { get; }

		public abstract TradeSide TradeSide { get; }

		public abstract ProtectionType ProtectionType { get; }

		public abstract Size Size { get; }

		public abstract decimal EntryPrice { get; }

		public abstract decimal? ProtectionPrice { get; }

		/// <summary>
		/// True unless a subclass overrides it; the stop-loss protections tie it to their stop-loss
		/// state.
		/// </summary>
		public virtual bool IsRemovable { get; }  = true;

		protected ITradeCommandFactory TradeCommandFactory { get; }

		public void RemoveProtection()
		{
			var command = CreateRemoveProtectionCommand();
			_tradingCommandService.ExecuteCommandWithNotification(command);
		}

		public IPromise<PromiseResult> ModifyProtection(double? newProtectionPrice)
		{
			var command = CreateModifyProtectionCommand(newProtectionPrice);
			_tradingCommandService.ExecuteCommandWithNotification(command);
			// Removal gives the caller nothing to await. Modification returns a promise made from
			// the same command after the service has been given it.
			return command.ToPromise();
		}

		/// <summary>
		/// No-op unless a subclass overrides it.
		/// </summary>
		public virtual void Scroll(double? price)
		{
		}

		protected abstract ITradeCommand CreateRemoveProtectionCommand();

		protected abstract ITradeCommand CreateModifyProtectionCommand(double? newProtectionPrice);

		public event Action Updated;

		protected void RaiseUpdated()
		{
			Updated.Raise();
		}

		public abstract void Dispose();
	}
}
