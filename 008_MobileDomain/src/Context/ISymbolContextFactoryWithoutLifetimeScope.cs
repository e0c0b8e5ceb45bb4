/*
 * Creates symbol contexts in one of two ways: asynchronously and cancellably from a desired symbol
 * name, or synchronously from a symbol model.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Context
{
    public interface ISymbolContextFactoryWithoutLifetimeScope
    {
        Task<ISymbolContext> CreateForSomeSymbolAsync(string desiredSymbolName, IPublicCancellationToken cancellationToken);
        ISymbolContext CreateForSymbol(ISymbol symbolModel);
    }
}
