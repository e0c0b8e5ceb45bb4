/*
 * Creates a stake view model from a size context and a symbol context.
 */
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Controls.SizeControl.StakeControl
{
    public interface IStakeViewModelFactory
    {
        IStakeViewModel Create(ISizeContext sizeContext, ISymbolContext symbolContext);
    }
}
