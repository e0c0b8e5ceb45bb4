/*
 * Ready-status provider that exposes the server version as a plain string.
 */
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.ServerVersion
{
    public interface IServerVersionRepository : IReadyStatusProvider
    {
        string ServerVersion { get; }
    }
}
