/*
 * Kinds of toolbar items. Some come in paired states, such as aggregate and unaggregate positions,
 * or full screen and collapse.
 */
namespace Mobile.ViewModels.Base.TabToolbarItems;

public enum TabToolbarItemKind
{
    FindAndAddSymbols,
    AggregatePositions,
    UnaggregatePositions,
    Filter,
    FilterActive,
    StrategyProvidersCards,
    StrategyProvidersList,
    Menu,
    TopMenu,
    Search,
    Sort,
    MarkFavorite,
    UnmarkFavorite,
    Share,
    FilterFollowers,
    Help,
    Email,
    Settings,
    FullScreen,
    CollapseScreen
}
