using Firebase.Messaging;

namespace Mobile.Droid.miriNex.Infrastructure.Pushes
{
    /// <summary>
    /// Takes a push message from Firebase messaging and hands it to push processing.
    /// </summary>
    public interface IPushReceiver
    {
        void OnMessageReceived(RemoteMessage remoteMessage);
    }
}
