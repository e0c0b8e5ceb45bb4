using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems;

/// <summary>
/// A new instance for each history tab's provider, which disposes it; registered only under its interface, so
/// consumers must resolve it through that interface.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IStrategyDetailsHistoryFilterToolbarItemViewModel))]
public class StrategyDetailsHistoryFilterToolbarItemViewModel :
	CopyHistoryFilterToolbarItemViewModel<IStrategyDetailsHistoryFilterViewModel>,
	IStrategyDetailsHistoryFilterToolbarItemViewModel
{
	/// <summary>
	/// The strategy-details storage keeps this button on that screen's saved filter, separate from
	/// follower details.
	/// </summary>
	public StrategyDetailsHistoryFilterToolbarItemViewModel(IStrategyDetailsFilterSettingStorage storage,
		INavigationService navigationService,
		INavigationCommandFactory navigationCommandFactory)
		: base(storage, navigationService, navigationCommandFactory)
	{
	}
}
