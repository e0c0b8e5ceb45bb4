using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// Sheet of the full-screen chart for the selected drawing. Initialize is called once, after
/// construction, by the chart sheet view model.
/// </summary>
public interface IDrawingDetailsSheetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    UIThreadCollection<IDrawingParametersSheetParameterViewModel> Parameters { get; }

    void Initialize();
}
