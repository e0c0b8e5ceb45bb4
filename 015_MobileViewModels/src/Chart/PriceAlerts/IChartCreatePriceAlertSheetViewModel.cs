using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.PriceAlerts;

/// <summary>
/// Price alert sheet of the full-screen chart (Create).
/// </summary>
public interface IChartCreatePriceAlertSheetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
}
