/*
 * Declares the factory that creates new private cancellation tokens.
 */
namespace Core.Tools.Cancellation;

public interface IPrivateCancellationTokenFactory
{
    IPrivateCancellationToken Create();
}
