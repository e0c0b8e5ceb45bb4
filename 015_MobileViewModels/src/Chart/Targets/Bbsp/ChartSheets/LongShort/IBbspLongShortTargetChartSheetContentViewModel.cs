using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.ChartSheets.LongShort;

/// <summary>
/// Content of the Bbsp target sheet for a LongShort target.
/// </summary>
public interface IBbspLongShortTargetChartSheetContentViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
}
