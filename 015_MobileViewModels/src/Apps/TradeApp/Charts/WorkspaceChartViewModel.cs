/*
 * Workspace variant of the embedded chart. It forwards all of its dependencies to
 * EmbeddedChartViewModel together with fixed settings: a null third argument, price-graph
 * scale-to-fit and visible pending orders. It overrides two flags to enable symbol trading and the
 * positions-and-orders options. It holds no state of its own beyond what the base keeps.
 */
using Core.Container;
using Core.Tools.Tasks;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Context;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.EmbeddedChart;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Settings;
using Mobile.ViewModels.Chart.Settings.Period;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.Charts
{
    [Export(InstanceKind.Instance, typeof(IWorkspaceChartViewModel))]
    public sealed class WorkspaceChartViewModel : EmbeddedChartViewModel, IWorkspaceChartViewModel
    {
        /// <summary>
        /// The constructor only forwards its arguments. The factories for the period selector,
        /// favorite chart frames dialog and phone full-screen chart are passed by name, so the base
        /// decides when to call them.
        /// </summary>
        public WorkspaceChartViewModel(
            IChartJsonContext chartJsonContext,
            ISymbolContext symbolContext,
            IChartViewModelFactory chartViewModelFactory,
            Func<IChartFramePeriodContext, IChartJsonContext, IShowFavoriteChartFramesDialogCommand>
                showFavoriteChartFramePeriodDialogCommandFactory,
            Func<IChartFramePeriodContext, IChartFramePeriodViewModel> timeFrameViewModelFactory,
            ITaskSchedulersProvider taskSchedulersProvider,
            INavigationCommandFactory navigationCommandFactory,
            INavigationService navigationService,
            IBuildConfiguration buildConfiguration,
            IThreadSafeChartContextFactory threadSafeChartContextFactory,
            IChartSettingsPersistenceService chartSettingsPersistenceService,
            IFavoriteChartFramePeriodPersistenceService favoriteChartFramePeriodPersistenceService,
            Func<IThreadSafeChartContext, IChartJsonContext, IThreadSafeChartContextPersistenceBehavior>
                threadSafeChartContextPersistenceBehaviorFactory,
            IMobileRelayCommandFactory mobileRelayCommandFactory,
            Func<IChartFramePeriodContext, IChartJsonContext, IPeriodSelectorTabbedViewModel>
                periodSelectorTabbedViewModelFactory,
            Func<IChartJsonContext, ISymbolContext,IPhoneFullScreenChartViewModel>
                phoneFullScreenChartViewModelFactory
        ) : base(
            chartJsonContext,
            symbolContext,
            null,
            ScaleToFitMode.FitPriceGraph,
            PendingOrdersVisibilityMode.Visible,
            chartViewModelFactory: chartViewModelFactory,
            showFavoriteChartFramePeriodDialogCommandFactory: showFavoriteChartFramePeriodDialogCommandFactory,
            chartFramePeriodViewModelFactory: timeFrameViewModelFactory,
            taskSchedulersProvider: taskSchedulersProvider,
            navigationCommandFactory: navigationCommandFactory,
            navigationService: navigationService,
            threadSafeChartContextFactory: threadSafeChartContextFactory,
            chartSettingsPersistenceService: chartSettingsPersistenceService,
            favoriteChartFramePeriodPersistenceService: favoriteChartFramePeriodPersistenceService,
            threadSafeChartContextPersistenceBehaviorFactory: threadSafeChartContextPersistenceBehaviorFactory,
            mobileRelayCommandFactory: mobileRelayCommandFactory,
            periodSelectorTabbedViewModelFactory: periodSelectorTabbedViewModelFactory,
            phoneFullScreenChartViewModelFactory: phoneFullScreenChartViewModelFactory
        )
        {
        }

        /// <summary>
        /// Trading on the symbol is reported as available for every workspace chart, regardless of
        /// the symbol context passed in.
        /// </summary>
        protected override bool IsSymbolTradeAvailable => true;
        /// <summary>
        /// Positions and orders options are always shown for workspace charts.
        /// </summary>
        protected override bool ShowPositionsAndOrdersOptions => true;
    }
}
