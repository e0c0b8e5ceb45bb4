/*
 * Strategy for stake presets: it reads the symbol's stake constraints and turns each standard
 * stake into an item whose Size is built directly from the stake amount.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Controls.SizeControl.PredefinedSizes;
using Mobile.ViewModels.Orders.Volume;

namespace Mobile.ViewModels.Controls.SizeControl.StakeControl;

public class PredefinedStakesFactoryStrategy : IPredefinedSizeFactoryStrategy
{
    public ISizeConstraints GetConstraints(ISymbol symbolModel)
    {
        return symbolModel.StakeConstraints;
    }

    public IEnumerable<SizeControlItem> GetItems(ISymbol symbolModel)
    {
        return PredefinedSizeValues.GetStandardStakes().Select(value => Create(value, symbolModel));
    }

    /// <summary>
    /// Also used by PredefinedSizesFactory to create the extra minimum or maximum item. Its result
    /// ignores the symbol, so the same display value always yields the same stake Size.
    /// </summary>
    public SizeControlItem Create(decimal displayValue, ISymbol symbolModel)
    {
        Size size = Size.FromStake(displayValue);
        return new SizeControlItem(displayValue, size);
    }
}
