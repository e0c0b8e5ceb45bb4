/*
 * The unbound view models tab of the memory traffic report, which gives its whole content as one
 * string next to a title and an analytics id.
 */
using Mobile.ViewModels.Base.Tabs;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.TestTools.MemoryTraffic.Tabs.UnboundViewModels;

public interface IMemoryTrafficReportTestToolUnboundViewModelsTabViewModel : IViewModel, INotifyPropertyChanged, ITabViewModel, IDisposable
{
    string AnalyticScreenId { get; }
    string Title { get; }
    string UnboundViewModels { get; }
}
