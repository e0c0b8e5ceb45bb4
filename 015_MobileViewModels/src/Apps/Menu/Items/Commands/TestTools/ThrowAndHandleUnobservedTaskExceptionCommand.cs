/*
 * Provides a test tool command that produces a faulted task whose exception is never observed,
 * then forces a garbage collection so the runtime can report it.
 */
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Tasks;
using Instrumentation.Exceptions;
using ViewModels.Commands;
using ViewModels.TestTools.GC;

[Export(InstanceKind.SingleGlobal, new[] { typeof(IThrowAndHandleUnobservedTaskExceptionCommand) })]
public class ThrowAndHandleUnobservedTaskExceptionCommand : MobileCommandBase, IThrowAndHandleUnobservedTaskExceptionCommand
{
    public ThrowAndHandleUnobservedTaskExceptionCommand(ICollectGarbageTestToolService collectGarbageTestToolService, ITaskSchedulersProvider taskSchedulersProvider)
        : base(true, false)
    {
        _collectGarbageTestToolService = collectGarbageTestToolService;
        _taskSchedulersProvider = taskSchedulersProvider;
    }

    protected override void ExecuteForMainThread()
    {
        // The continuation runs only if the first task faults, and it runs on the main thread
        // scheduler. It never reads the antecedent's Exception, so the
        // UnobservedTaskExceptionToBeHandled stays unobserved until the faulted task is collected,
        // at which point TaskScheduler.UnobservedTaskException can fire.
        Task.Factory
            .StartNew(() => throw new UnobservedTaskExceptionToBeHandled())
            .ContinueWith((t, o) => _collectGarbageTestToolService.CollectGarbageAsync(), null, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, _taskSchedulersProvider.MainThread);
    }

    private readonly ICollectGarbageTestToolService _collectGarbageTestToolService;

    private readonly ITaskSchedulersProvider _taskSchedulersProvider;
}
