/*
 * Carries one retracement drawing's settings, from its levels and styling to its lock state and
 * magnet mode.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciRetracement;

public sealed record UpdateUIThreadFibonacciRetracementSettingsMessage(
    string DrawingId,
    UIThreadDrawingLevel[] Levels,
    int OpacityPercent,
    bool ShowPrices,
    Argb Argb,
    int LineDash,
    int LineWidth,
    bool IsLocked,
    MagnetType MagnetType) : IUpdateUIThreadDrawingSettingsMessage;
