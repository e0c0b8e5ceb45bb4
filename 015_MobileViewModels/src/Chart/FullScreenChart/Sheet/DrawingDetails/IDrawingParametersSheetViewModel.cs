using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.ChartSheet.Parameters;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// A sheet of icon entries for the selected drawing (DrawingParametersSheetViewModelBase): the entries, and the one
/// whose parameters are shown.
/// </summary>
public interface IDrawingParametersSheetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    UIThreadCollection<IDrawingParametersSheetParameterViewModel> Parameters { get; }

    IDrawingParametersSheetParameterViewModel? SelectedParameter { get; }
}
