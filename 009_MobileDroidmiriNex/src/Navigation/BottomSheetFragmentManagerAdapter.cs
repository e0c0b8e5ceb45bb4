/*
 * Finds a navigatable bottom sheet dialog on the given FragmentManager and routes page operations
 * into it. Every public member first looks the sheet up, by its tag or else as the first fragment
 * of its type, so the sheet itself is the state they share. AddAsync creates and shows the sheet
 * when none exists and adds the page only after the show transaction has committed. ShowAsync and
 * RemoveAsync act only on an existing sheet and report through their result whether they did.
 * Despite the Async suffixes, each method runs synchronously.
 */
using AndroidX.Fragment.App;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Asserts;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Navigation.BackStack;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.Droid.miriNex.Navigation;

public class BottomSheetFragmentManagerAdapter
{
    /// <summary>
    /// The same tag is used when showing a new sheet and when looking it up, so a sheet shown by
    /// CreateBottomSheetFragment is found again by later calls.
    /// </summary>
    private const string BottomSheetFragmentTag = "bottom_sheet_fragment_tag";

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BottomSheetFragmentManagerAdapter));

    private readonly FragmentManager _fragmentManager;

    public BottomSheetFragmentManagerAdapter(FragmentManager fragmentManager)
    {
        _fragmentManager = fragmentManager;
    }

    public IEnumerable<IBackStackView> BackStackViews
    {
        get
        {
            ThreadAssert.IsUI();
            // Child pages are exposed only while the sheet is added; a sheet that is detached or
            // hidden gives an empty sequence, and so does no sheet at all.
            return GetCurrentBottomSheetFragment() is { IsAdded: true } bottomSheet ? bottomSheet.GetChildFragments().OfType<IBackStackView>() : [];
        }
    }

    public IEnumerable<object> AllViews
    {
        get
        {
            ThreadAssert.IsUI();
            // Unlike BackStackViews, this neither requires IsAdded nor filters by type, so it
            // returns every child fragment of any sheet that is found.
            return GetCurrentBottomSheetFragment()?.GetChildFragments() ?? [];
        }
    }

    /// <summary>
    /// Returns true only when a sheet exists, is added, and the page has been handed to it.
    /// </summary>
    public bool ShowAsync(IBottomSheetPageFragment bottomSheetPage)
    {
        var bottomSheetFragment = GetCurrentBottomSheetFragment();

        if (bottomSheetFragment == null)
        {
            //sheet is not shown, cannot check if it is in valid state, because activity is null

            return false;
        }

        if (!bottomSheetFragment.IsAdded)
        {
            //the sheet is hidden or fully not visible, so we can't show the page, page will be opened when user opens bottom sheet

            return false;
        }

        bottomSheetFragment.ShowPage(bottomSheetPage);

        return true;
    }

    /// <summary>
    /// Unlike ShowAsync, removal does not check IsAdded, so the page is removed from any sheet
    /// found, and false means only that no sheet was found.
    /// </summary>
    public bool RemoveAsync(IBottomSheetPageFragment bottomSheetPage)
    {
        var bottomSheetFragment = GetCurrentBottomSheetFragment();

        if (bottomSheetFragment == null)
        {
            //sheet is not shown, cannot check if it is in valid state, because activity is null

            return false;
        }

        bottomSheetFragment.RemovePage(bottomSheetPage);

        return true;
    }

    /// <summary>
    /// The page is added at once only when a sheet already exists; otherwise the sheet is created
    /// first and the page follows it.
    /// </summary>
    public void AddAsync(IBottomSheetPageFragment bottomSheetPage)
    {
        var bottomSheetFragment = GetCurrentBottomSheetFragment();

        if (bottomSheetFragment == null)
        {
            // Show commits its transaction later, so the new sheet has no activity yet and adding
            // the page must wait until that commit has run.
            bottomSheetFragment = CreateBottomSheetFragment();

            //cannot commit added bottomSheetFragment in a blocking way, thus let's wait when it is commited

            _fragmentManager.ExecuteOnceWhenCommitted(() => { AddPageIfActivityValid(bottomSheetFragment, bottomSheetPage); });

            return;
        }

        AddPageIfActivityValid(bottomSheetFragment, bottomSheetPage);
    }

    /// <summary>
    /// The page is added only while the host activity, taken from Activity or else from Context, is
    /// neither finishing nor destroyed. Otherwise the page is dropped with a warning, and this
    /// includes the case where no activity can be found.
    /// </summary>
    private void AddPageIfActivityValid(NavigatableBottomSheetFragment bottomSheetFragment, IBottomSheetPageFragment bottomSheetPage)
    {
        var activity = bottomSheetFragment.Activity ?? bottomSheetFragment.Context as global::Android.App.Activity;

        if (activity is { IsFinishing: false, IsDestroyed: false })
        {
            bottomSheetFragment.AddPage(bottomSheetPage);
        }
        else
        {
            _logger.Warn("Attempt to add page to bottom sheet when activity is not in valid state.");
        }
    }

    private NavigatableBottomSheetFragment CreateBottomSheetFragment()
    {
        var bottomSheet = new NavigatableBottomSheetFragment();
        bottomSheet.Show(_fragmentManager, BottomSheetFragmentTag);
        return bottomSheet;
    }

    /// <summary>
    /// Looks the sheet up by tag first, then falls back to the first NavigatableBottomSheetFragment
    /// in the manager's fragment list, and returns null when neither finds one.
    /// </summary>
    private NavigatableBottomSheetFragment GetCurrentBottomSheetFragment()
    {
        var bottomSheet = _fragmentManager.FindFragmentByTag(BottomSheetFragmentTag) as NavigatableBottomSheetFragment;

        if (bottomSheet != null)
        {
            return bottomSheet;
        }

        return _fragmentManager.Fragments
                               .OfType<NavigatableBottomSheetFragment>()
                               .FirstOrDefault();
    }

    public void CloseAllBottomSheets()
    {
        // Dismisses only the sheet that GetCurrentBottomSheetFragment finds and does nothing when
        // none is found.
        GetCurrentBottomSheetFragment()?.Dismiss();
    }
}
