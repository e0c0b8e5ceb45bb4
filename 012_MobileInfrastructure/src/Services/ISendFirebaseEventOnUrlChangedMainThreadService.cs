/*
 * Given an absolute URL string, sends an event only when one is needed.
 */
namespace Mobile.Infrastructure.Services
{
    public interface ISendFirebaseEventOnUrlChangedMainThreadService
    {
        void SendIfNeeded(string urlAbsoluteString);
    }
}
