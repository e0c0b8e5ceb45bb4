/*
 * Active-dot sizes in DIU and alpha; the inner radius is LineType.Dash's default.
 */
namespace Mobile.Views.Drawings;

public static class ActiveDotConstants
{
    public const int ActiveDotInnerRadiusInDiu = 6;
    public const int ActiveDotOuterRadiusInDiu = 12;
    public const byte ActiveDotAlpha = 77;
}
