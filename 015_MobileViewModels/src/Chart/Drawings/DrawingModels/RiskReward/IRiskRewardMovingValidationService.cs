using Mobile.Domain.Drawings.RiskReward;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

public interface IRiskRewardMovingValidationService
{
    /// <summary>
    /// True when dragging the shape cannot change the order size of the drawing.
    /// </summary>
    bool IsNotAffectToSize(IRiskRewardRenderingModel renderingModel, IShape shape, IRiskRewardOrderSettings orderSettings);
}
