/*
 * Chart loading state: a loading flag, a flag for cancelable loading, and the cancel command.
 */
using System;
using System.ComponentModel;
using Core.Binding.Core;

namespace Mobile.ViewModels.Chart;

public interface IChartLoadingStatusViewModel : IDisposable, INotifyPropertyChanged
{
    bool IsLoading { get; }
    bool IsCancelableLoading { get; }
    IMobileCommand CancelCommand { get; }
}
