using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.PriceAlerts;

/// <summary>
/// Price alert sheet of the full-screen chart (Edit).
/// </summary>
public interface IChartEditPriceAlertSheetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
}
