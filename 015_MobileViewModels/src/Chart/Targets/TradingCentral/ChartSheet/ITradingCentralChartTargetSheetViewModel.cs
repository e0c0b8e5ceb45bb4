using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.ChartSheet;

/// <summary>
/// Bottom sheet of the full-screen chart for the selected Trading Central target.
/// </summary>
public interface ITradingCentralChartTargetSheetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    ITargetActionSheetContentViewModel TargetActionSheetContentViewModel { get; }
}
