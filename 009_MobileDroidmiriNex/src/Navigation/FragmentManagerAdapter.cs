using System.Collections.Generic;
using System.Linq;
using AndroidX.Fragment.App;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Asserts;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.Droid.miriNex.Navigation;

/// <summary>
/// Keeps the main activity's back-stack fragments in the order of the back stack: each item's
/// fragment is tagged with the item's id, pages go into the navigation container, dialogs on top
/// of it and bottom sheet pages into the bottom sheet (whose toolbar shows their title and button).
/// Only the top page is shown; the pages below stay added but hidden, so going back shows them at
/// once.
/// </summary>
public class FragmentManagerAdapter
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(FragmentManagerAdapter));

    private readonly FragmentManager _fragmentManager;
    private readonly BottomSheetFragmentManagerAdapter _bottomSheetFragmentManagerAdapter;
    private readonly IUIThreadNavigationEvents _navigationEvents;

    public FragmentManagerAdapter(FragmentManager fragmentManager, IUIThreadNavigationEvents navigationEvents)
    {
        _fragmentManager = fragmentManager;
        _bottomSheetFragmentManagerAdapter = new BottomSheetFragmentManagerAdapter(fragmentManager);
        _navigationEvents = navigationEvents;
    }

    public int ContainerId => Resource.Id.NavigationContainer;

    /// <summary>
    /// The back-stack fragments in the order they were added, the bottom sheet's pages last.
    /// </summary>
    public IReadOnlyList<Fragment> BackStackFragments
    {
        get
        {
            ThreadAssert.IsUI();
            return _fragmentManager.Fragments.Where(f => f is IBackStackView && !f.IsRemoving)
                .Concat(_bottomSheetFragmentManagerAdapter.BackStackViews.OfType<Fragment>().Where(f => !f.IsRemoving)).ToList();
        }
    }

    public IReadOnlyList<IBackStackView> BackStackViews => BackStackFragments.OfType<IBackStackView>().ToList();

    /// <summary>
    /// Fragments whose tags follow the items from the start are kept; everything after the first
    /// difference is removed and created again through <paramref name="createFragment"/>. An item
    /// with no fragment (createFragment returns null) is skipped.
    /// </summary>
    public void Synchronize(IReadOnlyList<IBackStackItem> items, System.Func<IBackStackItem, Fragment> createFragment)
    {
        ThreadAssert.IsUI();

        // A committed transaction runs later on the looper; until then its fragments are not in the manager's list,
        // and a second change in between would add them again.
        _fragmentManager.ExecutePendingTransactions();

        // In the order of the items: a bottom sheet's pages may lie between the pages and dialogs.
        var itemIds = items.Select(i => i.Id).ToList();
        var current = BackStackFragments.OrderBy(f => itemIds.IndexOf(ItemId(f)) is var index and >= 0 ? index : int.MaxValue).ToList();
        var keptCount = 0;
        while (keptCount < current.Count && keptCount < items.Count && ItemId(current[keptCount]) == items[keptCount].Id)
        {
            keptCount++;
        }

        if (keptCount == current.Count && keptCount == items.Count && IsTopShown(current))
        {
            return;
        }

        var transaction = _fragmentManager.BeginTransaction();
        transaction.SetReorderingAllowed(true);

        for (var i = keptCount; i < current.Count; i++)
        {
            _logger.Info($"Remove {current[i].GetType().Name} ({ItemId(current[i])})");
            if (current[i] is IBottomSheetPageFragment bottomSheetPage)
            {
                _bottomSheetFragmentManagerAdapter.RemoveAsync(bottomSheetPage);
            }
            else
            {
                transaction.Remove(current[i]);
            }
        }

        var fragments = current.Take(keptCount).ToList();
        for (var i = keptCount; i < items.Count; i++)
        {
            var fragment = createFragment(items[i]);
            if (fragment == null)
            {
                _logger.Warn($"No view for {items[i].ViewModelType.Name}");
                continue;
            }

            _logger.Info($"Add {fragment.GetType().Name} ({items[i].Id})");
            if (fragment is IBottomSheetPageFragment bottomSheetPage)
            {
                _bottomSheetFragmentManagerAdapter.AddAsync(bottomSheetPage);
            }
            else if (fragment is DialogFragment)
            {
                transaction.Add(fragment, items[i].Id);
            }
            else
            {
                transaction.Add(ContainerId, fragment, items[i].Id);
            }

            fragments.Add(fragment);
        }

        // A bottom sheet's page that the page over it hid shows again once that page is gone.
        if (fragments.LastOrDefault() is { IsHidden: true } top && top is IBottomSheetPageFragment topSheetPage)
        {
            _bottomSheetFragmentManagerAdapter.ShowAsync(topSheetPage);
        }

        var pages = fragments.Where(f => f is not DialogFragment and not IBottomSheetPageFragment).ToList();
        for (var i = 0; i < pages.Count; i++)
        {
            if (i == pages.Count - 1)
            {
                transaction.Show(pages[i]);
            }
            else
            {
                transaction.Hide(pages[i]);
            }
        }

        transaction.Commit();

        _fragmentManager.ExecuteOnceWhenCommitted(() =>
        {
            (fragments.LastOrDefault() as IBackStackView)?.Initialize();
            _navigationEvents.RaiseUIBackStackChanged();
        });
    }

    /// <summary>
    /// A bottom sheet's page has no tag: its item's id is in its arguments.
    /// </summary>
    private static string ItemId(Fragment fragment) => fragment.Tag ?? fragment.Arguments?.GetString("BackStackItemKey");

    private static bool IsTopShown(IReadOnlyList<Fragment> fragments)
    {
        var top = fragments.LastOrDefault(f => f is not DialogFragment and not IBottomSheetPageFragment);
        return top == null || !top.IsHidden;
    }
}
