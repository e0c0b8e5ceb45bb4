/*
 * Loads symbol info on request and stores it on the symbols held in the shared storage. Load sends
 * one request listing every symbol that still needs info. The response comes back as
 * LoadedSymbolInfosDataMessage, which the constructor's subscription routes to
 * OnLoadSymbolSettings.
 */
using System;
using System.Linq;
using Mobile.AlgoModel.Dispatchers;
using Mobile.AlgoModel.Messages;
using Mobile.AlgoModel.Messages.SymbolsApi;
using Mobile.Indicators.SymbolsAPI;
using SymbolInfo = Mobile.Indicators.SymbolsAPI.SymbolInfo;

namespace Mobile.AlgoModel.SymbolsApi.Small
{
	public class SmallSymbolInfoController : ISmallSymbolInfoController
	{
		private readonly IMessageExchanger _messageHandlingStrategy;
		private readonly ISmallSymbolStorage _symbolStorage;

		public SmallSymbolInfoController(
			ISmallSymbolStorage symbolStorage,
			IMessageExchanger messageHandlingStrategy)
		{
			_symbolStorage = symbolStorage;
			_messageHandlingStrategy = messageHandlingStrategy;

			_messageHandlingStrategy.Subscribe<LoadedSymbolInfosDataMessage>(OnLoadSymbolSettings);
		}

		public void Load(params string[] symbolNames)
		{
			// Names that are not in the storage are dropped, as are symbols whose Info is already
			// set. For example, Load("A", "B"), where A already has info and B is unregistered,
			// produces an empty array, and nothing is sent.
			var needUpdateSymbolNames = symbolNames
				.Select(_symbolStorage.FindByName)
				.Where(symbol => symbol != null && symbol.Info == null)
				.Select(symbol => symbol.Name)
				.ToArray();

			if (needUpdateSymbolNames.Length == 0)
			{
				return;
			}

			_messageHandlingStrategy.SendMessageWithResponse<LoadSymbolInfosMessage, LoadedSymbolInfosDataMessage>(
				new LoadSymbolInfosMessage
				{
					SymbolNames = needUpdateSymbolNames
				}, null);
		}

		private void OnLoadSymbolSettings(LoadedSymbolInfosDataMessage message)
		{
			foreach (var messageSymbolInfo in message.SymbolInfos)
			{
				// GetByName throws if the response names a symbol that is not registered in this
				// storage.
				var symbol = _symbolStorage.GetByName(messageSymbolInfo.Name);
				symbol.Info = Translate(messageSymbolInfo);
			}
		}

		private SymbolInfo Translate(SymbolInfoData infoData)
		{
			return new SmallSymbolInfo(infoData.Name, infoData.PipSize, infoData.Digits);
		}

		public void Dispose()
		{
			_messageHandlingStrategy.Unsubscribe<LoadedSymbolInfosDataMessage>(OnLoadSymbolSettings);
		}
	}
}
