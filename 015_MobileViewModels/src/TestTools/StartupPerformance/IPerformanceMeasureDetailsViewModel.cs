using System;
using System.Linq;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.TestTools.StartupPerformance;

public interface IPerformanceMeasureDetailsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    string AnalyticScreenId { get; }
    string Title { get; }
}
