/*
 * Sends a cloud create request for a watchlist and converts the create reply into the stored
 * object's version. The request is built by the watchlist creator inside the base-constructor
 * call, so it exists before this constructor's body stores the translator.
 */
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Connection.CId.HubCloudRequestCreator;
using Mobile.Infrastructure.Server.Connection.CId.Translators;
using Core.Protobuf.CId.Messages;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
	public class CreateCIdWatchlistPromise : CIdPromise<ProtoHubCloudCreateReq, ProtoHubCloudCreateRes, CIdCloudObjectVersion>
	{
		private readonly ICIdCloudCrudTranslator _crudTranslator;

		public CreateCIdWatchlistPromise(ICIdCommunicator cidCommunicator,
			ICIdCloudCrudTranslator crudTranslator,
			ICIdCloudRequestCreator<CIdCloudWatchlist> watchlistRequestCreator,
			CIdCloudWatchlist watchlist) : base(cidCommunicator, watchlistRequestCreator.Create(watchlist))
		{
			_crudTranslator = crudTranslator;
		}

		/// <summary>
		/// Receives the server's create reply; the shared CRUD translator does the mapping.
		/// </summary>
		protected override CIdCloudObjectVersion TranslateToDomain(ProtoHubCloudCreateRes response)
			=> _crudTranslator.ToDomain(response);
	}
}
