using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Connection.CId.HubCloudRequestCreator;
using Mobile.Infrastructure.Server.Connection.CId.Translators;
using Core.Protobuf.CId.Messages;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
	/// <summary>
	/// Sends a changed cloud watchlist order to the account server and completes with the version the
	/// server gives it.
	/// </summary>
	public class UpdateCIdWatchlistOrderPromise : CIdPromise<ProtoHubCloudUpdateReq, ProtoHubCloudUpdateRes, CIdCloudObjectVersion>
	{
		private readonly ICIdCloudCrudTranslator _crudTranslator;

		public UpdateCIdWatchlistOrderPromise(ICIdCommunicator cidCommunicator,
			ICIdCloudCrudTranslator crudTranslator,
			ICIdCloudRequestCreator<CIdCloudWatchlistOrder> watchlistOrderRequestCreator,
			CIdCloudWatchlistOrder watchlistOrder) : base(cidCommunicator, watchlistOrderRequestCreator.Update(watchlistOrder))
		{
			_crudTranslator = crudTranslator;
		}

		protected override CIdCloudObjectVersion TranslateToDomain(ProtoHubCloudUpdateRes response)
			=> _crudTranslator.ToDomain(response);
	}
}
