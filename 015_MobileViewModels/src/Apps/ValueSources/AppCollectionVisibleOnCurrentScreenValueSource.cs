/*
 * Computes whether the bottom app menu is shown for the top non-overlay screen. The value is false
 * when there is no such screen or when that screen asks to hide menus. Otherwise it is true only
 * when the broker configuration enables the bottom menu and the screen is an app view model or a
 * symbol overview. When the top screen changes, the subscription moves to the new view model and
 * the value is invalidated for recalculation.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Parameters;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.ValueSources;

[Export(InstanceKind.Singleton, typeof(IAppCollectionVisibleOnCurrentScreenValueSource))]
public sealed partial class AppCollectionVisibleOnCurrentScreenValueSource
	: ValueSource<bool>,
		IAppCollectionVisibleOnCurrentScreenValueSource
{
	private readonly IBrokerConfigurationRepository _brokerConfigurationRepository;
	private readonly ITopViewModelService _topViewModelService;
	private IAppViewModelWithDynamicMenus _subscribedToViewModel;

	protected override bool CalculateValue()
	{
		var navigatableViewModelType = _topViewModelService.TypeOfNavigatableViewModelExceptOverlays;

		if (navigatableViewModelType == null)
		{
			return false;
		}

		// A screen's HideMenus flag wins over the broker configuration.
		if (_topViewModelService.NavigatableViewModelExceptOverlays is IAppViewModelWithDynamicMenus appViewModelWithDynamicMenus
		    && appViewModelWithDynamicMenus.HideMenus)
		{
			return false;
		}

		var isAppViewModel = navigatableViewModelType.IsAssignableTo<IAppViewModel>();
		var isSymbolOverviewViewModel = typeof(ISymbolOverviewViewModel).IsAssignableFrom(navigatableViewModelType);

		var result = _brokerConfigurationRepository.CurrentBrokerConfiguration.IsBottomMenuEnabled &&
		             (isAppViewModel || isSymbolOverviewViewModel);

		return result;
	}

	private void OnNavigatableViewModelExceptOverlaysChanged()
	{
		UnsubscribeFromViewModelIfNeeded();
		SubscribeToViewModelIfNeeded();

		// Invalidates after re-subscribing, so the recalculation sees the new top view model.
		Invalidate();
	}
}
