/*
 * Creates a units view model from a size context and a symbol context.
 */
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Controls.SizeControl.UnitsControl
{
    public interface IUnitsViewModelFactory
    {
        IUnitsViewModel Create(ISizeContext sizeContext, ISymbolContext symbolContext);
    }
}
