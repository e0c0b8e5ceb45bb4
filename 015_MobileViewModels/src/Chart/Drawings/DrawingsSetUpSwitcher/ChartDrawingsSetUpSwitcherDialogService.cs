/*
 * Shows the drawings set-up dialog only while it has not yet been marked as shown. If the
 * persisted IsShown flag is already set, it returns at once. Otherwise it creates a new dialog
 * view model through the injected factory and pushes it onto the navigation stack.
 */
using Core.Container;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.Drawings.DrawingsSetUpSwitcher
{
    [Export(InstanceKind.SingleInstancePerApp, typeof(IChartDrawingsSetUpSwitcherDialogService))]
    public class ChartDrawingsSetUpSwitcherDialogService : IChartDrawingsSetUpSwitcherDialogService
    {
        private readonly IChartDrawingsSetUpSwitcherPersistenceService _chartDrawingsSetUpSwitcherPersistenceService;
        private readonly Func<IChartDrawingsSetUpSwitcherViewModel> _chartDrawingsSetUpSwitcherViewModelFactory;
        private readonly INavigationService _navigationService;

        public ChartDrawingsSetUpSwitcherDialogService(
            INavigationService navigationService,
            IChartDrawingsSetUpSwitcherPersistenceService chartDrawingsSetUpSwitcherPersistenceService,
            Func<IChartDrawingsSetUpSwitcherViewModel> chartDrawingsSetUpSwitcherViewModelFactory)
        {
            _navigationService = navigationService;
            _chartDrawingsSetUpSwitcherPersistenceService = chartDrawingsSetUpSwitcherPersistenceService;
            _chartDrawingsSetUpSwitcherViewModelFactory = chartDrawingsSetUpSwitcherViewModelFactory;
        }

        public void ShowIfNeeded()
        {
            // This service only reads the flag. The dialog view model sets it to true when
            // submitted, and that stops later calls from showing the dialog again.
            if (_chartDrawingsSetUpSwitcherPersistenceService.IsShown)
            {
                return;
            }

            var viewModel = _chartDrawingsSetUpSwitcherViewModelFactory.Invoke();
            _navigationService.Push(viewModel);
        }
    }
}
