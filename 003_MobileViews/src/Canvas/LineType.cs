using Core.Tools.Extensions;
using Mobile.ViewModels.Extensions;
using Mobile.Views.Drawings;

namespace Mobile.Views.Canvas;

/// <summary>
/// Line type definition. A null <see cref="Pattern" /> means a solid line
/// </summary>
public readonly struct LineType : IEquatable<LineType>
{
    /// <summary>
    /// Converted to pixels once at type initialization. Pattern units: 1 on, 2 off.
    /// </summary>
    private static readonly float[] _dotPattern =
    [
        1.ToPixelsFloat(),
        2.ToPixelsFloat(),
    ];

    /// <summary>
    /// Pixel lengths from 6 on, 6 off, 2 on, 6 off.
    /// </summary>
    private static readonly float[] _dashAndDotPattern =
    [
        6.ToPixelsFloat(),
        6.ToPixelsFloat(),
        2.ToPixelsFloat(),
        6.ToPixelsFloat(),
    ];

    /// <summary>
    /// Only the factories set this. Dot and DashAndDot hand out shared arrays, which must not be
    /// modified.
    /// </summary>
    public float[]? Pattern { get; private init; }

    /// <summary>
    /// Pattern that represents dashed line. The pattern must have a multiple of 2 size
    /// </summary>
    /// <param name="dashSizeInDiu">Size of each sub element in DIU, converted to pixels</param>
    /// <returns>Line type that represents dash parameters</returns>
    public static LineType Dash(float dashSizeInDiu = ActiveDotConstants.ActiveDotInnerRadiusInDiu)
    {
        // The default of 6 DIU gives equal on and off lengths of 6 DIU in pixels.
        var dashSizeInPixels = dashSizeInDiu.ToPixels().ToFloat();

        return new LineType
        {
            Pattern =
            [
                dashSizeInPixels,
                dashSizeInPixels,
            ],
        };
    }

    /// <summary>
    /// Returns line type that represents dot line
    /// </summary>
    /// <returns>Line type that represents dotted line</returns>
    public static LineType Dot()
    {
        // Every call returns the same array instance.
        return new LineType { Pattern = _dotPattern };
    }

    public static LineType DashAndDot()
    {
        return new LineType { Pattern = _dashAndDotPattern };
    }

    /// <summary>
    /// Returns line type that represents regular solid line
    /// </summary>
    /// <returns>Default line type that represents solid line</returns>
    public static LineType Solid()
    {
        // Leaves Pattern null, which is how a solid line is recognized.
        return default;
    }

    public bool Equals(LineType other)
    {
        if (Pattern is null && other.Pattern is null)
            return true;
        // A solid line never equals a patterned one.
        if (Pattern is not null && other.Pattern is null || Pattern is null && other.Pattern is not null)
            return false;

        var arr1 = Pattern.NotNull();
        var arr2 = other.Pattern.NotNull();

        if (arr1.Length != arr2.Length)
            return false;

        // Compared element by element, so separate arrays with the same lengths are equal.
        for (var i = 0; i < arr1.Length; i++)
        {
            if (arr1[i] != arr2[i])
                return false;
        }

        return true;
    }

    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;

        return obj is LineType type && Equals(type);
    }

    public override int GetHashCode()
    {
        // Returns 0 for solid lines, matching Equals treating all null patterns as equal.
        if (Pattern is null)
            return 0;

        var hc = 1;
        foreach (var item in Pattern)
        {
            unchecked
            {
                hc = (hc * 397) ^ item.GetHashCode();
            }
        }

        return hc;
    }
}
