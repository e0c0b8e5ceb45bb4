using System.Collections.Concurrent;
using System.Threading;
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;

namespace Mobile.Infrastructure.Server.Symbol
{
	/// <summary>
	/// A symbol's leverage: the account's leverage, and the symbol's dynamic leverage (its tiers) when the symbol names
	/// one. Dynamic leverages are asked of the trading server once per id and kept; a failed request fails the promise and
	/// is asked again next time. Ready while the communicator and the account info are.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(IDynamicLeverageRepository))]
	public class DynamicLeverageRepository : ReadyStatusWrapper, IDynamicLeverageRepository
	{
		private readonly ConcurrentDictionary<long, IDynamicLeverage> _leverages = new ConcurrentDictionary<long, IDynamicLeverage>();
		private readonly IServerCommunicator _serverCommunicator;
		private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;
		private readonly IDynamicLeverageTranslator _dynamicLeverageTranslator;

		public DynamicLeverageRepository(IServerCommunicator serverCommunicator,
			ITradingAccountInfoRepository tradingAccountInfoRepository,
			IDynamicLeverageTranslator dynamicLeverageTranslator)
			: base(serverCommunicator, tradingAccountInfoRepository)
		{
			_serverCommunicator = serverCommunicator;
			_tradingAccountInfoRepository = tradingAccountInfoRepository;
			_dynamicLeverageTranslator = dynamicLeverageTranslator;
		}

		public IPromise<DynamicLeveragePromiseResult> GetLeverageBySymbolModelAsync(ISymbol symbolModel)
		{
			var promise = new Promise<DynamicLeveragePromiseResult>(CancellationToken.None);
			var accountLeverage = _tradingAccountInfoRepository.TradingAccountInfo?.Leverage ?? 0m;
			if (symbolModel.LeverageId is not { } leverageId)
			{
				promise.RaiseCompleted(new DynamicLeveragePromiseResult(true, accountLeverage, null));
				return promise;
			}

			if (_leverages.TryGetValue(leverageId, out var known))
			{
				promise.RaiseCompleted(new DynamicLeveragePromiseResult(true, accountLeverage, known));
				return promise;
			}

			_serverCommunicator.SendRequestAsPromise(new ProtoGetDynamicLeverageByIDReq { LeverageId = leverageId })
				.OnCompleted(result =>
				{
					var leverage = result.Succeed
						? _dynamicLeverageTranslator.Translate(result.Response as ProtoGetDynamicLeverageByIDRes)
						: null;
					if (leverage == null)
					{
						promise.RaiseCompleted(DynamicLeveragePromiseResult.CreateFailed());
						return;
					}

					_leverages[leverageId] = leverage;
					promise.RaiseCompleted(new DynamicLeveragePromiseResult(true, accountLeverage, leverage));
				});
			return promise;
		}
	}
}
