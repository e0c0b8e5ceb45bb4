using Core.Container;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

/// <summary>
/// The leverage card of the symbol overview. Its interface binds nothing, so the card carries no state of its own.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(ISymbolOverviewLeverageCardViewModel))]
public sealed class SymbolOverviewLeverageCardViewModel : ViewModel, ISymbolOverviewLeverageCardViewModel
{
}
