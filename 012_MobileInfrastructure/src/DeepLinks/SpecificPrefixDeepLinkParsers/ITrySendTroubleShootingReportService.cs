/*
 * Declares a void call that takes a hint string.
 */
namespace Mobile.Infrastructure.DeepLinks.SpecificPrefixDeepLinkParsers
{
    public interface ITrySendTroubleShootingReportService
    {
        void SendTroubleshootingIfNeeded(string hint);
    }
}
