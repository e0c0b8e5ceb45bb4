/*
 * Hands out cancellation tokens so that at most one is live at a time: each request cancels the
 * previous token before creating a new one.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.ViewModels.Instrumentation.Cancellation;

[Export(withPublicInterfaces: typeof(ISingularCancellationTokenProvider))]
public class SingularCancellationTokenProvider : MemoryTrackingObject, ISingularCancellationTokenProvider
{
    private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;

    private IPrivateCancellationToken? _privateCancellationToken;

    public SingularCancellationTokenProvider(IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        _privateCancellationTokenFactory = privateCancellationTokenFactory;
    }

    /// <summary>
    /// For example, the first call returns token A. The second call cancels A and returns B, so
    /// work started with A sees cancellation.
    /// </summary>
    public IPublicCancellationToken CancelExistedAndCreateNew()
    {
        _privateCancellationToken?.TryCancel();

        _privateCancellationToken = _privateCancellationTokenFactory.Create();

        return _privateCancellationToken.PublicToken;
    }

    /// <summary>
    /// Cancels only the current token, because earlier ones were already cancelled when they were
    /// replaced.
    /// </summary>
    public void Dispose()
    {
        _privateCancellationToken?.TryCancel();
    }
}
