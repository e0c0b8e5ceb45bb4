using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Geo;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    public interface ICreateDefaultLinkedAccountParamsProvider
    {
        CreateDefaultLinkedAccountParams CreateForAccountType(EnvironmentType environmentType);
    }
}
