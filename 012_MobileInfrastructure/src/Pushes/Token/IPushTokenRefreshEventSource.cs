namespace Mobile.Infrastructure.Pushes.Token
{
    public interface IPushTokenRefreshEventSource
    {
        /// <summary>
        /// Carries no token, so handlers must fetch the new value themselves.
        /// </summary>
        event System.Action Refreshed;
    }
}
