using System.Runtime.CompilerServices;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Shared;

public interface IBbspTargetHeaderViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    string ChartType { get; }
    string SymbolTitle { get; }
}
