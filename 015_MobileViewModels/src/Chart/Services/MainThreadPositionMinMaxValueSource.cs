/*
 * Computes the price range spanned by one position's EntryPrice, StopLoss and LanmeTor values,
 * used when the chart scales to fit the position. It returns null when there is no position id,
 * scale-to-fit is off, the repository is not ready, or the position is not found.
 */
using System.Linq;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Context;

namespace Mobile.ViewModels.Chart.Services;

public partial class MainThreadPositionMinMaxValueSource : ValueSourcePerDependency<MinMax?>, IMainThreadPositionMinMaxValueSource
{
    private readonly long? _positionId;
    private readonly IPositionRepository _positionRepository;
    private readonly bool _scaleToFitPosition;

    protected override MinMax? CalculateValue()
    {
        if (!_positionId.HasValue || !_scaleToFitPosition || !_positionRepository.IsReady)
        {
            return null;
        }

        var position = _positionRepository.GetPositionById(_positionId.Value);
        if (position == null)
        {
            return null;
        }

        var values = new decimal?[]
        {
            position.EntryPrice, position.StopLoss, position.LanmeTor
        };

        // Only values that are set count. Example: entry 1.10 and stop 1.05 with no LanmeTor give
        // (1.05, 1.10).
        var nonNullValues = values.Where(v => v.HasValue).Select(v => (double)v!.Value).ToArray();
        var min = nonNullValues.Min(v => v);
        var max = nonNullValues.Max(v => v);

        return new MinMax(min, max);
    }
}
