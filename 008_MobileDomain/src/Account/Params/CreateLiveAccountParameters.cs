/*
 * Live account creation parameters: the shared fields go to CreateAccountParameters, and the
 * limited-risk flag and the trader access rights are added here. Unlike the demo form there is no
 * deposit, and every value is fixed at construction.
 */
using Mobile.Domain.Traders;

namespace Mobile.Domain.Account.Params;

public class CreateLiveAccountParameters : CreateAccountParameters
{
    public CreateLiveAccountParameters(string currency, decimal leverage, AccountArrangementType accountArrangementType, bool isSwapFree,
        string groupId, bool isLimitedRisk, TraderAccessRights accessRights, string brokerName, string plantId)
        : base(currency, leverage, accountArrangementType, isSwapFree, groupId, brokerName, plantId)
    {
        IsLimitedRisk = isLimitedRisk;
        AccessRights = accessRights;
    }

    public bool IsLimitedRisk { get; }

    public TraderAccessRights AccessRights { get; }
}
