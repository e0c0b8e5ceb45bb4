/*
 * Ready-status provider that returns one symbol's description asynchronously, cancellable through
 * a standard CancellationToken.
 */
using System.Threading;
using System.Threading.Tasks;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.SymbolDescription
{
    public interface ISymbolDescriptionRepository : IReadyStatusProvider
    {
        Task<ISymbolDescription> GetAsync(long symbolId, CancellationToken cancellationToken);
    }
}
