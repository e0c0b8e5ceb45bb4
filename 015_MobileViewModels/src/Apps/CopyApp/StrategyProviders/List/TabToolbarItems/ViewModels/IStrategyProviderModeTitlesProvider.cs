/*
 * Supplies the two layout titles; the switcher shows ListLayoutTitle while cards are in use.
 */
using Core.Container;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems.ViewModels
{
    public interface IStrategyProviderModeTitlesProvider
    {
        string ListLayoutTitle { get; }
        string CardsLayoutTitle { get; }
    }
}
