/*
 * Every edit builds a complete replacement object from the current model and sends it through the
 * cloud watchlist service. Creating or removing a list also rewrites the order, but only after the
 * server confirms the list change, and it uses the order known at that moment. Failed updates are
 * only logged; nothing is retried or rolled back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
	/// <summary>
	/// Edits the cloud watchlists and their order. Requests only go to the cloud; the local models change
	/// when the server's create/update/remove events reach CloudWatchlistRepository and the order provider.
	/// Ready while the watchlist repository is ready and a watchlist order is known.
	/// </summary>
	[Export(typeof(IWatchlistManagerService))]
	public class WatchlistManagerService : ReadyStatusProviderBase, IWatchlistManagerService
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(WatchlistManagerService));

		private readonly ICloudWatchlistService _cloudWatchlistService;
		private readonly ICloudWatchlistRepository _cloudWatchlistRepository;
		private readonly ICloudWatchlistOrderProvider _orderProvider;

		public WatchlistManagerService(ICloudWatchlistService cloudWatchlistService,
			ICloudWatchlistRepository cloudWatchlistRepository, ICloudWatchlistOrderProvider orderProvider)
			: base(ThreadKind.System)
		{
			_cloudWatchlistService = cloudWatchlistService;
			_cloudWatchlistRepository = cloudWatchlistRepository;
			_orderProvider = orderProvider;

			_cloudWatchlistRepository.IsReadyChanged += UpdateIsReady;
			_orderProvider.Updated += UpdateIsReady;
			// Also computed once here, in case both sources are already ready before any event
			// fires.
			UpdateIsReady();
		}

		public IPromise<ValuePromiseResult<IDynamicWatchlistModel>> CreateWatchlist(
			string watchListName, string immutableSimplifiedBrokerName, IEnumerable<string> symbols)
		{
			// This key names the new list in the cloud and is appended to the order; the returned
			// promise also receives it.
			var key = Guid.NewGuid().ToString();
			// Each list gets an id of its own (the symbol's watchlists dialog tells the lists apart by it).
			var id = _cloudWatchlistRepository.Watchlists.Select(model => model.Id).DefaultIfEmpty(0).Max() + 1;
			var watchlist = new CIdCloudWatchlist(key, id, watchListName, immutableSimplifiedBrokerName, ToItems(symbols));
			var request = _cloudWatchlistService.CreateWatchList(watchlist);
			request.OnSuccess(_ => UpdateOrder(keys => keys.Add(key)));

			return new CreateWatchlistPromise(request, key, _cloudWatchlistRepository);
		}

		public void RemoveWatchlist(IDynamicWatchlistModel model)
		{
			// On success, the first occurrence of the key is removed from the order; if the key is
			// not there, the order is still resent unchanged.
			_cloudWatchlistService.RemoveWatchList(new CIdCloudObject(model.Key, model.Version)).OnSuccess(_ => UpdateOrder(keys => keys.Remove(model.Key)));
		}

		public void RenameWatchlist(IDynamicWatchlistModel model, string newName)
		{
			Update(model, newName, model.Symbols);
		}

		public void AddSymbolToWatchlist(IDynamicWatchlistModel model, string symbol)
		{
			// A symbol already in the list sends nothing, so this call never puts the same symbol
			// in a list twice.
			if (model.Symbols.Contains(symbol))
			{
				return;
			}

			Update(model, model.Name, model.Symbols.Append(symbol).ToArray());
		}

		public void RemoveSymbolFromWatchlist(IDynamicWatchlistModel model, string symbol)
		{
			if (!model.Symbols.Contains(symbol))
			{
				return;
			}

			Update(model, model.Name, model.Symbols.Where(s => s != symbol).ToArray());
		}

		public void MoveSymbolInWatchlistBefore(IDynamicWatchlistModel model, string symbol, string targetSymbol)
		{
			Move(model, symbol, targetSymbol, 0);
		}

		public void MoveSymbolInWatchlistAfter(IDynamicWatchlistModel model, string symbol, string targetSymbol)
		{
			Move(model, symbol, targetSymbol, 1);
		}

		private void Move(IDynamicWatchlistModel model, string symbol, string targetSymbol, int offset)
		{
			if (symbol == targetSymbol || !model.Symbols.Contains(symbol) || !model.Symbols.Contains(targetSymbol))
			{
				return;
			}

			// The target index is looked up after the moved symbol is taken out. To move A after C
			// in [A, B, C, D]: removing A leaves [B, C, D], C is at index 1, and inserting at 2
			// gives [B, C, A, D].
			var symbols = model.Symbols.Where(s => s != symbol).ToList();
			symbols.Insert(symbols.IndexOf(targetSymbol) + offset, symbol);
			Update(model, model.Name, symbols.ToArray());
		}

		private void Update(IDynamicWatchlistModel model, string name, string[] symbols)
		{
			// The model's version travels with the update, and item ids are renumbered from 0 by
			// position.
			var watchlist = new CIdCloudWatchlist(model.Key, model.Version, model.Id, name, model.BrokerName, ToItems(symbols));
			_cloudWatchlistService.UpdateWatchList(watchlist).Completed += result => LogFailure(result, model.Key);
		}

		private void UpdateOrder(Action<List<string>> change)
		{
			// The order is read when the create or remove succeeds, not when it was requested. If
			// no order is known yet, the change is lost apart from the warning.
			var order = _orderProvider.WatchlistOrder;
			if (order == null)
			{
				_logger.Warn("Watchlist order is not known, order is not updated");
				return;
			}

			var keys = order.ItemKeys.ToList();
			change(keys);
			_cloudWatchlistService.UpdateWatchListOrder(new CIdCloudWatchlistOrder(order.Key, order.Version, order.BrokerName, keys.ToArray()))
				.Completed += result => LogFailure(result, order.Key);
		}

		private static void LogFailure(ServerResult result, string key)
		{
			if (!result.Succeed)
			{
				_logger.Warn($"Cloud request for {key} failed: {result.Error?.ErrorCode}");
			}
		}

		private static CIdCloudWatchlistItem[] ToItems(IEnumerable<string> symbols)
			=> symbols.Select((symbol, index) => new CIdCloudWatchlistItem(index, symbol)).ToArray();

		private void UpdateIsReady()
		{
			// Both conditions are required, because create and remove need a known order to
			// rewrite.
			IsReady = _cloudWatchlistRepository.IsReady && _orderProvider.WatchlistOrder != null;
		}

		public void Dispose()
		{
			_cloudWatchlistRepository.IsReadyChanged -= UpdateIsReady;
			_orderProvider.Updated -= UpdateIsReady;
		}
	}
}
