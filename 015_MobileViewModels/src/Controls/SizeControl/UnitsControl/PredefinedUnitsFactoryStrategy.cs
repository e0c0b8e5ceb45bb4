/*
 * Strategy for unit presets: it reads the symbol's units constraints and turns each standard
 * volume into an item whose Size is derived from that volume and the symbol's lot size.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Controls.SizeControl.PredefinedSizes;
using Mobile.ViewModels.Orders.Volume;

namespace Mobile.ViewModels.Controls.SizeControl.UnitsControl;

public class PredefinedUnitsFactoryStrategy : IPredefinedSizeFactoryStrategy
{
    public ISizeConstraints GetConstraints(ISymbol symbolModel)
    {
        return symbolModel.UnitsConstraints;
    }

    public IEnumerable<SizeControlItem> GetItems(ISymbol symbolModel)
    {
        return PredefinedSizeValues.Standard.Volumes.Select(volume => Create(volume, symbolModel));
    }

    /// <summary>
    /// The same display value gives different Sizes on symbols with different LotSize values, so
    /// items from one symbol should not be reused for another.
    /// </summary>
    public SizeControlItem Create(decimal displayValue, ISymbol symbolModel)
    {
        Size size = Size.FromVolume(displayValue, symbolModel.LotSize);
        return new SizeControlItem(displayValue, size);
    }
}
