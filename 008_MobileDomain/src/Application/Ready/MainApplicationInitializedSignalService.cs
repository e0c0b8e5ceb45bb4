using System.Threading.Tasks;
using Core.Container;

namespace Mobile.Domain.Application.Ready
{
  /// <summary>
  /// Completes Initialized once the main application initializer has run all its stages.
  /// </summary>
  [Export(InstanceKind.Singleton, typeof(MainApplicationInitializedSignalService), typeof(IMainApplicationInitializedSignalService))]
  public sealed class MainApplicationInitializedSignalService : IMainApplicationInitializedSignalService
  {
    private readonly TaskCompletionSource<object> _initialized = new(TaskCreationOptions.RunContinuationsAsynchronously);

    public Task Initialized => _initialized.Task;

    public void SetSystemInitialized()
    {
      _initialized.TrySetResult(null);
    }
  }
}
