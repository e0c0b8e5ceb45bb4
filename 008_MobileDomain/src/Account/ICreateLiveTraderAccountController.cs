/*
 * Starts creating a live account; it takes no deposit but has a limited-risk flag and a
 * first-account flag.
 */
namespace Mobile.Domain.Account;

public interface ICreateLiveTraderAccountController : ICreateAccountController
{
    void Create(string currency, decimal leverage, AccountArrangementType accountArrangementType, bool isSwapFree, bool isLimitedRisk,
        AccountCreationReason reason, string brokerName, string plantId, bool isFirstAccount);
}
