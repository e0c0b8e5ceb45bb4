using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciFan;

/// <summary>
/// Represents a message for updating the settings of a Fibonacci fan UI thread drawing.
/// </summary>
public sealed record UpdateUIThreadFibonacciFanSettingsMessage(
    string DrawingId,
    UIThreadDrawingLevel[] PriceLevels,
    UIThreadDrawingLevel[] TimeLevels,
    int OpacityPercent,
    Argb Argb,
    int LineDash,
    int LineWidth,
    bool IsLocked,
    bool ShowPrices,
    MagnetType MagnetType) : IUpdateUIThreadDrawingSettingsMessage;
