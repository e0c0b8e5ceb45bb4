/*
 * Declares three PickUrlTemplate overloads, chosen at compile time by argument type:
 * IOpenAccountInfo with a withToken flag, IMyElronexInfo, or IDepositInfo. Each returns a template
 * string.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration.Elronex;

namespace Mobile.Infrastructure.CId.ELRONEX
{
    public interface IElronexUrlTemplatesPicker
    {
        string PickUrlTemplate(IOpenAccountInfo openAccountInfo, bool withToken);
        string PickUrlTemplate(IMyElronexInfo myElronexInfo);
        string PickUrlTemplate(IDepositInfo openAccountInfo);
    }
}
