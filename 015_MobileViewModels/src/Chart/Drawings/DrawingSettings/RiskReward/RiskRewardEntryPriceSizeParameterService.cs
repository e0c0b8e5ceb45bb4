using System.Collections.Concurrent;
using Core.Container;
using Mobile.Domain.Drawings.RiskReward;

namespace Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward;

/// <summary>
/// Keeps, per risk/reward drawing, the entry price and size parameter rows that its sheets show; removing one
/// disposes it, so the next sheet builds it again.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IRiskRewardEntryPriceSizeParameterService))]
public sealed class RiskRewardEntryPriceSizeParameterService : IRiskRewardEntryPriceSizeParameterService
{
    private readonly ConcurrentDictionary<IMainThreadRiskRewardDrawing, IRiskRewardPriceParameterViewModel> _entryPrices = new();
    private readonly ConcurrentDictionary<IMainThreadRiskRewardDrawing, IRiskRewardSizeParameterViewModel> _sizes = new();

    public void RemoveEntryPriceInstance(IMainThreadRiskRewardDrawing drawing)
    {
        if (_entryPrices.TryRemove(drawing, out var entryPrice))
        {
            (entryPrice as IDisposable)?.Dispose();
        }
    }

    public void RemoveSizeInstance(IMainThreadRiskRewardDrawing drawing)
    {
        if (_sizes.TryRemove(drawing, out var size))
        {
            (size as IDisposable)?.Dispose();
        }
    }
}
