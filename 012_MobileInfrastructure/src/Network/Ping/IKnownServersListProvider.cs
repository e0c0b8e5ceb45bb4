/*
 * Declares a parameterless getter for a read-only collection of server strings.
 */
using System.Collections.Generic;

namespace Mobile.Infrastructure.Network.Ping
{
    public interface IKnownServersListProvider
    {
        IReadOnlyCollection<string> GetList();
    }
}
