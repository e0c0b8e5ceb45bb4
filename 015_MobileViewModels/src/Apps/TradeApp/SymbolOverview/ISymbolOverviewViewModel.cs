/*
 * The symbol overview screen: a tabbed page with plugins that owns an action button and warms up
 * from SymbolOverviewViewModelParameters. It also exposes its symbol context and a symbol status
 * message.
 */
using Core.Binding.Core;
using Mobile.Domain.Async;
using Mobile.Domain.Context;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview;

public interface ISymbolOverviewViewModel :
	ITabbedPageWithPluginsViewModel,
	IActionButtonOwner,
	IWarmUpViewModel<SymbolOverviewViewModelParameters>
{
	ISymbolStatusMessageForSymbolOverviewViewModel SymbolStatusMessageViewModel { get; }
	ISymbolContext SymbolContext { get; }
}
