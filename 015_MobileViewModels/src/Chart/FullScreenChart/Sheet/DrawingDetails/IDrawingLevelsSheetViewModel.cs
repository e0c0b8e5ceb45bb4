using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// Sheet of the full-screen chart for the selected drawing. Initialize is called once, after
/// construction, by the chart sheet view model.
/// </summary>
public interface IDrawingLevelsSheetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    void Initialize();

    IUIThreadCollection<IDrawingLevelViewModel>? Levels { get; }
}
