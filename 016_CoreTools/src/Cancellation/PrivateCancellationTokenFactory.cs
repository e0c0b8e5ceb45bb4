/*
 * Registers a singleton factory whose Create returns a new, uncanceled PrivateCancellationToken on
 * every call.
 */
using Core.Container;

namespace Core.Tools.Cancellation;

[Export(typeof(IPrivateCancellationTokenFactory), InstanceKind.Singleton)]
public class PrivateCancellationTokenFactory : IPrivateCancellationTokenFactory
{
    public IPrivateCancellationToken Create() => new PrivateCancellationToken();
}
