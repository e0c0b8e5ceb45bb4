/*
 * Declares the shape shared by every row of the add-indicator tree: a bindable, disposable view
 * model that offers a display name and a command run when the user selects that row.
 */
using Core.Tools.Application.Instrumentation.Log;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Context;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator.RecentlyUsed;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Commands;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

public interface IIndicatorItemViewModelBase : IViewModel, INotifyPropertyChanged, IDisposable
{
    string Name { get; }
    IMobileCommand SelectCommand { get; }
}
