/*
 * Shows the main-chart header's pin as the chart's pin-main-chart option. IsPinned reads the
 * option's main-thread value each time, the toggle command writes its negation, and the option's
 * main-thread change event refreshes IsPinned until Dispose unhooks it.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.IndicatorList;

/// <summary>
/// The header of the indicators drawn on the price chart in the indicator list; its pin is the chart's pin-main-chart
/// option.
/// </summary>
public sealed class OnChartIndicatorGroupViewModel : ViewModel, IOnChartIndicatorGroupViewModel
{
    private readonly IThreadSafeChartContext _threadSafeChartContext;

    public OnChartIndicatorGroupViewModel(IThreadSafeChartContext threadSafeChartContext, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        _threadSafeChartContext = threadSafeChartContext;
        // Writes the opposite of the value read now; the view updates only when the option reports
        // the change back.
        TogglePinCommand = mobileRelayCommandFactory.Create(() =>
            _threadSafeChartContext.ChartPinMainChartOptionContext.SetValue(!IsPinned));
        // A change made anywhere, not only through this command, refreshes IsPinned.
        _threadSafeChartContext.ChartPinMainChartOptionContext.ChangedInMainThread += OnPinChanged;
    }

    public bool IsPinned => _threadSafeChartContext.ChartPinMainChartOptionContext.MainThreadValue;

    public IMobileCommand TogglePinCommand { get; }

    private void OnPinChanged() => RaisePropertyChanged(nameof(IsPinned));

    public override void Dispose()
    {
        _threadSafeChartContext.ChartPinMainChartOptionContext.ChangedInMainThread -= OnPinChanged;
        TogglePinCommand.Dispose();
        base.Dispose();
    }
}
