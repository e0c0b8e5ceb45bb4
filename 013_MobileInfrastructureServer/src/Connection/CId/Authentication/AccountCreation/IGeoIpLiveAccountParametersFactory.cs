/*
 * A distinct type over IGeoIpAccountParametersFactory that declares no members of its own.
 */
using System;
using Mobile.Domain.Account;
using Mobile.Domain.Repositories.Countries;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    public interface IGeoIpLiveAccountParametersFactory : IGeoIpAccountParametersFactory
    {
    }
}
