using Core.Tools.Cancellation;

namespace Core.Tools.Callbacks;

/// <summary>
/// Wraps an action so that calling the wrapper after the token was cancelled does nothing.
/// </summary>
public interface ICancelableActionFactory
{
    Action Create(Action action, IPublicCancellationToken cancellationToken);
}
