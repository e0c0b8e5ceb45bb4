/*
 * Takes a symbol state and describes it, returning nothing to the caller.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Symbols
{
    public interface ISymbolStateDescriptionService
    {
        void DescribeSymbolState(SymbolState symbolState);
    }
}
