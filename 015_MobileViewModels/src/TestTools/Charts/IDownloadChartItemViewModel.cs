/*
 * Contract of one entry in a chart download list: a display name and a command that runs when the
 * entry is clicked.
 */
using System;
using System.IO;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.TestTools.Charts
{
    public interface IDownloadChartItemViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        string Name { get; }
        IMobileCommand ClickCommand { get; }
    }
}
