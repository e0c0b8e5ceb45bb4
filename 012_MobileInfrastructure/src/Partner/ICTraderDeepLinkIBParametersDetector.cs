/*
 * Declares saving IB parameters from a deep-link string, plus a Try-pattern nickname getter that
 * uses an out parameter.
 */
namespace Mobile.Infrastructure.Partner
{
    public interface ICTraderDeepLinkIBParametersDetector
    {
        void SaveIBParametersFromDeepLinkIfExist(string deepLink);
        bool TryGetNickname(out string nickname);
    }
}
