/*
 * Demo account creation parameters: the shared fields go to CreateAccountParameters, and only the
 * starting deposit is added here; it is read-only after construction.
 */
namespace Mobile.Domain.Account.Params;

public class CreateDemoAccountParameters : CreateAccountParameters
{
    public CreateDemoAccountParameters(string currency, decimal leverage, AccountArrangementType accountArrangementType, bool isSwapFree,
        string groupId, decimal deposit, string brokerName, string plantId)
        : base(currency, leverage, accountArrangementType, isSwapFree, groupId, brokerName, plantId)
    {
        Deposit = deposit;
    }

    public decimal Deposit { get; }
}
