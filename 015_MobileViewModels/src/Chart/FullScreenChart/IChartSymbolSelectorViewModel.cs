using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Chart.FullScreenChart;

/// <summary>
/// The symbol name on the main panel of a chart, which opens the symbol selector.
/// </summary>
public interface IChartSymbolSelectorViewModel : IViewModel, IDisposable
{
}
