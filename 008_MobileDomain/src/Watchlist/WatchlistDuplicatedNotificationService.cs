namespace Mobile.Domain.Watchlist
{
    using System;
    using Core.Container;
    using Core.Tools.Extensions;

    /// <inheritdoc cref="IWatchlistDuplicatedNotificationService" />
    /// <summary>
    /// Provide capacities to propagate watchlist duplication events.
    /// </summary>
    [Export(typeof(IWatchlistDuplicatedNotificationService))]
    [InstancePerLifetimeScope]
	public class WatchlistDuplicatedNotificationService : IWatchlistDuplicatedNotificationService
	{
		/// <inheritdoc />
		public event Action? Duplicated;

		/// <inheritdoc />
		public void RaiseDuplicated()
		{
			// There is one instance per lifetime scope, so only subscribers resolved from the same
			// scope hear the event.
			Duplicated.Raise();
		}
	}
}
