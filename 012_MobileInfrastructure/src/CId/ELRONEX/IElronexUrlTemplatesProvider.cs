/*
 * Declares three template getters; only the create-account template takes arguments, an
 * EnvironmentType and a withToken flag.
 */
using Mobile.Domain.Account;

namespace Mobile.Infrastructure.CId.ELRONEX
{
    public interface IElronexUrlTemplatesProvider
    {
        string GetCreateAccountUrlTemplate(EnvironmentType environmentType, bool withToken);
        string GetMyELRONEXUrlTemplate();
        string GetQuickDepositUrlTemplate();
    }
}
