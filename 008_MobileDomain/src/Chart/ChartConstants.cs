/*
 * Holds the shared chart tuning values: tap and aura distances in Diu, bar width and line style
 * limits, caps on drawings and indicators, opacity ranges and default colours. Everything is
 * either a compile-time constant or a static value set once when the class is first used.
 */
using System;
using Core.Tools.Extensions;
using Core.Tools.System;

namespace Mobile.Domain.Chart;

public static class ChartConstants
{
    public const double DefaultDistanceFromTradeToProtectionInDiu = 40;
    public const double AuraWidthInDiu = 10;
    public const double LinesTapDistanceInDiu = 20;
    public const double DotsTapDistanceInDiu = 20;
    public const double DuplicatedDrawingOffsetInDiu = 30;
        
    /// <summary>
    /// Bar width range in whole units. Both ends are included as written.
    /// </summary>
    public const int MinimumBarWidth = 3;
    public const int MaximumBarWidth = 300;        

    public const double TickVolumePartFromMainPanelHeight = 0.2;
    public const double TrendBarsVerticalOffsetPercentage = 0.05;
    /// <summary>
    /// Dash styles run from 0 to 5, but a dotted line starts at 1, so a dash of 0 is never valid
    /// for dots.
    /// </summary>
    public const int MinLineDash = 0;
    public const int MaxLineDash = 5;
    public const int MinLineDashForDots = 1;
    public const int MinLineWidth = 1;
    public const int MaxLineWidth = 5;
    public const int DefaultStepSize = 1;
    public const int MaxDrawingsCount = 30;

    /// <summary>
    /// The two indicator caps are both 15, so the non-overlay cap never binds below the overall
    /// one.
    /// </summary>
    public const int MaxIndicatorsCount = 15;
    public const int MaxNonOverlayIndicatorsCount = 15;        

    public static Argb ReadyToCreateProtectionArgb { get; } = Argb.From(255, 120, 144, 156);        

    public const int BoundsOffset = 21;

    public const int DrawingAuraWidthInDiu = 21;
    public const int LockedDrawingAuraWidthInDiu = 12;
    public const double DistanceForDuplicatePriceAlertInDiu = 20;

    public static readonly TimeSpan DoubleClickTimeOut = 1.Second();

    public static readonly Argb LockedArgb = Argb.From(255, 127, 127, 127);

    /// <summary>
    /// Static readonly initializers run in textual order, so LockedArgb above must stay declared
    /// before this line. DrawingLineAuraAlpha is a const, so its later position makes no
    /// difference.
    /// </summary>
    public static readonly Argb LockedAuraArgb = LockedArgb.WithAlpha(DrawingLineAuraAlpha);

    public static readonly Argb DefaultDrawingArgb = Argb.From(255, 170, 137, 198);

    public static Argb DefaultGreenArgb { get; } = Argb.From(255, 0, 147, 69);

    public static Argb DefaultRedArgb { get; } = Argb.From(255, 240, 88, 36);

    public static Argb TransparentArgb { get; } = Argb.From(0, 0, 0, 0);
    public static readonly Argb RiskRewardInvalidSizeArgb = Argb.From(255, 158, 160, 166);

    public static readonly byte AlphaForBackgroundInBubble = 224;


    public const byte DrawingLineAuraAlpha = 0x4D;

    /// <summary>
    /// The default opacity of 30 lies inside the 3 to 80 range set by the next two constants.
    /// </summary>
    public const int RiskRewardDefaultOpacity = 30;
    public const int RiskRewardMinOpacity = 3;
    public const int RiskRewardMaxOpacity = 80;

    /// <summary>
    /// The drawing opacity bounds give two floors, 0 and 5, and two ceilings, 60 and 100, so each
    /// drawing can pick its own range.
    /// </summary>
    public const int Drawing0PercentMinimumOpacity = 0;
    public const int Drawing5PercentMinimumOpacity = 5;
    public const int Drawing60PercentMaximumOpacity = 60;
    public const int DrawingMaximumOpacity = 100;

    public const uint ChartLoadingBarsCount = 1000;
}
