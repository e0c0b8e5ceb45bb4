/*
 * Starts an object's pending asynchronous initialization when it has not started yet and returns
 * the task that callers can await. Objects without IAsyncInitialization yield an already completed
 * task.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Domain.Async;

namespace Mobile.Infrastructure
{
  public static class InitializationExtensions
  {
    public static Task AwaitInitializationIfNeededAsync(this object dataContext)
    {
      if (dataContext is IAsyncInitialization asyncInitialization)
      {
        // Only a cold task in the Created state is started. Calling Start on a task that is
        // already running or finished throws InvalidOperationException.
        if (asyncInitialization.Initialization.Status == TaskStatus.Created)
        {
          asyncInitialization.Initialization.Start();
        }

        return asyncInitialization.Initialization;
      }
      else
      {
        return Task.CompletedTask;
      }
    }

    public static Task AwaitInitializationIfNeededAsync(
      this object dataContext,
      IPublicCancellationToken cancellationToken)
    {
      if (dataContext is IAsyncInitialization asyncInitialization)
      {
        if (asyncInitialization.Initialization.Status == TaskStatus.Created)
        {
          asyncInitialization.Initialization.Start();
        }

        // The initialization is started before the token is consulted. The token affects only what
        // is returned here, not whether initialization begins.
        return asyncInitialization.Initialization
          .ContinueInBackgroundWhenCancelled(cancellationToken);
      }
      else
      {
        return Task.CompletedTask;
      }
    }
  }
}
