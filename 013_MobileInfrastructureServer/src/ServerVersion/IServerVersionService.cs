/*
 * Asks the server for its version and returns a promise of the result.
 */
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.ServerVersion
{
    public interface IServerVersionService
    {
        IPromise<GetServerVersionResult> GetServerVersionAsync();
    }
}
