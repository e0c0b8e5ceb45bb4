using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.ChartSheets.Neutral;

/// <summary>
/// Content of the Bbsp target sheet for a Neutral target.
/// </summary>
public interface IBbspNeutralTargetChartSheetContentViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
}
