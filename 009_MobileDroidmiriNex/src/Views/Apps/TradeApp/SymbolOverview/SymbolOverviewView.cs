using Mobile.ViewModels.Apps.TradeApp.SymbolOverview;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.SymbolOverview;

/// <summary>
/// The overview of one symbol: its tabs (the main tab with the cards, the symbol's positions, its price alerts) come
/// from the base class; this class only fixes the view model type.
/// </summary>
public class SymbolOverviewView : BaseFullScreenTabbedFragment<SymbolOverviewViewModel>
{
}
