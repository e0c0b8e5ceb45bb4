/*
 * Declares an asynchronous proxy check bounded by a timeout that returns a nullable bool, so its
 * result can be true, false or null.
 */
using System;
using System.Threading.Tasks;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Connection
{
    public interface IForceIpProxyChecker
    {
        Task<bool?> IsProxyValidAsync(IProxyInfo proxyInfo, TimeSpan timeout);
    }
}
