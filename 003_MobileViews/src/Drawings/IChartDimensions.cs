/*
 * Supplies axis, anchor and bubble sizes, mostly in DIU. VerticalLineRenderer converts each one it
 * reads to pixels before laying out its label. GetAnchorTextSize and GetDashSizeCorrection carry
 * no DIU suffix.
 */
namespace Mobile.Views.Drawings;

public interface IChartDimensions
{
    float GetXAxisHeightInDiu();

    float GetYAxisWidthInDiu();

    float GetAnchorVerticalPaddingInDiu();

    float GetAnchorHorizontalPaddingInDiu();

    float GetAnchorCornerRadiusInDiu();

    float GetAnchorTopOffsetInDiu();

    float GetAnchorLeftOffsetInDiu();

    float GetAnchorTextSize();

    float GetBubbleHorizontalPaddingInDiu();

    float GetBubbleVerticalPaddingInDiu();

    float GetBubbleCornerRadiusInDiu();

    float GetBubbleHeightCoefficient();

    int GetDashSizeCorrection();
}
