using Core.Tools.Threading;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Crosshair.CrosshairPanel;

/// <summary>
/// The price of a crosshair on the UI thread; null while the crosshair is not placed.
/// </summary>
internal sealed class CrosshairPriceValueSource : AbstractValueSource<double?>
{
    private double? _price;

    public CrosshairPriceValueSource() : base(ThreadKind.UI)
    {
    }

    public override double? Value => _price;

    public void SetPrice(double? price)
    {
        if (_price == price)
        {
            return;
        }

        _price = price;
        Invalidate();
    }
}
