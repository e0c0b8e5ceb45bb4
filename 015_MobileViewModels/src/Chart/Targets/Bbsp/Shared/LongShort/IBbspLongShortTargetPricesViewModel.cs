using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Shared.LongShort;

public interface IBbspLongShortTargetPricesViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    string EntryPrice { get; }
    string TargetPrice { get; }
    string PivotPrice { get; }
}
