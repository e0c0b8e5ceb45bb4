using Core.Container;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;

namespace Mobile.ViewModels.Chart.FullScreenChart.ToolsPanel.Drawings.RiskReward;

/// <summary>
/// The drawing's size is in the kind the size row shows for the symbol (units, lots or money), so
/// it is checked against that kind's constraints and turned into a domain size the same way.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IChartDrawingToolsPanelRiskRewardValidationService))]
public sealed class ChartDrawingToolsPanelRiskRewardValidationService : IChartDrawingToolsPanelRiskRewardValidationService
{
    private readonly IUISizeKindProvider _uiSizeKindProvider;

    public ChartDrawingToolsPanelRiskRewardValidationService(IUISizeKindProvider uiSizeKindProvider)
    {
        _uiSizeKindProvider = uiSizeKindProvider;
    }

    public Size? GetValidOrderSize(IMainThreadRiskRewardDrawing drawing, ISymbol symbol)
    {
        if (drawing.MiddleLeftPoint?.Price == null)
            return null;

        var sizeKind = _uiSizeKindProvider.GetSizeKind(symbol);
        var constraints = sizeKind switch
        {
            UISizeKind.Unit => symbol.UnitsConstraints,
            UISizeKind.Lot => symbol.LotsConstraints,
            _ => symbol.StakeConstraints
        };

        var size = drawing.Size;
        if (size <= decimal.Zero || size < constraints.Min || size > constraints.Max)
            return null;

        return sizeKind switch
        {
            UISizeKind.Unit => Size.FromVolume(size, symbol.LotSize),
            UISizeKind.Lot => Size.FromQuantity(size, symbol.LotSize),
            _ => Size.FromStake(size)
        };
    }
}
