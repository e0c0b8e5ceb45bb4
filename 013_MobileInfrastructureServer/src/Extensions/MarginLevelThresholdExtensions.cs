using System;

namespace Mobile.Infrastructure.Server.Extensions;

/// <summary>
/// Margin level thresholds are percentages (50 means 50%); the proto carries them as whole
/// percents.
/// </summary>
public static class MarginLevelThresholdExtensions
{
    public static uint ToProtoMarginLevelThreshold(this decimal marginLevel) =>
        checked((uint)Math.Round(marginLevel, MidpointRounding.AwayFromZero));
}
