/*
 * Removes back stack items, disposing them where it can: by item, by view model, from an index on,
 * or all bottom sheets.
 */
using System.Reflection;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Services.Navigation.BackStack;

public interface IDeleteItemFromBackStackService
{
    void TryDisposeAndDelete(IBackStackItem itemToClose);
    void TryDisposeAndDelete(INavigatableViewModel viewModel);
    void DeleteStartingFromIndex(int index);
    void RemoveAllBottomSheets();
}
