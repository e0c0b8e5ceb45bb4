using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings;

public interface IChartDrawingToolsPanelViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
}
