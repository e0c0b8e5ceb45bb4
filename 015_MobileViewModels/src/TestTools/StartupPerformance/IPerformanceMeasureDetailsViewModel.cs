/*
 * A navigable details screen for one performance measure, exposing only its title and an analytics
 * screen id.
 */
using System;
using System.Linq;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.TestTools.StartupPerformance;

public interface IPerformanceMeasureDetailsViewModel : IViewModel, INotifyPropertyChanged, IDisposable, INavigatableViewModel
{
    string AnalyticScreenId { get; }
    string Title { get; }
}
