/*
 * Exposes the current chart frame period from a shared context and raises PropertyChanged for
 * ChartFramePeriod whenever the context reports an update on the main thread.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.ChartFrames;

namespace Mobile.ViewModels.Chart.Settings;

[Export(typeof(IChartFramePeriodViewModel), InstanceKind.UIContext)]
public class FavoriteChartFramePeriodViewModel : Mobile.ViewModels.Base.ViewModel, IChartFramePeriodViewModel
{
    private readonly IChartFramePeriodContext _chartFramePeriodContext;

    public FavoriteChartFramePeriodViewModel(IChartFramePeriodContext chartFramePeriodContext)
    {
        _chartFramePeriodContext = chartFramePeriodContext;
        // The context keeps this view model referenced until Dispose removes the handler.
        _chartFramePeriodContext.UpdatedInMainThread += OnChartFramePeriodChanged;
    }

    public ChartFramePeriod ChartFramePeriod => _chartFramePeriodContext.ChartFramePeriod;

    private void OnChartFramePeriodChanged()
    {
        RaisePropertyChanged(nameof(ChartFramePeriod));
    }

    public override void Dispose()
    {
        // Unsubscribing before base disposal stops the context from calling into a disposed view
        // model.
        _chartFramePeriodContext.UpdatedInMainThread -= OnChartFramePeriodChanged;
        base.Dispose();
    }
}
