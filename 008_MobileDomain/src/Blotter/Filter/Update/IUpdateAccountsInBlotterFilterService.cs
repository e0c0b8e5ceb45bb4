/*
 * Cancellable async update of the accounts in the blotter filter, returning success.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Blotter.Filter.Update
{
    public interface IUpdateAccountsInBlotterFilterService
    {
        Task<bool> UpdateAccountsAsync(IPublicCancellationToken cancellationToken);
    }
}
