/*
 * Makes an embedded chart a tab of the modify-position screen. The constructor passes fixed
 * choices to EmbeddedChartViewModel: the id of the position context's current value, scaling that
 * fits the price graph and the position, and hidden pending orders. Every other argument goes
 * through unchanged. The class adds only the tab contract: an analytic id, a title, no info
 * message, an empty toolbar and a selection flag. It also overrides two base switches to true.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Tasks;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Context;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.EmbeddedChart;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Settings;
using Mobile.ViewModels.Chart.Settings.Period;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;

/// <summary>
/// Chart tab of the modify-position screen: an embedded chart of the position's symbol, scaled to
/// fit both the price graph and the position, with pending orders hidden. The screen passes its own
/// local chart context.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(ModifyPositionChartTabViewModel))]
public sealed class ModifyPositionChartTabViewModel : EmbeddedChartViewModel, IModifyPositionTabViewModel
{
	/// <summary>
	/// Backing field for IsSelected, which is set from outside, and change is raised only when the
	/// value really differs.
	/// </summary>
	private bool _isSelected;

	/// <summary>
	/// The position context is not kept. Only the Id of its value at construction reaches the base,
	/// so that value must be present when the tab is built, and the chart keeps that id afterwards.
	/// </summary>
	public ModifyPositionChartTabViewModel(
		IChartJsonContext chartJsonContext,
		ISymbolContext symbolContext,
		IPositionContext positionContext,
		IChartViewModelFactory chartViewModelFactory,
		Func<IChartFramePeriodContext, IChartJsonContext, IShowFavoriteChartFramesDialogCommand> showFavoriteChartFramePeriodDialogCommandFactory,
		Func<IChartFramePeriodContext, IChartFramePeriodViewModel> timeFrameViewModelFactory,
		ITaskSchedulersProvider taskSchedulersProvider,
		INavigationCommandFactory navigationCommandFactory,
		INavigationService navigationService,
		IThreadSafeChartContextFactory threadSafeChartContextFactory,
		IChartSettingsPersistenceService chartSettingsPersistenceService,
		IFavoriteChartFramePeriodPersistenceService favoriteChartFramePeriodPersistenceService,
		Func<IThreadSafeChartContext, IChartJsonContext, IThreadSafeChartContextPersistenceBehavior> threadSafeChartContextPersistenceBehaviorFactory,
		IMobileRelayCommandFactory mobileRelayCommandFactory,
		Func<IChartFramePeriodContext, IChartJsonContext, IPeriodSelectorTabbedViewModel> periodSelectorTabbedViewModelFactory,
		Func<IChartJsonContext, ISymbolContext, IPhoneFullScreenChartViewModel> phoneFullScreenChartViewModelFactory)
		: base(chartJsonContext, symbolContext, positionContext.Value.Id, ScaleToFitMode.FitPriceGraphAndPosition, PendingOrdersVisibilityMode.Hidden,
			chartViewModelFactory, showFavoriteChartFramePeriodDialogCommandFactory, timeFrameViewModelFactory, taskSchedulersProvider,
			navigationCommandFactory, navigationService, threadSafeChartContextFactory, chartSettingsPersistenceService,
			favoriteChartFramePeriodPersistenceService, threadSafeChartContextPersistenceBehaviorFactory, mobileRelayCommandFactory,
			periodSelectorTabbedViewModelFactory, phoneFullScreenChartViewModelFactory)
	{
	}

	public string AnalyticScreenId => AnalyticScreen.ModifyPositionChartTab;

	public string Title => MobileStrings.Chart;

	/// <summary>
	/// This tab supplies no info message text.
	/// </summary>
	public string TabInfoMessage => null;

	/// <summary>
	/// Array.Empty returns a shared empty array, so the getter allocates nothing.
	/// </summary>
	public IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection => Array.Empty<IToolbarItemViewModel>();

	public bool IsSelected
	{
		get => _isSelected;
		set
		{
			// Skipping an unchanged value avoids raising change when a binding writes back the
			// same value.
			if (_isSelected == value)
				return;
			_isSelected = value;
			RaisePropertyChanged(nameof(IsSelected));
		}
	}

	/// <summary>
	/// Returns true for every symbol, whatever the base would decide.
	/// </summary>
	protected override bool IsSymbolTradeAvailable => true;

	/// <summary>
	/// Also unconditionally true on this screen.
	/// </summary>
	protected override bool ShowPositionsAndOrdersOptions => true;
}
