/*
 * Conditions under which a follower screen closes itself.
 */
namespace Mobile.ViewModels.Apps.CopyApp.Copying.AutoCloseFollowerScreen
{
    public enum AutoCloseFollowerScreenSettings
    {
        CloseIfFollowerIsMissing,
        CloseIfFollowerAndStrategyProviderDetailsIsMissing
    }
}
