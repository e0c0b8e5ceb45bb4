/*
 * Builds bounds from the A and C corners and paints each layer only when it would show. The
 * background needs an opacity above zero, the halo needs a selection and a border, the border
 * needs an opacity above zero, and the text must be non-empty.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Drawings.Shapes;
using Mobile.ViewModels.Chart.Geometry;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;

namespace Mobile.Views.Drawings.ShapeRenderers;

/// <summary>
/// Draws a text box: its background, the halo when selected, its border and the wrapped text,
/// in that order, inside the rectangle spanned by A and C.
/// </summary>
[Export(InstanceKind.Transitive, typeof(ITextFrameRenderer))]
public sealed class TextFrameRenderer : ITextFrameRenderer
{
    public void Render(ITextFrameShape shape, in DrawingsRendererArgs drawingArgs, bool isSelected, bool isLocked)
    {
        var canvas = drawingArgs.PixelCanvas;
        var a = shape.APixelCoordinates;
        var c = shape.CPixelCoordinates;
        // Unlike the rectangle renderer, the corners are used as they are, with no adjustment to
        // the canvas.
        var bounds = Bounds.CreateByRectCoordinates(Math.Min(a.X, c.X), Math.Min(a.Y, c.Y), Math.Max(a.X, c.X), Math.Max(a.Y, c.Y));

        if (shape.BackgroundOpacityPercent > 0)
        {
            // The background paint is the shape's colour with its alpha replaced by the one
            // derived from the opacity percent.
            var backgroundPaintKey = new PaintKey(shape.BackgroundArgb.WithAlpha(DrawingPaintKeys.ToAlpha(shape.BackgroundOpacityPercent)), fillType: FillType.Fill);
            canvas.DrawRect(in bounds, in backgroundPaintKey);
        }

        var borderLineParameters = shape.BorderLineParameters;
        // A box without border parameters shows no halo even when selected, because the halo takes
        // its style from the border.
        if (isSelected && borderLineParameters != null)
        {
            var auraPaintKey = DrawingPaintKeys.Aura(borderLineParameters, isLocked);
            canvas.DrawRect(in bounds, in auraPaintKey);
        }

        if (borderLineParameters != null && shape.BorderOpacityPercent > 0)
        {
            // The record copy keeps the border's style but takes the shape's own border opacity,
            // which overrides any opacity in the line parameters.
            var borderPaintKey = DrawingPaintKeys.Line(borderLineParameters with { OpacityPercent = shape.BorderOpacityPercent });
            canvas.DrawRect(in bounds, in borderPaintKey);
        }

        var textParameters = shape.TextParameters;
        // The frame is already drawn at this point, so an empty box still shows its background and
        // border.
        if (textParameters == null || string.IsNullOrEmpty(textParameters.Text))
            return;

        var textPaintKey = new PaintKey(textParameters.Argb.WithAlpha(DrawingPaintKeys.ToAlpha(textParameters.OpacityPercent)),
            fillType: FillType.Fill,
            textSize: textParameters.TextSize.ToPixelsFloat(),
            isBold: textParameters.IsBold,
            isItalic: textParameters.IsItalic);
        // The text is wrapped inside the same bounds as the frame.
        canvas.DrawTextMultiline(textParameters.Text, bounds, in textPaintKey);
    }
}
