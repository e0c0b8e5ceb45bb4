/*
 * Declares three URL getters that each take a one-time token; the create-account getter also takes
 * an EnvironmentType.
 */
using Mobile.Domain.Account;

namespace Mobile.Infrastructure.CId.ELRONEX
{
    public interface IElronexUrlsProvider
    {
        string GetCreateAccountUrl(EnvironmentType environmentType, string oneTimeToken);
        string GetMyELRONEXUrl(string oneTimeToken);
        string GetQuickDepositUrl(string oneTimeToken);
    }
}
