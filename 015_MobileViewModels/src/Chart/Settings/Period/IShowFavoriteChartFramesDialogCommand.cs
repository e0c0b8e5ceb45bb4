using Core.Binding.Core;

namespace Mobile.ViewModels.Chart.Settings.Period;

/// <summary>
/// Opens the dialog of favourite chart periods for one chart's period and chart contexts.
/// </summary>
public interface IShowFavoriteChartFramesDialogCommand : IMobileCommand
{
}
