/*
 * A ready-status provider that builds the parameters for a default linked account for a given
 * environment type.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Geo;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    public interface ICreateDefaultLinkedAccountParamsProvider : IReadyStatusProvider
    {
        CreateDefaultLinkedAccountParams CreateForAccountType(EnvironmentType environmentType);
    }
}
