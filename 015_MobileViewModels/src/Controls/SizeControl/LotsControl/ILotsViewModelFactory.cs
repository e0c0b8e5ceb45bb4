/*
 * Creates a lots view model from a size context and a symbol context.
 */
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Controls.SizeControl.LotsControl
{
    public interface ILotsViewModelFactory
    {
        ILotsViewModel Create(ISizeContext sizeContext, ISymbolContext symbolContext);
    }
}
