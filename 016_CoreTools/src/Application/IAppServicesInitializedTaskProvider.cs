using Core.Tools.Cancellation;

namespace Core.Tools.Application;

/// <summary>
/// Tells when the application's services are built and initialized.
/// </summary>
public interface IAppServicesInitializedTaskProvider
{
    bool IsInitialized { get; }

    /// <summary>
    /// Completes once the services are initialized.
    /// </summary>
    Task InitializedTask { get; }

    /// <summary>
    /// Runs the action on the main thread once the services are initialized (at once, queued, if
    /// they already are).
    /// </summary>
    void ExecuteInMainThreadWhenInitialized(Action action, string actionName);

    /// <summary>
    /// As above; the action is skipped when the token is canceled before it runs.
    /// </summary>
    void ExecuteInMainThreadWhenInitialized(Action action, string actionName, IPublicCancellationToken cancellationToken);

    /// <summary>
    /// Called by the initializer once the application-wide instances are in place; the task completes when
    /// the services are marked initialized.
    /// </summary>
    void StartInitializing();
}
