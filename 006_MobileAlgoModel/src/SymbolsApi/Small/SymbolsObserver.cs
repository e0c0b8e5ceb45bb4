/*
 * Turns each quote-change message from the dispatcher into a QuotesUpdated event that carries the
 * changed symbol's name.
 */
using System;
using Mobile.AlgoModel.Dispatchers;
using Mobile.AlgoModel.Messages.SymbolsApi;
using Core.Tools.Extensions;

namespace Mobile.AlgoModel.SymbolsApi.Small
{
	public class SymbolsObserver : ISymbolsObserver
	{
		public event Action<string> QuotesUpdated;

		public SymbolsObserver(IMessageDispatcher messageDispatcher)
		{
			messageDispatcher.Subscribe<ChangedSymbolQuotesDataMessage>(OnUpdateBidAskMessage);
		}

		private void OnUpdateBidAskMessage(ChangedSymbolQuotesDataMessage message)
		{
			QuotesUpdated.Raise(message.SymbolQuote.SymbolName);
		}
	}
}
