using System;

namespace Mobile.ViewModels.Chart;

public interface IHorizontalSizeProvider
{
    double WidthInPixels { get; set; }
    double PreviousNonZeroWidthInPixels { get; }
    event Action WidthInPixelsChanged;
}
