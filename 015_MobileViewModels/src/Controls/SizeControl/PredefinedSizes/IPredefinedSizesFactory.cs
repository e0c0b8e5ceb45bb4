/*
 * Produces the predefined size items for a given symbol.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Controls.SizeControl.PredefinedSizes
{
    public interface IPredefinedSizesFactory
    {
        IEnumerable<SizeControlItem> Create(ISymbol symbolModel);
    }
}
