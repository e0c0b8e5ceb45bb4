/*
 * Cancellable async update of the symbols in the blotter filter, returning success.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Blotter.Filter.Update
{
    public interface IUpdateSymbolsInBlotterFilterService
    {
        Task<bool> UpdateSymbolsAsync(IPublicCancellationToken cancellationToken);
    }
}
