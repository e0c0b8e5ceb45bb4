/*
 * Tracks which stored symbols are subscribed to quotes. Subscribe sends one request for the
 * eligible symbols. IsSubscribed becomes true when the subscription response lists a symbol, or
 * when any quote change arrives for it. Both handlers look symbols up with GetByName, so a message
 * naming an unregistered symbol throws.
 */
using System;
using System.Linq;
using Mobile.AlgoModel.Dispatchers;
using Mobile.AlgoModel.Messages;
using Mobile.AlgoModel.Messages.SymbolsApi;

namespace Mobile.AlgoModel.SymbolsApi.Small
{
	public class SmallSymbolSubscriptionController : ISmallSymbolSubscriptionController
	{
		private readonly IMessageExchanger _messageHandlingStrategy;
		private readonly ISmallSymbolStorage _symbolStorage;

		public SmallSymbolSubscriptionController(
			ISmallSymbolStorage symbolStorage,
			IMessageExchanger messageHandlingStrategy)
		{
			_messageHandlingStrategy = messageHandlingStrategy;
			_symbolStorage = symbolStorage;

			_messageHandlingStrategy.Subscribe<UpdatedSymbolSubscriptionsDataMessage>(OnSubscriptionsUpdated);
			_messageHandlingStrategy.Subscribe<ChangedSymbolQuotesDataMessage>(OnSymbolQuotesChanged);
		}

		public void Subscribe(params ISmallSymbol[] symbols)
		{
			// A symbol is requested only if it is non-null, already has Info loaded, and is not
			// yet subscribed. Symbols whose info has not arrived are therefore left out.
			var needUpdateSymbolNames = symbols
				.Where(symbol => symbol?.Info != null && !symbol.IsSubscribed)
				.Select(symbol => symbol.Name)
				.ToArray();

			if (needUpdateSymbolNames.Length == 0)
			{
				return;
			}

			_messageHandlingStrategy.SendMessageWithResponse<UpdateSymbolSubscriptionsMessage, UpdatedSymbolSubscriptionsDataMessage>(
				new UpdateSymbolSubscriptionsMessage(needUpdateSymbolNames), null);
		}

		/// <summary>
		/// A quote arriving for a symbol proves it is subscribed, even without the response
		/// message.
		/// </summary>
		private void OnSymbolQuotesChanged(ChangedSymbolQuotesDataMessage message)
		{
			var symbol = _symbolStorage.GetByName(message.SymbolQuote.SymbolName);
			symbol.IsSubscribed = true;
		}

		private void OnSubscriptionsUpdated(UpdatedSymbolSubscriptionsDataMessage message)
		{
			foreach (var messageSymbolQuote in message.SymbolQuotes)
			{
				var symbol = _symbolStorage.GetByName(messageSymbolQuote.SymbolName);
				symbol.IsSubscribed = true;
			}
		}

		public void Dispose()
		{
			_messageHandlingStrategy.Unsubscribe<UpdatedSymbolSubscriptionsDataMessage>(OnSubscriptionsUpdated);
			_messageHandlingStrategy.Unsubscribe<ChangedSymbolQuotesDataMessage>(OnSymbolQuotesChanged);
		}
	}
}
