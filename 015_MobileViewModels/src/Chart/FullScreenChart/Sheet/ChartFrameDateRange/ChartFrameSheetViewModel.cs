/*
 * Bottom sheet that joins the period tab and the date-range tab. A CloseRequested from either
 * child runs the base close command, so either tab can dismiss the whole sheet. The sheet owns
 * both children: Dispose detaches its handlers and disposes them before the base. The factory
 * below supplies navigation dependencies and takes already-built children.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange
{
    public interface IChartFrameSheetViewModel : IBottomSheetViewModel, Mobile.ViewModels.Services.Analytic.IAnalyticIdProvider
    {
        /// <summary>
        /// Tab listing favorite periods.
        /// </summary>
        IChartFramePeriodSheetViewModel Periods { get; }
        /// <summary>
        /// Tab listing date ranges.
        /// </summary>
        IChartFrameDateRangeSheetViewModel DateRanges { get; }
    }

    public class ChartFrameSheetViewModel : BottomSheetViewModelBase, IChartFrameSheetViewModel
    {
        public ChartFrameSheetViewModel(
            IChartFramePeriodSheetViewModel periodsViewModel,
            IChartFrameDateRangeSheetViewModel dateRangeViewModel,
            INavigationService navigationService,
            INavigationCommandFactory navigationCommandFactory) : base(navigationService, navigationCommandFactory)
        {
            Periods = periodsViewModel;
            DateRanges = dateRangeViewModel;

            // Both children share one handler, so a request from either tab closes the same sheet.
            DateRanges.CloseRequested += CloseBottomSheet;
            Periods.CloseRequested += CloseBottomSheet;
        }

        public override string AnalyticScreenId => Title;
        /// <summary>
        /// The title is an empty string, and AnalyticScreenId returns the same value.
        /// </summary>
        public override string Title => string.Empty;
        public IChartFramePeriodSheetViewModel Periods { get; }
        public IChartFrameDateRangeSheetViewModel DateRanges { get; }

        /// <summary>
        /// Uses the close command from the base bottom sheet class.
        /// </summary>
        private void CloseBottomSheet()
        {
            CloseCommand.Execute();
        }

        /// <summary>
        /// Handlers are removed before the children are disposed, so a child event during its
        /// disposal cannot reach this sheet.
        /// </summary>
        public override void Dispose()
        {
            DateRanges.CloseRequested -= CloseBottomSheet;
            Periods.CloseRequested -= CloseBottomSheet;

            Periods.Dispose();
            DateRanges.Dispose();
            
            base.Dispose();
        }
    }

    /// <summary>
    /// Container-exported factory that captures navigation services and wraps the two given tab
    /// view models.
    /// </summary>
    [Core.Container.Export(typeof(IChartFrameSheetViewModelFactory))]
    public sealed class ChartFrameSheetViewModelFactory : IChartFrameSheetViewModelFactory
    {
        private readonly INavigationCommandFactory _navigationCommandFactory;
        private readonly INavigationService _navigationService;

        public ChartFrameSheetViewModelFactory(
            INavigationService navigationService,
            INavigationCommandFactory navigationCommandFactory)
        {
            _navigationService = navigationService;
            _navigationCommandFactory = navigationCommandFactory;
        }

        public IChartFrameSheetViewModel Create(
            IChartFramePeriodSheetViewModel periodSheetViewModel,
            IChartFrameDateRangeSheetViewModel dateRangeViewModel) =>
            new ChartFrameSheetViewModel(
                periodSheetViewModel,
                dateRangeViewModel,
                _navigationService,
                _navigationCommandFactory);
    }
}
