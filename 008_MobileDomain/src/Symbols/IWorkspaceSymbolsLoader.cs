/*
 * Loads symbols and a collection of strings asynchronously and returns both as an unnamed two-item
 * tuple, with cancellation support.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Symbols
{
    public interface IWorkspaceSymbolsLoader
    {
        Task<(IReadOnlyCollection<ISymbol>, IReadOnlyCollection<string>)> LoadAsync(IPublicCancellationToken publicCancellationToken);
    }
}
