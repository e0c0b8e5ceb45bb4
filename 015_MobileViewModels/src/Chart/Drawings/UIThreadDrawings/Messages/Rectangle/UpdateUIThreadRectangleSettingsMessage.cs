/*
 * Record giving a rectangle drawing's settings for a UI-thread update: line colour, dash, width
 * and opacity, fill colour and opacity, lock state and magnet type.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.Rectangle;

public sealed record UpdateUIThreadRectangleSettingsMessage(
    string DrawingId,
    Argb Argb,
    int LineDash,
    int LineWidth,
    int OpacityPercent,
    Argb FillArgb,
    int FillOpacityPercent,
    bool IsLocked,
    MagnetType MagnetType)
    : IUpdateUIThreadDrawingSettingsMessage;
