/*
 * Holds the chart's settable pixel width, its previous non-zero width and an event for width
 * changes.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.Panels;
using System;

namespace Mobile.ViewModels.Chart;

public interface IHorizontalSizeProvider
{
    double WidthInPixels { get; set; }
    double PreviousNonZeroWidthInPixels { get; }
    event Action WidthInPixelsChanged;
}
