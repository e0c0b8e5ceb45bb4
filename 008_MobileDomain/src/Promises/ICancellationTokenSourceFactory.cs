/*
 * Produces CancellationTokenSource instances, which are IDisposable.
 */
using System.Threading;

namespace Mobile.Domain.Promises
{
    public interface ICancellationTokenSourceFactory
    {
        CancellationTokenSource Create();
    }
}
