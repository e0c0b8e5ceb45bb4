using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.DrawingDetails;

/// <summary>
/// Drawing settings sheet of the selected risk/reward drawing.
/// </summary>
public interface IRiskRewardDrawingSettingsSheetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
}
