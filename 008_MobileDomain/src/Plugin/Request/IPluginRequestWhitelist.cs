namespace Mobile.Domain.Plugin.Request
{
    /// <summary>
    /// Decides which server requests a web plugin may send through the app, by the request's
    /// payload type number.
    /// </summary>
    public interface IPluginRequestWhitelist
    {
        bool IsAllowed(int payloadType);
    }
}
