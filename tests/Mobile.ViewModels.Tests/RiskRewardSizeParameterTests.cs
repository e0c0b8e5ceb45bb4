using Core.Tools.System;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Context;
using Mobile.Domain.Drawings.Magnet;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Sizes;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.RiskReward.ViewModels;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// A risk/reward drawing keeps its order size as a volume (its chart strategies and the restoring of its lines read it
/// so); the calculation sheet's size row shows it in the symbol's lots and writes lots back as a volume.
/// </summary>
public class RiskRewardSizeParameterTests
{
    [Fact]
    public void The_size_row_shows_the_drawings_volume_in_lots_and_writes_lots_back_as_a_volume()
    {
        var drawing = new MainThreadRiskRewardDrawingPrototype("EURUSD", "rr", MagnetType.None, TradeSide.Buy, 200_000m,
            default(Argb), 1, 0, 30, default(Argb), 1, 0, 30, RiskRewardCalculationMode.Risk);
        using var size = new RiskRewardSizeParameterViewModel(drawing, null, null, null, null, null, null,
            new SymbolContext(TestSymbols.Create(bid: 1.1m, ask: 1.1002m)),
            Stub.Of<IUISizeKindProvider>(("GetSizeKind", (Func<object[], object>)(_ => UISizeKind.Lot))), Stub.Of<Mobile.ViewModels.Localization.IBrokerSpecificStringsProvider>(), null);

        Assert.Equal(2m, size.Value);

        size.Value = 3;

        Assert.Equal(300_000m, drawing.Size);
    }
}
