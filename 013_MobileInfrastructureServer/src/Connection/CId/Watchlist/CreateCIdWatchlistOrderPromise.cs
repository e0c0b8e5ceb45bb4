/*
 * Sends a cloud create request for a watchlist ordering record and converts the create reply into
 * the stored object's version. The request is built by the creator inside the base-constructor
 * call, so it is fixed before this constructor's body stores the translator.
 */
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Connection.CId.HubCloudRequestCreator;
using Mobile.Infrastructure.Server.Connection.CId.Translators;
using Core.Protobuf.CId.Messages;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
	public class CreateCIdWatchlistOrderPromise : CIdPromise<ProtoHubCloudCreateReq, ProtoHubCloudCreateRes, CIdCloudObjectVersion>
	{
		private readonly ICIdCloudCrudTranslator _crudTranslator;

		public CreateCIdWatchlistOrderPromise(ICIdCommunicator cidCommunicator,
			ICIdCloudCrudTranslator crudTranslator,
			ICIdCloudRequestCreator<CIdCloudWatchlistOrder> requestCreator,
			CIdCloudWatchlistOrder watchlistOrder) : base(cidCommunicator, requestCreator.Create(watchlistOrder))
		{
			_crudTranslator = crudTranslator;
		}

		/// <summary>
		/// Receives the server's create reply; the shared CRUD translator does the actual mapping
		/// to a version.
		/// </summary>
		protected override CIdCloudObjectVersion TranslateToDomain(ProtoHubCloudCreateRes response)
			=> _crudTranslator.ToDomain(response);
	}
}
