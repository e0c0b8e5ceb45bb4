/*
 * Removes items from the shared main-thread back stack and disposes each item before removing it.
 * Multi-item removal works from the top of the stack down. Closing a view model deletes it
 * together with every screen above it, and if that empties the stack the application is killed.
 * Bottom sheets are found by reflection and cleared the same way. Every removal path funnels
 * through the per-item TryDisposeAndDelete, which must run on the main thread.
 */
using System.Reflection;
using Mobile.ViewModels.Base;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Services;
using Core.Tools.Threading.Asserts;

namespace Mobile.ViewModels.Services.Navigation.BackStack;

[Export(InstanceKind.SingleInstance, typeof(IDeleteItemFromBackStackService))]
public class DeleteItemFromBackStackService : IDeleteItemFromBackStackService
{
    private readonly IKillApplicationService _killApplicationService;
    private readonly IMainThreadBackStack    _mainThreadBackStack;
    private readonly INavigationState        _navigationState;

    public DeleteItemFromBackStackService(IMainThreadBackStack mainThreadBackStack,
                                          IKillApplicationService killApplicationService,
                                          INavigationState navigationState)
    {
        _mainThreadBackStack   = mainThreadBackStack;
        _killApplicationService = killApplicationService;
        _navigationState   = navigationState;
    }

    public void TryDisposeAndDelete(IBackStackItem itemToClose)
    {
        ThreadAssert.IsMain();
        itemToClose.Dispose();
        _mainThreadBackStack.Delete(itemToClose);
    }

    public void TryDisposeAndDelete(INavigatableViewModel viewModel)
    {
        if (_navigationState.IsLocked) // CloseViewModelCommand lock is unlocked in IsVisibleChanged event of every top-level view
        {
            return;
        }

        ThreadAssert.IsMain();
        _logger.Info($"Close {viewModel.GetType().Name} {viewModel.GetHashCode()}");
        // Matches the first item whose ViewModel equals the given instance; if none matches, the
        // call only logs a warning and changes nothing.
        var viewModelIndex = GetViewModelIndexInBackstack(viewModel);
        if (viewModelIndex == -1)
        {
            _logger.Warn($"There is no {nameof(IBackStackItem)} for {viewModel.GetType().Name} {viewModel.GetHashCode()}");
            return;
        }

        // Used only for logging: the deletion below removes the item and everything above it
        // either way.
        var isTopDialogClosing = viewModelIndex == _mainThreadBackStack.MainThreadBackStack.Count - 1;

        if (!isTopDialogClosing)
        {
            _logger.Info($"Closing of not top screen, all screens above will also be closed");
        }

        DeleteStartingFromIndex(viewModelIndex);
        // An empty stack means no screen remains, so the application is killed;
        // NavigationService.CanCloseWithoutKillApp reports in advance whether this will happen.
        if (!_mainThreadBackStack.MainThreadBackStack.Any())
        {
            _killApplicationService.KillApplication();
        }
    }

    public void DeleteStartingFromIndex(int index)
    {
        var itemsToDelete = new List<IBackStackItem>();
        // Items are copied top first before any removal, so deleting does not shift the indices
        // being read. With five items and index 2, items 4, 3 and 2 are disposed in that order; an
        // index at or past Count deletes nothing.
        for (var i = _mainThreadBackStack.MainThreadBackStack.Count - 1; i >= index; i--)
        {
            itemsToDelete.Add(_mainThreadBackStack.MainThreadBackStack[i]);
        }

        foreach (var item in itemsToDelete)
        {
            TryDisposeAndDelete(item);
        }
    }

    public void RemoveAllBottomSheets()
    {
        // The snapshot is scanned from the bottom, so the first hit is the lowest bottom sheet in
        // the stack.
        var items = _mainThreadBackStack.MainThreadBackStack.ToList();
        var bottomSheetStartIndex = -1;

        for (var i = 0; i < items.Count; i++)
        {
            var item = items[i];
            // The ViewModel property is read by reflection on the item's runtime type, and a view
            // model counts as a bottom sheet when its type name contains BottomSheet.
            var viewModelProperty = item.GetType().GetProperty("ViewModel");
            if (viewModelProperty != null)
            {
                var viewModel = viewModelProperty.GetValue(item);
                if (viewModel != null && viewModel.GetType().Name.Contains("BottomSheet"))
                {
                    bottomSheetStartIndex = i;
                    break;
                }
            }
        }

        // Everything from the lowest bottom sheet upward is deleted, including any items above it
        // that are not bottom sheets.
        if (bottomSheetStartIndex >= 0)
        {
            DeleteStartingFromIndex(bottomSheetStartIndex);
        }
    }

    private int GetViewModelIndexInBackstack(INavigatableViewModel viewModel)
    {
        for (var i = 0; i < _mainThreadBackStack.MainThreadBackStack.Count; i++)
        {
            if (_mainThreadBackStack.MainThreadBackStack[i].ViewModel == viewModel)
            {
                return i;
            }
        }

        return -1;
    }

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DeleteItemFromBackStackService));
}
