/*
 * Narrows IGeoIpAccountParametersFactory to a distinct type without adding members.
 */
using Mobile.Domain.Account;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    public interface IGeoIpDemoAccountParametersFactory : IGeoIpAccountParametersFactory
    {
    }
}
