/*
 * Paints an active handle as two filled circles at one point, the larger first so that the smaller
 * solid one stays visible on top of it.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.Domain.Geometry;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;
using Mobile.Views.Extensions;

namespace Mobile.Views.Drawings.ShapeRenderers;

/// <summary>
/// An active handle without anchor: a translucent outer disc with a solid inner dot, sized by
/// ActiveDotConstants.
/// </summary>
[Export(InstanceKind.Transitive, typeof(IActiveDotRenderer))]
public sealed class ActiveDotRenderer : IActiveDotRenderer
{
    /// <summary>
    /// Both radii are converted to pixels once, in the static initialiser, and are shared by every
    /// instance.
    /// </summary>
    private static readonly float _innerRadiusInPixels = ActiveDotConstants.ActiveDotInnerRadiusInDiu.ToPixelsFloat();
    private static readonly float _outerRadiusInPixels = ActiveDotConstants.ActiveDotOuterRadiusInDiu.ToPixelsFloat();

    public void Render(in DrawingsRendererArgs drawingArgs, PixelCoordinates pixelCoordinates, Argb argb)
    {
        var canvas = drawingArgs.PixelCanvas;
        // The outer disc uses the given colour with ActiveDotAlpha as its alpha; the inner dot
        // uses the colour unchanged.
        canvas.DrawCircle(pixelCoordinates, _outerRadiusInPixels, new PaintKey(argb.WithAlpha(ActiveDotConstants.ActiveDotAlpha), fillType: FillType.Fill));
        canvas.DrawCircle(pixelCoordinates, _innerRadiusInPixels, new PaintKey(argb, fillType: FillType.Fill));
    }
}
