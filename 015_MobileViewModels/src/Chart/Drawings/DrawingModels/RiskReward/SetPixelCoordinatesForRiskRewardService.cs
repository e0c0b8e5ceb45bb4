using Core.Container;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Chart.Drawings.Shapes;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.RiskReward;

[Export(typeof(ISetPixelCoordinatesForRiskRewardService))]
public sealed class SetPixelCoordinatesForRiskRewardService : ISetPixelCoordinatesForRiskRewardService
{
    /// <summary>
    /// A, A1 and B share the left edge; C1 is the right end of the entry line, so the width comes
    /// from C1 and C is the bottom-right corner. The zone above the entry line runs from A to the
    /// entry line and the zone below from the entry line to B. Which of the reward and risk frames
    /// is the upper one is kept as it is (it follows the order direction, set when the model was
    /// built). Each bubble sits at the centre of its zone.
    /// </summary>
    public void SetPixelCoordinates(IRiskRewardRenderingModel renderingModel, PixelCoordinates aPixelCoordinates,
        PixelCoordinates a1PixelCoordinates, PixelCoordinates bPixelCoordinates, PixelCoordinates c1PixelCoordinates)
    {
        var left = aPixelCoordinates.X;
        var right = c1PixelCoordinates.X;

        renderingModel.ADotShape.PixelCoordinates = aPixelCoordinates;
        renderingModel.A1DotShape.PixelCoordinates = new PixelCoordinates(left, a1PixelCoordinates.Y);
        renderingModel.BDotShape.PixelCoordinates = new PixelCoordinates(left, bPixelCoordinates.Y);
        renderingModel.C1DotShape.PixelCoordinates = new PixelCoordinates(right, a1PixelCoordinates.Y);
        renderingModel.CDotShape.PixelCoordinates = new PixelCoordinates(right, bPixelCoordinates.Y);

        var isRewardOnTop = renderingModel.RewardFrameShape.APixelCoordinates.Y <= renderingModel.RiskFrameShape.APixelCoordinates.Y;
        var (upperFrame, upperBubble, lowerFrame, lowerBubble) = isRewardOnTop
            ? (renderingModel.RewardFrameShape, renderingModel.RewardBubbleShape, renderingModel.RiskFrameShape, renderingModel.RiskBubbleShape)
            : (renderingModel.RiskFrameShape, renderingModel.RiskBubbleShape, renderingModel.RewardFrameShape, renderingModel.RewardBubbleShape);

        SetZone(upperFrame, upperBubble, new PixelCoordinates(left, aPixelCoordinates.Y), new PixelCoordinates(right, a1PixelCoordinates.Y));
        SetZone(lowerFrame, lowerBubble, new PixelCoordinates(left, a1PixelCoordinates.Y), new PixelCoordinates(right, bPixelCoordinates.Y));
    }

    private static void SetZone(IRectangleFrameShape frameShape, IBubbleShape bubbleShape, PixelCoordinates topLeft, PixelCoordinates bottomRight)
    {
        frameShape.APixelCoordinates = topLeft;
        frameShape.CPixelCoordinates = bottomRight;
        bubbleShape.PixelCoordinates = new PixelCoordinates((topLeft.X + bottomRight.X) / 2, (topLeft.Y + bottomRight.Y) / 2);
    }
}
