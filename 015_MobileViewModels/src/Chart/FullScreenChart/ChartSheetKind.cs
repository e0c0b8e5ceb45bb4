/*
 * Names the sheets the full-screen chart can show; a null value of this type means no sheet is
 * open. Members marked ClosesSheet carry that attribute for whatever code reads it.
 */
namespace Mobile.ViewModels.Chart.FullScreenChart;

public enum ChartSheetKind
{
    QuickTrade,

    TradingCentralTargetActionSheet,

    BbspNeutralTargetActionSheet,

    BbspLongShortTargetActionSheet,

    ChartPlotType,

    ChartFramePeriod,

    Options,

    Indicators,

    Drawings,

    EditPriceAlert,

    CreatePriceAlert,

    [ClosesSheet]
    DrawingDetails,

    [ClosesSheet]
    DrawingCoordinates,
    
    [ClosesSheet]
    DrawingLevels,

    [ClosesSheet]
    DrawingPriceTimeLevels,

    SymbolSelector,

    [ClosesSheet]
    RiskRewardOrderSettings,

    [ClosesSheet]
    RiskRewardCalculationSettings,

    [ClosesSheet]
    RiskRewardDrawingSettings
}
