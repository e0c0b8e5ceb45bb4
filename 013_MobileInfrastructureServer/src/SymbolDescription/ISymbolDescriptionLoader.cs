/*
 * Loads a symbol's description by id asynchronously, possibly null, with a cancellation token;
 * reports ready status.
 */
using System.Threading;
using System.Threading.Tasks;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.SymbolDescription;

namespace Mobile.Infrastructure.Server.SymbolDescription;

public interface ISymbolDescriptionLoader : IReadyStatusProvider
{
	Task<ISymbolDescription?> LoadAsync(long symbolId, CancellationToken cancellationToken);
}
