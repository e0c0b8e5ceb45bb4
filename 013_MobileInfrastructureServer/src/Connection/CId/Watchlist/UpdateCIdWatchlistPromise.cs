/*
 * Builds the watchlist update request in the base constructor call and hands it, with the
 * communicator, to the base promise. The server's update reply is turned into the watchlist's new
 * object version by the shared cloud CRUD translator.
 */
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.CId.Watchlist;
using Mobile.Infrastructure.Server.Connection.CId.HubCloudRequestCreator;
using Mobile.Infrastructure.Server.Connection.CId.Translators;
using Core.Protobuf.CId.Messages;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
	/// <summary>
	/// Sends a changed cloud watchlist to the account server and completes with the version the
	/// server gives it.
	/// </summary>
	public class UpdateCIdWatchlistPromise : CIdPromise<ProtoHubCloudUpdateReq, ProtoHubCloudUpdateRes, CIdCloudObjectVersion>
	{
		private readonly ICIdCloudCrudTranslator _crudTranslator;

		/// <summary>
		/// The request is built from the watchlist here, at construction. Changes made to the
		/// watchlist after this point are not sent.
		/// </summary>
		public UpdateCIdWatchlistPromise(ICIdCommunicator cidCommunicator,
			ICIdCloudCrudTranslator crudTranslator,
			ICIdCloudRequestCreator<CIdCloudWatchlist> watchlistRequestCreator,
			CIdCloudWatchlist watchlist) : base(cidCommunicator, watchlistRequestCreator.Update(watchlist))
		{
			_crudTranslator = crudTranslator;
		}

		/// <summary>
		/// Only the version is read from the reply. The watchlist itself is not rebuilt from it.
		/// </summary>
		protected override CIdCloudObjectVersion TranslateToDomain(ProtoHubCloudUpdateRes response)
			=> _crudTranslator.ToDomain(response);
	}
}
