using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Chart.Panels;

/// <summary>
/// The chart options a panel draws with, kept current on the UI thread.
/// </summary>
public interface IChartOptionsViewModel : IViewModel, IDisposable
{
    bool ShowGrid { get; }
}
