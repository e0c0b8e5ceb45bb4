/*
 * Completes with the local watchlist model for a given key once a server create call has succeeded
 * and the cloud watchlist repository holds a watchlist with that key. It fails if the server call
 * fails. It listens both to the server promise and to the repository's Changed event, because the
 * repository can be updated before or after the server replies.
 */
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using System.Linq;
using System.Threading;

namespace Mobile.Infrastructure.Server.Connection.CId.Watchlist
{
	public class CreateWatchlistPromise : Promise<ValuePromiseResult<IDynamicWatchlistModel>>
	{
		private readonly ICloudWatchlistRepository _cloudWatchlistRepository;
		private readonly string _key;
		private readonly IPromise<ServerResult<CIdCloudObjectVersion>> _promise;

		public CreateWatchlistPromise(IPromise<ServerResult<CIdCloudObjectVersion>> promise,
			string key,
			ICloudWatchlistRepository cloudWatchlistRepository) : base(default(CancellationToken?))
		{
			_promise = promise;
			_key = key;
			_cloudWatchlistRepository = cloudWatchlistRepository;

			_cloudWatchlistRepository.Watchlists.Changed += OnWatchlistsChanged;

			_promise.Completed += OnRequestCompleted;
		}

		private void OnRequestCompleted(ServerResult<CIdCloudObjectVersion> result)
		{
			if (result.Succeed)
			{
				// Success alone does not complete the promise: if no watchlist with the key is
				// present yet, it stays pending until a later Changed event finds one.
				UpdateState();
				return;
			}

			RaiseCompleted(ValuePromiseResult.Fail<IDynamicWatchlistModel>());
		}

		private void OnWatchlistsChanged()
			=> UpdateState();

		private void UpdateState()
		{
			var watchlist = _cloudWatchlistRepository.Watchlists.FirstOrDefault(x => x.Key == _key);
			if (watchlist != null)
			{
				RaiseCompleted(ValuePromiseResult.Success(watchlist));
			}
		}

		/// <summary>
		/// Detaches both handlers so a finished promise no longer reacts to server or repository
		/// events.
		/// </summary>
		protected override void Cleanup()
		{
			_promise.Completed -= OnRequestCompleted;
			_cloudWatchlistRepository.Watchlists.Changed -= OnWatchlistsChanged;
			base.Cleanup();
		}
	}
}
