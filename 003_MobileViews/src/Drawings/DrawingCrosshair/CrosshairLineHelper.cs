using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.Geometry;

namespace Mobile.Views.Drawings.DrawingCrosshair;

/// <summary>
/// Places the label boxes of axis anchors: an x-axis label is centred on its x inside the x axis
/// strip at the bottom, a y-axis label is centred on its y inside the y axis strip on the right.
/// The text sits inside the box at the paddings.
/// </summary>
public static class CrosshairLineHelper
{
    public static Bounds GetXAxisAnchorBounds(float x, float canvasHeight, float xAxisHeight, float topOffset,
        float verticalPadding, float horizontalPadding, in Bounds maxTextBounds)
    {
        var width = maxTextBounds.Width + 2 * horizontalPadding;
        var height = maxTextBounds.Height + 2 * verticalPadding;
        var top = canvasHeight - xAxisHeight + topOffset;

        return Bounds.CreateByCoordinateAndSize(x - width / 2, top, width, height);
    }

    public static Bounds GetYAxisAnchorBounds(float y, float canvasWidth, float yAxisWidth, float leftOffset,
        float verticalPadding, float horizontalPadding, in Bounds maxTextBounds)
    {
        var width = maxTextBounds.Width + 2 * horizontalPadding;
        var height = maxTextBounds.Height + 2 * verticalPadding;
        var left = canvasWidth - yAxisWidth + leftOffset;

        return Bounds.CreateByCoordinateAndSize(left, y - height / 2, width, height);
    }

    /// <summary>
    /// The text is drawn from its baseline, so y is the bottom of the text inside the box.
    /// </summary>
    public static (float X, float Y) GetTextCoordinates(float horizontalPadding, float verticalPadding, Bounds rectBounds, in Bounds maxTextBounds)
    {
        var x = rectBounds.Left.ToFloat() + horizontalPadding;
        var y = (rectBounds.Top + verticalPadding + maxTextBounds.Height).ToFloat();
        return (x, y);
    }
}
