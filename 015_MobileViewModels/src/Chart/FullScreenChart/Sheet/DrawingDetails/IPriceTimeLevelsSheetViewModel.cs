using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// Sheet of the full-screen chart for the selected drawing. Initialize is called once, after
/// construction, by the chart sheet view model.
/// </summary>
public interface IPriceTimeLevelsSheetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    void Initialize();
}
