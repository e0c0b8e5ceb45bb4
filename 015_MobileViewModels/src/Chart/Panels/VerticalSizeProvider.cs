/*
 * Holds a panel's height in pixels and announces each change to it.
 */
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Chart.Panels;

[Export(InstanceKind.PerDependency, typeof(IVerticalSizeProvider))]
public sealed class VerticalSizeProvider : IVerticalSizeProvider
{
    private double _heightInPixels;

    public double HeightInPixels
    {
        get => _heightInPixels;
        set
        {
            // double.Equals, unlike ==, treats two NaN values as equal. So setting the same height
            // again, NaN included, raises nothing.
            if (_heightInPixels.Equals(value))
            {
                return;
            }

            _heightInPixels = value;
            HeightInPixelsChanged.Raise();
        }
    }

    public event Action HeightInPixelsChanged;
}
