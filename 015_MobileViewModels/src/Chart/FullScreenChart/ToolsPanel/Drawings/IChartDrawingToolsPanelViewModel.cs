/*
 * Marker interface for drawing tools panels: a view model with change notification and disposal,
 * used as the type constraint of the drawing tools panel factory.
 */
using Core.Binding.Core;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings;

public interface IChartDrawingToolsPanelViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
}
