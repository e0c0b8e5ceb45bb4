/*
 * Creates a fake-stake size view model bound to a size context and a symbol context.
 */
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Controls.SizeControl.FakeStakeControl
{
    public interface IFakeStakeViewModelFactory
    {
        IFakeStakeViewModel Create(ISizeContext sizeContext, ISymbolContext symbolContext);
    }
}
