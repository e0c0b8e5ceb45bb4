/*
 * A disposable contract that declares no members of its own.
 */
namespace Mobile.ViewModels.Instrumentation.Cancellation;

public interface ISingularCancellationTokenProvider : IDisposable
{
}
