/*
 * Opens the phone full-screen chart for a symbol and then the chart settings bottom sheet, as a
 * test instrumentation path. Navigate waits for the chart repository to be ready, then builds and
 * initializes a chart view model from the repository's local chart context. Finally it runs a
 * navigation command that pushes that chart and, two seconds later, pushes the settings sheet. One
 * instance is kept per application, so the command and the last chart view model persist across
 * calls.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartSettings;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.TestInstrumentation
{
	[Export(InstanceKind.SingleInstancePerApplication, typeof(INavigateToFullChartSettingsService))]
	public class NavigateToFullChartSettingsService : INavigateToFullChartSettingsService
	{
		private readonly Lazy<IChartRepository> _chartRepositoryLazy;
		private readonly INavigationCommandFactory _navigationCommandFactory;
		private readonly Func<IChartJsonContext, ISymbolContext, IPhoneFullScreenChartViewModel> _phoneFullScreenChartViewModelFactory;
		private readonly INavigationService _navigationService;

		private INavigationCommand _chartSettingsDevCommand;
		private IPhoneFullScreenChartViewModel _chartViewModel;

		public NavigateToFullChartSettingsService(Lazy<IChartRepository> chartRepositoryLazy, 
			INavigationCommandFactory navigationCommandFactory, 
			Func<IChartJsonContext, ISymbolContext, IPhoneFullScreenChartViewModel> phoneFullScreenChartViewModelFactory,
			INavigationService navigationService)
		{
			_chartRepositoryLazy = chartRepositoryLazy;
			_navigationCommandFactory = navigationCommandFactory;
			_phoneFullScreenChartViewModelFactory = phoneFullScreenChartViewModelFactory;
			_navigationService = navigationService;
		}

		public async Task Navigate(ISymbolContext symbolContext, IPublicCancellationToken cancellationToken)
		{
			// LocalChartContext is read only after this wait. The cancellation token is used only
			// here; it is not passed to chart initialization or to the command.
			await _chartRepositoryLazy.Value.ReadyAsync(cancellationToken);
			var viewModel = _phoneFullScreenChartViewModelFactory(_chartRepositoryLazy.Value.LocalChartContext, symbolContext);
			await viewModel.InitializeAsync(new FullScreenChartViewModelParameters());
			// The command is created only once; its closure reads the latest view model, so each
			// call pushes the view model it built and initialized.
			_chartViewModel = viewModel;
			if (_chartSettingsDevCommand == null)
			{
				_chartSettingsDevCommand = _navigationCommandFactory.Create(async () =>
				{
					_navigationService.Push(_chartViewModel);
					// The settings sheet is pushed only after this fixed two-second delay
					// following the chart push.
					await Task.Delay(2.Seconds());
					_navigationService.Push<IChartSettingsBottomSheetViewModel>();
				});
			}

			// Navigate does not await the command's pushes; it finishes once Execute returns.
			_chartSettingsDevCommand.Execute();
		}
	}
}
