using Core.Tools.Extensions;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Canvas;

namespace Mobile.Views.Drawings.ShapeRenderers;

/// <summary>
/// The paints the drawing shapes share: a line from its parameters, the halo drawn under a
/// selected line (in the line's colour, or the fixed locked colour when the drawing is locked) and
/// a fill. Opacity percents are scaled to an alpha, e.g. 50% gives 127.
/// </summary>
public static class DrawingPaintKeys
{
    private const int AuraWidthInDiu = 21;
    private const int LockedAuraWidthInDiu = 12;
    private const byte AuraAlpha = 77;

    public static PaintKey Line(LineParameters lineParameters)
    {
        return PaintKey.CreateFromLineParameters(lineParameters);
    }

    public static PaintKey Aura(LineParameters lineParameters, bool isLocked)
    {
        return isLocked
            ? new PaintKey(ChartConstants.LockedAuraArgb, LockedAuraWidthInDiu.ToPixelsFloat(), FillType.Stroke, cap: Cap.Round)
            : new PaintKey(lineParameters.Argb.WithAlpha(AuraAlpha), AuraWidthInDiu.ToPixelsFloat(), FillType.Stroke, cap: Cap.Round);
    }

    public static PaintKey Fill(FillParameters fillParameters)
    {
        return new PaintKey(fillParameters.Argb.WithAlpha(ToAlpha(fillParameters.OpacityPercent)), fillType: FillType.Fill);
    }

    public static byte ToAlpha(int opacityPercent)
    {
        return (byte)(System.Math.Clamp(opacityPercent, 0, 100) * 255 / 100);
    }
}
