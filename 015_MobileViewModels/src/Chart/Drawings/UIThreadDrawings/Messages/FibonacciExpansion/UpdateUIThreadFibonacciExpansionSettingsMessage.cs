/*
 * Record carrying a Fibonacci expansion's levels, opacity, price display, colour, line, lock and
 * magnet settings.
 */
using Core.Tools.System;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.ViewModels.Chart.Drawings.UIThreadDrawings.Messages.FibonacciExpansion;

/// <summary>
/// Record equality compares the Levels array by reference, not element by element.
/// </summary>
public sealed record UpdateUIThreadFibonacciExpansionSettingsMessage
(
  string DrawingId
, UIThreadDrawingLevel[] Levels
, int OpacityPercent
, bool ShowPrices
, Argb Argb
, int LineDash
, int LineWidth
, bool IsLocked
, MagnetType MagnetType
) : IUpdateUIThreadDrawingSettingsMessage;
