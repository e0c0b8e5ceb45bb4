/*
 * Creates a size view model from a size context and a symbol context.
 */
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Controls.SizeControl
{
    public interface ISizeViewModelFactory
    {
        ISizeViewModel Create(ISizeContext sizeContext, ISymbolContext symbolContext);
    }
}
