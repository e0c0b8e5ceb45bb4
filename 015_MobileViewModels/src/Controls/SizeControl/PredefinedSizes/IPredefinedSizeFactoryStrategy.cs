/*
 * Strategy that supplies a symbol's size constraints and predefined items, and builds a single
 * item from a display value.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Controls.SizeControl.PredefinedSizes
{
    public interface IPredefinedSizeFactoryStrategy
    {
        ISizeConstraints GetConstraints(ISymbol symbolModel);
        IEnumerable<SizeControlItem> GetItems(ISymbol symbolModel);
        SizeControlItem Create(decimal displayValue, ISymbol symbolModel);
    }
}
