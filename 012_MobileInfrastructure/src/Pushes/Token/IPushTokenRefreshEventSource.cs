namespace Mobile.Infrastructure.Pushes.Token
{
    public interface IPushTokenRefreshEventSource
    {
        /// <summary>
        /// Carries no token, so handlers must fetch the new value themselves.
        /// </summary>
        event System.Action Refreshed;

        /// <summary>
        /// Called when the platform reports a new push token; raises Refreshed.
        /// </summary>
        void OnTokenRefresh();
    }
}
