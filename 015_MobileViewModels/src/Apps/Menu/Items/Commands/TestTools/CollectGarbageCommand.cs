/*
 * Provides a test tool command that hands off to ICollectGarbageTestToolService to run a garbage
 * collection pass.
 */
namespace Mobile.ViewModels.Apps.Menu.Items.Commands.TestTools;

using Core.Container;
using ViewModels.Commands;
using ViewModels.TestTools.GC;

[Export(InstanceKind.SingleGlobal, new[] { typeof(ICollectGarbageCommand) })]
public class CollectGarbageCommand : MobileCommandBase, ICollectGarbageCommand
{
    public CollectGarbageCommand(ICollectGarbageTestToolService collectGarbageTestToolService) : base(true, false)
    {
        _collectGarbageTestToolService = collectGarbageTestToolService;
    }

    protected override async void ExecuteForMainThread()
    {
        // Execution returns to the caller at the first incomplete await, and the collection
        // carries on after that.
        await _collectGarbageTestToolService.CollectGarbageAsync();
    }

    private readonly ICollectGarbageTestToolService _collectGarbageTestToolService;
}
