/*
 * Hosts a stack of page fragments inside one bottom sheet dialog, using the child FragmentManager
 * and the ContentContainer view. OnCreateDialog builds the dialog and keeps it so pages can resize
 * it, and OnCreateView sets up the toolbar, whose navigation click goes to HandleBackPressed.
 * AddPage hides the current top page and stacks the new one on it. RemovePage pops a page and
 * dismisses the sheet once none are left, and adding or showing a page refreshes the toolbar from
 * the top page. Every public page operation throws InvalidOperationException unless the fragment
 * is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using Google.Android.Material.BottomSheet;
using Java.Lang;
using Mobile.Droid.miriNex.Services;
using Mobile.Droid.Infrastructure.Fragments;
using Mobile.Droid.Infrastructure.Services;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Mobile.Droid.miriNex.Views;

public class NavigatableBottomSheetFragment : BottomSheetDialogFragment
{
	private FragmentBackHandlerBottomSheetDialog _dialog = null;
	private Toolbar _toolbar;
	private BottomSheetToolbarManager _toolbarBuilder;

	public override Dialog OnCreateDialog(Bundle savedInstanceState)
	{
		FragmentBackHandlerBottomSheetDialog dialog = new FragmentBackHandlerBottomSheetDialog(Context, this);
		_dialog = dialog;
		return dialog;
	}

	public sealed override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
	{
		using (Core.Tools.Performance.SystemTrace.Measure(() => GetType().Name + ".OnCreateView"))
		{
			View view = inflater.Inflate(Resource.Layout.BottomSheetLayout, container, false);

			_toolbar = view.FindViewById<Toolbar>(Resource.Id.Toolbar);
			_toolbar.NavigationClick += OnToolbarNavigationClick;
			_toolbarBuilder = new BottomSheetToolbarManager(Activity.Theme, _toolbar);

			UpdateToolbar();
			return view;
		}
	}

	private void OnToolbarNavigationClick(object sender, Toolbar.NavigationClickEventArgs e)
	{
		HandleBackPressed();
	}

	public override void OnDestroyView()
	{
		_toolbar.NavigationClick -= OnToolbarNavigationClick;
		_toolbarBuilder = null;

		base.OnDestroyView();
	}

	public void AddPage(IBottomSheetPageFragment view)
	{
		if (!IsAdded)
			throw new InvalidOperationException("Cannot add view before fragment is attached");

		// Resizes the sheet for the incoming page before it is added. The subscription below
		// resizes it again whenever the page asks, and RemovePage and OnDismiss undo that
		// subscription.
		_dialog.UpdateHeight(view);
			
		view.RefreshHeightRequested += RefreshHeight;

		using (FragmentTransaction transaction = ChildFragmentManager.BeginTransaction())
		{
			transaction.Add(Resource.Id.ContentContainer, (Fragment)view);

			// Fragments still holds only the pages committed before this transaction, so Last() is
			// the current top page, which is hidden behind the slide animation. The first page has
			// nothing to hide.
			if (ChildFragmentManager.Fragments.Any())
			{
				transaction.SetCustomAnimations(Resource.Animation.slide_in_from_right,
					Resource.Animation.slide_out_to_bottom_with_delay_65);
				transaction.Hide(ChildFragmentManager.Fragments.Last());
			}
			else if (RootBottomSheetPagesWithoutDimming.IsInList(view))
			{
				// Only the root page can switch off dimming, and only when its exact type is
				// listed in RootBottomSheetPagesWithoutDimming.
				Dialog.Window.SetDimAmount(0.0f);
			}

			// Deferred until the commit has run, so the toolbar reads a page list that already
			// includes the new page.
			transaction.RunOnCommit(new Runnable(UpdateToolbar));
			transaction.CommitAllowingStateLoss();
		}
	}

	private void RefreshHeight(IBottomSheetPageFragment view)
	{
		_dialog.UpdateHeight(view);
	}

	public void ShowPage(IBottomSheetPageFragment view)
	{
		if (!IsAdded)
			throw new InvalidOperationException("Cannot show view before fragment is attached");

		_dialog.UpdateHeight(view);

		using (FragmentTransaction transaction = ChildFragmentManager.BeginTransaction())
		{
			transaction.SetCustomAnimations(Resource.Animation.slide_in_from_bottom_with_delay_65, 2130772017);
			transaction.Show((Fragment)view);
			transaction.RunOnCommit(new Runnable(UpdateToolbar));
			transaction.CommitAllowingStateLoss();
		}
	}

	public void RemovePage(IBottomSheetPageFragment view)
	{
		if (!IsAdded)
			throw new InvalidOperationException("Cannot remove view before fragment is attached");

		view.RefreshHeightRequested -= RefreshHeight;

		using (FragmentTransaction transaction = ChildFragmentManager.BeginTransaction())
		{
			transaction.Remove((Fragment)view);
			transaction.RunOnCommit(new Runnable(() =>
			{
				// Once the last page is gone, the whole sheet is dismissed.
				if (ChildFragmentManager.Fragments.Count == 0)
					DismissAllowingStateLoss();
			}));

			transaction.CommitAllowingStateLoss();
		}
	}

	private void UpdateToolbar()
	{
		IBottomSheetPageFragment topFragment = ChildFragmentManager.Fragments.LastOrDefault() as IBottomSheetPageFragment;

		if (topFragment == null || _toolbar == null || _toolbarBuilder == null)
			return;

		// The back button appears only when there is a page below the top one. For example, two
		// pages give true and one page gives false.
		bool showBackButton = ChildFragmentManager.Fragments.Count > 1;
		_toolbarBuilder.Update(showBackButton, topFragment.ToolbarTitleView, topFragment.ToolbarRightView);
	}

	public IEnumerable<Fragment> GetChildFragments()
	{
		if (!IsAdded)
			throw new InvalidOperationException("Cannot get fragments before fragment is attached");

		return ChildFragmentManager.Fragments;
	}

	public override void OnDismiss(IDialogInterface dialog)
	{
		if (IsAdded)
		{
			// Pages are closed from the top of the stack down, and each is first detached from
			// height updates.
			foreach (Fragment childFragment in ChildFragmentManager.Fragments.Reverse())
			{
				if (childFragment is IBottomSheetPageFragment bottomSheetPage)
				{
					bottomSheetPage.RefreshHeightRequested -= RefreshHeight;
					bottomSheetPage.Close();
				}
			}
		}

		base.OnDismiss(dialog);
	}

	public void HandleBackPressed()
	{
		if (!IsAdded)
			throw new InvalidOperationException("Cannot remove view before fragment is attached");

		List<Fragment> fragments = ChildFragmentManager.Fragments.ToList();

		// With one page or none left, the dialog itself is dismissed. The top page, if there is
		// one, is still closed afterwards.
		if (fragments.Count <= 1)
		{
			Dialog.Dismiss();
		}

		var toBeRemoved = fragments.LastOrDefault() as IBottomSheetPageFragment;
		toBeRemoved?.Close();
	}
}
