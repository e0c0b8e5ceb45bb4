/*
 * Copying tab contract: an expandable broker collection, loading and empty-list flags, toolbar
 * change notification and a title with badge.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

public interface ICopyingTabViewModel : ITabViewModel, INotifyToolbarItemsChanged, ITitleAndBadgeProvider
{
    IExpandableCollectionAdapter BrokersExpandableCollection { get; }

    bool IsLoading { get; }

    bool IsListEmpty { get; }
}
