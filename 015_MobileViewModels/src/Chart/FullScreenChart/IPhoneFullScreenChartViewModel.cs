/*
 * Adds a back command to the shared full-screen chart contract.
 */
using Core.Binding.Core;

namespace Mobile.ViewModels.Chart.FullScreenChart;

public interface IPhoneFullScreenChartViewModel : IFullScreenChartViewModelBase
{
    IMobileCommand BackCommand { get; }
}
