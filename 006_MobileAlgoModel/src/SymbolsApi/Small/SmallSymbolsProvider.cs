/*
 * Builds the per-indicator symbol storage and its two controllers, then loads the base symbol. The
 * controllers are created before LoadBaseSymbol, so their response subscriptions exist before any
 * request is sent.
 */
using Mobile.Indicators.SymbolsAPI;

namespace Mobile.AlgoModel.SymbolsApi.Small
{
	public class SmallSymbolsProvider : ISmallSymbolsProvider
	{
		private readonly ISmallSymbolInfoController _smallSymbolInfoController;
		private readonly ISmallSymbolStorage _smallSymbolStorage;
		private readonly ISmallSymbolSubscriptionController _smallSymbolSubscriptionController;

		public SmallSymbolsProvider(
			string baseSymbolName,
			ISmallSymbolControllerFactory symbolControllerFactory,
			ISmallSymbolFactory symbolFactory)
		{
			_smallSymbolStorage = new SmallSymbolStorage(symbolFactory);
			_smallSymbolSubscriptionController = symbolControllerFactory.CreateSubscriptionController(_smallSymbolStorage);
			_smallSymbolInfoController = symbolControllerFactory.CreateInfoController(_smallSymbolStorage);

			LoadBaseSymbol(baseSymbolName);
		}

		public SymbolInfo GetSymbol(string symbolName)
		{
			// Throws for names that were never registered here.
			return _smallSymbolStorage.GetByName(symbolName);
		}

		public ISmallSymbol LoadBaseSymbol(string symbolName)
		{
			// Registers the symbol only if it is absent. Load and Subscribe each skip work that is
			// already done, so calling this again for the same name sends nothing new.
			var symbol = _smallSymbolStorage.FindByName(symbolName) ?? _smallSymbolStorage.Register(symbolName);
			_smallSymbolInfoController.Load(symbolName);
			_smallSymbolSubscriptionController.Subscribe(symbol);

			return symbol;
		}

		public void Dispose()
		{
			// Only the controllers' message subscriptions are released; the storage has nothing to
			// dispose.
			_smallSymbolSubscriptionController.Dispose();
			_smallSymbolInfoController.Dispose();
		}
	}
}
