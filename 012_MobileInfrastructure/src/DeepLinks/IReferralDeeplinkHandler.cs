/*
 * Declares synchronous void handling of a link string.
 */
namespace Mobile.Infrastructure.DeepLinks
{
    public interface IReferralDeeplinkHandler
    {
        void Handle(string link);
    }
}
