/*
 * Sends demo deposits and withdrawals of an amount with a comment, each giving a bool result, with
 * readiness reported by the extended status provider.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.FundsManagement
{
    public interface IFundsManagementRequestService : IReadyStatusProviderExtended
    {
        Task<bool> SendWithdrawalDemoAsync(decimal amount, string comment);
        Task<bool> SendDepositDemoAsync(decimal amount, string comment);
    }
}
