using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols.Promises;

namespace Mobile.Domain.Symbols
{
    public static class SymbolRepositoryExtensions
    {
        /// <summary>
        /// Looks a symbol up by id without a cancellation token and waits for the result. Awaiting
        /// throws PromiseCancelledException if the lookup is cancelled.
        /// </summary>
        public static async Task<GetSymbolModelPromiseResult> GetSymbolModelById(this ISymbolRepository symbolRepository, long symbolId)
        {
            return await symbolRepository.GetSymbolModelById(symbolId, PublicCancellationToken.None);
        }
    }
}
