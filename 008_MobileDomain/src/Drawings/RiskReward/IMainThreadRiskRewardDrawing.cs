/*
 * Risk/reward drawing used from the main thread. It adds order settings to two zones, risk and
 * reward, and each zone has its own colour, opacity percent, line width and dash. Anchor points
 * place the drawing, and nullable distances and range values size it. Setters change state, and
 * each Raise method fires its matching event so that listeners hear of the change.
 */
using System;
using Core.Tools.System;

namespace Mobile.Domain.Drawings.RiskReward;

public interface IMainThreadRiskRewardDrawing : IMainThreadDrawing, IRiskRewardOrderSettings
{
    Argb RiskColor { get; set; } 
    int RiskOpacityPercent { get; set; }
    /// <summary>
    /// Bounds for RiskOpacityPercent, read-only for callers; the reward zone has its own pair.
    /// </summary>
    int RiskMinOpacity { get; }
    int RiskMaxOpacity { get; }
            
    Argb RewardColor { get; set; }
    int RewardOpacityPercent { get; set; }
    int RewardMinOpacity { get; }
    int RewardMaxOpacity { get; }
    
    IPoint TopLeftPoint { get; }
    /// <summary>
    /// Nullable, so a drawing can have no risk or reward distance set.
    /// </summary>
    decimal? RiskDistance { get; set; }
    decimal? RewardDistance { get; set; }
    IPoint MiddleLeftPoint { get; }
    IPoint BottomLeftPoint { get; }
    IPoint MiddleRightPoint { get; }

    int RiskLineWidth { get; set; }
    int RewardLineWidth { get; set; }
    int RiskLineDash { get; set; }
    int RewardLineDash { get; set; }
    bool IsFixedRatio { get; set; } //f.e. 1:3
    decimal RatioValue { get; set; }
    bool? IsMarketRange { get; set; }
    decimal? MarketRangeValue { get; set; }
    decimal? LimitRangeValue { get; set; }

    /// <summary>
    /// Raised when calculation mode is changed (calculation mode is also known as risk /reward mode)
    /// </summary>
    event Action<IMainThreadRiskRewardDrawing> CalculationModeChanged;
    event Action<IMainThreadRiskRewardDrawing> ProfitChanged;
    event Action<IMainThreadRiskRewardDrawing> ProfitTypeChanged;
    event Action<IMainThreadRiskRewardDrawing> SizeChanged;
    event Action<IMainThreadRiskRewardDrawing> SaveChartRequested;
    event Action<IMainThreadRiskRewardDrawing> OrderDirectionChanged;

    /// <summary>
    /// Callers use these to fire the events declared above, one method per event.
    /// </summary>
    void RaiseCalculationModeChanged();
    void RaiseProfitChanged();

    void RaiseSizeChanged();

    void RaiseSaveChartRequested();

    void RaiseProfitTypeChanged();
    void RaiseOrderDirectionChanged();
}
