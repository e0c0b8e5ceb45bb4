using Mobile.ViewModels.Apps.Menu.Items;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Services.Navigation.Factory;

public interface IMenuItemsObservableCollectionFactory
{
    /// <summary>
    /// The visible side menu items as a UI-thread collection. Disposing it disposes the menu items.
    /// </summary>
    IUIThreadCollection<IMenuItemViewModelBase> Create();
}
