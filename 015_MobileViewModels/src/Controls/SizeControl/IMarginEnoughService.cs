/*
 * Asynchronously checks whether margin suffices for a size on a symbol, using a defer exchanger
 * and a cancellation token. Readiness is reported through the extended ready-status contract.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Sizes;
using Core.Tools.Cancellation;

namespace Mobile.ViewModels.Controls.SizeControl
{
    public interface IMarginEnoughService : IReadyStatusProviderExtended
    {
        Task<bool> IsEnoughAsync(ISymbol symbol, Size size, IDeferExchanger deferExchanger, IPublicCancellationToken publicCancellationToken);
    }
}
