/*
 * Container-exported single-instance factory that returns a new, independent
 * CancellationTokenSource on every Create call, so callers get sources through an injectable
 * interface.
 */
using System.Threading;
using Core.Container;

namespace Mobile.Domain.Promises;

[Export(InstanceKind.SingleInstance, As = typeof(ICancellationTokenSourceFactory))]
public class CancellationTokenSourceFactory : ICancellationTokenSourceFactory
{
    public CancellationTokenSource Create()
    {
        return new CancellationTokenSource();
    }
}
