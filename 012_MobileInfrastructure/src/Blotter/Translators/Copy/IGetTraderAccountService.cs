/*
 * Declares an asynchronous, cancellable lookup that turns a numeric trader login into an
 * ICIdTraderAccount.
 */
using System.Threading.Tasks;
using Mobile.Domain.CId.Account;
using Core.Tools.Cancellation;

namespace Mobile.Infrastructure.Blotter.Translators.Copy
{
    public interface IGetTraderAccountService
    {
        Task<ICIdTraderAccount> GetAsync(long traderLogin, IPublicCancellationToken cancellationToken);
    }
}
