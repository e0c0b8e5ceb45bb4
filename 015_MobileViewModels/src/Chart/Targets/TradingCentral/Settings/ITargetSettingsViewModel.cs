using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Settings;

public interface ITargetSettingsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    bool DisplayAllSupportResistances { get; set; }
    string Title { get; }
    string AnalyticScreenId { get; }
}
