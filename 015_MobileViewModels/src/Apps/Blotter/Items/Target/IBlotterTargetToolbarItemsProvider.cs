/*
 * Supplies a read-only set of toolbar items for a target screen and is disposable together with
 * it.
 */
using System;
using System.Collections.Generic;
using Mobile.ViewModels.Base.TabToolbarItems;

namespace Mobile.ViewModels.Apps.Blotter.Items.Target;

public interface IBlotterTargetToolbarItemsProvider : IDisposable
{
    IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
}
