/*
 * The footer row of the period list. Its click command is a navigation command, not a plain mobile
 * command.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;

public interface IChartFramePeriodFooterViewModel : IChartFramePeriodViewModelBase, IViewModel
{
    INavigationCommand ClickCommand { get; }
}
