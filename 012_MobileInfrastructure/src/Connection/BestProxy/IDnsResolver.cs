/*
 * Declares asynchronous resolution of a host name into a sequence of IP address strings, without
 * cancellation.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Connection.BestProxy
{
    public interface IDnsResolver
    {
        Task<IEnumerable<string>> GetIPAddressListAsync(string hostName);
    }
}
