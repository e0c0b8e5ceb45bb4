/*
 * Toolbar item that also holds nested menu items.
 */
using System.Collections.Generic;

namespace Mobile.ViewModels.Base.TabToolbarItems;

public interface IToolbarMenuViewModel : IToolbarItemViewModel
{
    public IReadOnlyCollection<IToolbarItemViewModel> MenuItems { get; }
}
