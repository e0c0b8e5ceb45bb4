/*
 * Keeps the introduced traders of the current partner, sends rebate-rate changes to the server and
 * applies server-pushed rebate updates to loaded items. Loading goes through the base class with
 * the widest time range. UpdateRebate only reports the server's answer; the local item changes
 * only when the matching rebate event arrives.
 */
using System.Linq;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Time;
using Mobile.Connection;
using Mobile.Connection.Requesters;
using Mobile.Connection.Translators;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Partner;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Infrastructure.Server.Partners.IntroducedTraders
{
	[Export(typeof(IIntroducedTradersRepository))]
	public class IntroducedTradersRepository : CustomRangeRepositoryBase<IntroducedTrader>, IIntroducedTradersRepository
	{
		private readonly IServerCommunicator _serverCommunicator;
		private readonly IServerErrorTranslator _serverErrorTranslator;

		public IntroducedTradersRepository(ISystemReadyMonitor systemReadyMonitor, IServerCommunicator serverCommunicator, IChunkyItemsSourceSource<IntroducedTrader> chunkyItemsSourceSource, IServerErrorTranslator serverErrorTranslator, IRepositoryItemsCollectionFactory repositoryItemsCollectionFactory) : base(systemReadyMonitor, chunkyItemsSourceSource, repositoryItemsCollectionFactory)
		{
			_serverCommunicator = serverCommunicator;
			_serverErrorTranslator = serverErrorTranslator;
            // Registered at construction, so rebate events are handled from then on, even before
            // any items are loaded.
            _serverCommunicator.RegisterCallback<ProtoRebateRateUpdatedEvent>(OnRebateUpdated);
		}

		public void RequestItems()
		{
			// Passing the Min and Max bounds asks for every trader, with no time filtering.
			DoRequestItems(UnixTimeFormatHelper.Min, UnixTimeFormatHelper.Max);
		}

		public IPromise<ServerResult> UpdateRebate(IntroducedTrader trader, int newRebate)
		{
            var request = new ProtoUpdateRebateRateReq
            {
                TraderId = trader.Id,
                RebateRate = newRebate
            };

			// The server promise is adapted to a ServerResult: on failure it holds false with the
			// translated error, and on success it holds true with no error.
			var result = new Promise<ServerResult>();

			_serverCommunicator.SendRequestAsPromise(request)
				.OnFailure(response =>
				{
					var value = new ServerResult(false, _serverErrorTranslator.Translate(response));
					result.RaiseCompleted(value);
				})
				.OnSuccess(response =>
				{
					var value = new ServerResult(true, null);
					result.RaiseCompleted(value);
				});

			return result;
		}

        private void OnRebateUpdated(ProtoRebateRateUpdatedEvent obj, string cmdId)
        {
            // Matches the first loaded trader with the event's id; if that trader is not loaded
            // yet, the event is ignored and nothing is stored for later.
            var trader = Items.FirstOrDefault(trader => trader.Id == obj.TraderId);
            trader?.UpdateRebate(obj.RebateRate);
        }
	}
}
