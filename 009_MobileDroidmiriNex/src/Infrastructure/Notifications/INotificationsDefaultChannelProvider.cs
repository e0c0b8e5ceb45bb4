namespace Mobile.Droid.miriNex.Infrastructure.Notifications
{
    /// <summary>
    /// Gives the id of the channel that the app's notifications are posted to, registering the
    /// channel on first use.
    /// </summary>
    public interface INotificationsDefaultChannelProvider
    {
        string GetChannelId();
    }
}
