/*
 * Navigatable screen that exposes a read-only collection of toolbar items.
 */
using System.Collections.Generic;

namespace Mobile.ViewModels.Base.TabToolbarItems;

public interface IScreenWithToolbar : INavigatableViewModel
{
    IReadOnlyCollection<IToolbarItemViewModel> ToolbarItems { get; }
}
