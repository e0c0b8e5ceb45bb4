using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Controls.SizeControl.PredefinedSizes;
using Mobile.ViewModels.Orders.Volume;

namespace Mobile.ViewModels.Controls.SizeControl.LotsControl;

/// <summary>
/// Presets are the standard volumes expressed in lots of the symbol, so 100,000 units of a symbol
/// with a lot size of 100,000 shows as 1 lot. Each one carries a Size built from that quantity.
/// </summary>
public class PredefinedLotsFactoryStrategy : IPredefinedSizeFactoryStrategy
{
    public ISizeConstraints GetConstraints(ISymbol symbolModel)
    {
        return symbolModel.LotsConstraints;
    }

    public IEnumerable<SizeControlItem> GetItems(ISymbol symbolModel)
    {
        // Without a lot size no volume can be expressed in lots, so there are no presets.
        if (symbolModel.LotSize == decimal.Zero)
        {
            return Enumerable.Empty<SizeControlItem>();
        }

        return PredefinedSizeValues.Standard.Volumes.Select(volume => Create(volume / symbolModel.LotSize, symbolModel));
    }

    public SizeControlItem Create(decimal displayValue, ISymbol symbolModel)
    {
        // DisplayValue is the number of lots; PredefinedSizesFactory compares it against the lots
        // constraints.
        Size size = Size.FromQuantity(displayValue, symbolModel.LotSize);
        return new SizeControlItem(displayValue, size);
    }
}
