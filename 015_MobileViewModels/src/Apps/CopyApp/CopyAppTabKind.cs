/*
 * Names the three copy app tabs: filtered providers, copying and favorite providers.
 */
namespace Mobile.ViewModels.Apps.CopyApp
{
    public enum CopyAppTabKind
    {
        FilteredStrategyProviders,
        Copying,
        FavoriteStrategyProviders
    }
}
