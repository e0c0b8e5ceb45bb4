/*
 * Starts creating a demo account; unlike the live controller, it takes a deposit amount.
 */
namespace Mobile.Domain.Account;

public interface ICreateDemoTraderAccountController : ICreateAccountController
{
    void Create(decimal deposit, string currency, decimal leverage, AccountArrangementType accountArrangement, bool isSwapFree,
        AccountCreationReason reason, string brokerName, string plantId);
}
