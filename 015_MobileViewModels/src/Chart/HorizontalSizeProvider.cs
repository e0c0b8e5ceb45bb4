/*
 * Tracks the chart's width in pixels and notifies listeners through WidthInPixelsChanged when it
 * changes by at least 0.0001.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.Panels;
using System;

namespace Mobile.ViewModels.Chart;

[Export(InstanceKind.AlwaysNew, typeof(IHorizontalSizeProvider))]
public class HorizontalSizeProvider : IHorizontalSizeProvider
{
    private double _widthInPixels;
    public double WidthInPixels
    {
        get => _widthInPixels;

        set
        {
            if (Math.Abs(_widthInPixels - value ) < 0.0001)
            {
                return;
            }

            // Only positive widths are remembered, so after a change to 0 the previous non-zero
            // width still holds the last visible width.
            if (_widthInPixels > 0)
            {
                PreviousNonZeroWidthInPixels = _widthInPixels;
            }

            _widthInPixels = value;

            WidthInPixelsChanged.Raise();
        }
    }

    public double PreviousNonZeroWidthInPixels { get; private set; }

    public event Action WidthInPixelsChanged;
}
