/*
 * Contract for the colours entry on the chart options sheet. It exposes only the command run when
 * that entry is clicked, along with view model, change notification and disposal.
 */
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Chart.Colors;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

public interface IChartOptionsSheetColorsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    Core.Binding.Core.IMobileCommand ClickCommand { get; }
}
