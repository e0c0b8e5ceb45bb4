/*
 * A ready-status provider that maps a country to the parameters for creating a default linked
 * account.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Countries;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    public interface IGeoIpAccountParametersFactory : IReadyStatusProvider
    {
        CreateDefaultLinkedAccountParams GetParamsByGeoIp(ICountry country);
    }
}
