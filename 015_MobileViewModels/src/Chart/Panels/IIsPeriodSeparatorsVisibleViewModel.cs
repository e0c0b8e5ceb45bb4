using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Chart.Panels;

/// <summary>
/// Whether a panel draws period separators; follows the chart option on the UI thread.
/// </summary>
public interface IIsPeriodSeparatorsVisibleViewModel : IViewModel, IDisposable
{
    bool Value { get; }
}
