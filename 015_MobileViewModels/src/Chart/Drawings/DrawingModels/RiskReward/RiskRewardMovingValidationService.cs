using Core.Container;
using Mobile.Domain.Chart.JsonObjects;
using Mobile.Domain.Drawings.RiskReward;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

[Export(typeof(IRiskRewardMovingValidationService))]
public sealed class RiskRewardMovingValidationService : IRiskRewardMovingValidationService
{
    /// <summary>
    /// In size mode the size is fixed, so no move changes it. Otherwise the size comes from the
    /// distance between the entry line A1 and the mode's line: the A line for a buy in reward mode
    /// or a sell in risk mode, the B line in the other cases. Dragging A1 or the mode's line changes
    /// the size; dragging the other line, the right edge or a whole zone does not.
    /// </summary>
    public bool IsNotAffectToSize(IRiskRewardRenderingModel renderingModel, IShape shape, IRiskRewardOrderSettings orderSettings)
    {
        if (orderSettings.CalculationMode == RiskRewardCalculationMode.SizeMode)
        {
            return true;
        }

        var isSizeTakenFromALine = orderSettings.OrderDirection == TradeSide.Buy
            ? orderSettings.CalculationMode == RiskRewardCalculationMode.RewardMode
            : orderSettings.CalculationMode == RiskRewardCalculationMode.RiskMode;

        if (ReferenceEquals(shape, renderingModel.A1DotShape))
        {
            return false;
        }

        if (ReferenceEquals(shape, renderingModel.ADotShape))
        {
            return !isSizeTakenFromALine;
        }

        if (ReferenceEquals(shape, renderingModel.BDotShape))
        {
            return isSizeTakenFromALine;
        }

        return true;
    }
}
