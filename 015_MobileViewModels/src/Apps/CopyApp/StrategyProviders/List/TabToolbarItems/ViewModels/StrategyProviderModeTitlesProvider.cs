/*
 * Supplies the localized list and cards layout titles as one shared singleton.
 */
using Core.Container;
using Mobile.LocalizedStrings;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems.ViewModels
{
    [Export(InstanceKind.Singleton, typeof(IStrategyProviderModeTitlesProvider))]
    public class StrategyProviderModeTitlesProvider : IStrategyProviderModeTitlesProvider
    {
        public string ListLayoutTitle => MobileStrings.Layout_Colon_List;
        public string CardsLayoutTitle => MobileStrings.Layout_Colon_Cards;
    }
}
