using Core.Tools.Extensions;
using Core.Tools.System;
using Mobile.ViewModels.Extensions;

namespace Mobile.Views.Canvas;

/// <summary>
/// Value-type paint description. Two keys are equal only when all thirteen fields match.
/// </summary>
public readonly struct PaintKey : IEquatable<PaintKey>
{
    public PaintKey(
        Argb argb,
        float strokeWidth = 0,
        FillType fillType = FillType.Stroke,
        bool antiAlias = true,
        float textSize = 0,
        LineType lineType = default,
        Cap? cap = default,
        bool dither = false,
        ColorFilterSettings colorFilterSettings = default,
        float? strokeMiter = 0,
        LineJoin lineJoin = LineJoin.Miter,
        bool isBold = false,
        bool isItalic = false)
    {
        Argb = argb;
        Dither = dither;
        StrokeWidth = strokeWidth;
        FillType = fillType;
        AntiAlias = antiAlias;
        TextSize = textSize;
        LineType = lineType;
        Cap = cap;
        ColorFilterSettings = colorFilterSettings;
        // The default here is 0, not null, and StrokeMiter takes part in both Equals and the hash.
        StrokeMiter = strokeMiter;
        LineJoin = lineJoin;
        IsBold = isBold;
        IsItalic = isItalic;
    }

    /// <summary>
    /// The form the trend bar drawers use: colour, width, fill and antialiasing, the rest default.
    /// </summary>
    public PaintKey(Argb argb, float strokeWidth, FillType fillType, bool useAntialiasing)
        : this(argb, strokeWidth, fillType, antiAlias: useAntialiasing)
    {
    }

    /// <summary>
    /// Colour and fill type only, the rest default; the form the handle dots use.
    /// </summary>
    public PaintKey(Argb argb, FillType type)
        : this(argb, fillType: type)
    {
    }

    /// <summary>
    /// The long form the drawing frame renderers use. The miter limit counts only with
    /// useMiterLimit; continuity between blocks, clipping by the shape area and dynamic text size
    /// are hints this key does not carry.
    /// </summary>
    public PaintKey(
        Argb color,
        float width,
        FillType fillType,
        bool isAntialias,
        int continuityBetweenBlocks,
        LineType lineType,
        Cap? cap,
        bool useMiterLimit,
        ColorFilterSettings colorFilterSettings,
        float miterLimit,
        LineJoin lineJoin,
        bool clipByCurrentRenderShapeArea,
        bool useTextDynamicSize)
        : this(color, width, fillType, isAntialias, lineType: lineType, cap: cap, colorFilterSettings: colorFilterSettings,
            strokeMiter: useMiterLimit ? miterLimit : 0, lineJoin: lineJoin)
    {
    }

    public Argb Argb { get; }

    public float StrokeWidth { get; }

    public FillType FillType { get; }

    public bool AntiAlias { get; }

    public float TextSize { get; }

    public LineType LineType { get; }

    public Cap? Cap { get; }

    public bool Dither { get; }

    public ColorFilterSettings ColorFilterSettings { get; }

    public LineJoin LineJoin { get; }

    public float? StrokeMiter { get; }

    public bool IsItalic { get; }

    public bool IsBold { get; }

    /// <summary>
    /// float.Equals treats NaN as equal to NaN, so a NaN width still matches itself.
    /// </summary>
    public bool Equals(PaintKey other)
    {
        return Argb.Equals(other.Argb) && StrokeWidth.Equals(other.StrokeWidth) && FillType == other.FillType && AntiAlias == other.AntiAlias && TextSize.Equals(other.TextSize) &&
               LineType.Equals(other.LineType) && Cap == other.Cap && Dither == other.Dither && ColorFilterSettings.Equals(other.ColorFilterSettings) && StrokeMiter == other.StrokeMiter &&
               LineJoin == other.LineJoin && IsBold == other.IsBold && IsItalic == other.IsItalic;
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;

        return obj is PaintKey key && Equals(key);
    }

    /// <summary>
    /// Combines every field that Equals compares, so equal keys hash the same.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            var hashCode = Argb.GetHashCode();
            hashCode = (hashCode * 397) ^ StrokeWidth.GetHashCode();
            hashCode = (hashCode * 397) ^ (int)FillType;
            hashCode = (hashCode * 397) ^ AntiAlias.GetHashCode();
            hashCode = (hashCode * 397) ^ TextSize.GetHashCode();
            hashCode = (hashCode * 397) ^ LineType.GetHashCode();
            hashCode = (hashCode * 397) ^ Cap.GetHashCode();
            hashCode = (hashCode * 397) ^ Dither.GetHashCode();
            hashCode = (hashCode * 397) ^ ColorFilterSettings.GetHashCode();
            hashCode = (hashCode * 397) ^ StrokeMiter.GetHashCode();
            hashCode = (hashCode * 397) ^ LineJoin.GetHashCode();
            hashCode = (hashCode * 397) ^ IsBold.GetHashCode();
            hashCode = (hashCode * 397) ^ IsItalic.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// Converts the color, opacity, width and dash of the received lineParameters to a PaintKey,
    /// which is used in rendering lines of drawings.
    /// </summary>
    /// <param name="lineParameters">LineParameters to be converted to PaintKey.</param>
    /// <returns>A PaintKey object in accordance with the passed parameters of lineParameters.</returns>
    public static PaintKey CreateFromLineParameters(Domain.Chart.LineParameters lineParameters)
    {
        // A Dash of 0 means solid. Any other value is passed as a dash size in DIU.
        var lineType = lineParameters.Dash == 0
            ? LineType.Solid()
            : LineType.Dash(lineParameters.Dash);

        var paintKey = new PaintKey(
            argb: lineParameters.Argb.WithAlpha((byte)(lineParameters.OpacityPercent * 255 / 100)),
            strokeWidth: (float)lineParameters.WidthInDiu.ToPixels(),
            lineType: lineType);

        return paintKey;
    }
}
