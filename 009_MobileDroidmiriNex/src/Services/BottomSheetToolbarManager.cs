/*
 * Rebuilds the content of an AppCompat toolbar on each Update call. It removes all direct
 * children, sets or clears the theme's up-arrow navigation icon, adds an optional end-aligned
 * right view and an optional title view, then hides the toolbar when none of the three is present.
 * The navigation icon resource id is resolved from the theme once, in the constructor, and reused
 * on every update. Each configure step records a flag that the final visibility step reads, so
 * UpdateVisibility must run after all of them.
 */
#nullable enable
using System.Linq;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Services;

public class BottomSheetToolbarManager
{
	public BottomSheetToolbarManager(Resources.Theme theme, Toolbar toolbar)
	{
		_toolbar = toolbar;

		using var outValue = new TypedValue();
		// With reference resolution on, ResourceId holds the drawable resource behind the theme's
		// home-as-up attribute, which SetNavigationIcon can use directly.
		theme.ResolveAttribute(Android.Resource.Attribute.HomeAsUpIndicator, outValue, true);
		_navigationIconResourceId = outValue.ResourceId;
	}

	public void Update(bool hasNavigationIcon, View? titleView, View? rightView)
	{
		ClearContainerChildren();
		ConfigureNavigationIcon(hasNavigationIcon);
		// The right view is added before the title view, so it comes first among the toolbar's
		// children.
		ConfigureRightButton(rightView);
		ConfigureTitleView(titleView, hasNavigationIcon);
		UpdateVisibility();
	}

	private void ClearContainerChildren()
	{
		// ToList takes a snapshot first, so removing views does not change the sequence being
		// enumerated.
		foreach (var child in _toolbar.EnumerateDirectChildren().ToList())
		{
			_toolbar.RemoveView(child);
		}
	}

	private void ConfigureNavigationIcon(bool hasNavigationIcon)
	{
		_hasNavigationIcon = hasNavigationIcon;

		if (hasNavigationIcon)
		{
			_toolbar.SetNavigationIcon(_navigationIconResourceId);
		}
		else
		{
			_toolbar.NavigationIcon = null;
		}
	}

	private void ConfigureTitleView(View? titleView, bool hasNavigationIcon)
	{
		_hasTitle = titleView != null;
		if (!_hasTitle || titleView == null)
		{
			return;
		}

		// With a navigation icon the title is centred; without one it sits at the start edge.
		var layoutParams = new Toolbar.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
		{
			Gravity = (int)(hasNavigationIcon
				? GravityFlags.Center
				: GravityFlags.Start)
		};

		// SetPaddingRelative takes raw pixels, so this end padding is 48 px whatever the screen
		// density.
		titleView.SetPaddingRelative(0, 0, 48, 0);
		titleView.LayoutParameters = layoutParams;
		_toolbar.AddView(titleView);
	}

	private void ConfigureRightButton(View? rightButton)
	{
		_hasRightButton = rightButton != null;

		if (!_hasRightButton || rightButton == null)
		{
			return;
		}

		var layoutParams = new Toolbar.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
		{
			Gravity = (int)GravityFlags.End
		};

		rightButton.SetPaddingRelative(0, 0, 48, 0);
		rightButton.LayoutParameters = layoutParams;
		_toolbar.AddView(rightButton);
	}

	private void UpdateVisibility()
	{
		// Example: Update(false, null, null) leaves all three flags false, so the toolbar becomes
		// Gone and takes no layout space.
		var visible = _hasTitle || _hasRightButton || _hasNavigationIcon;
		_toolbar.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
	}

	private readonly int _navigationIconResourceId;
	private readonly Toolbar _toolbar;
	private bool _hasNavigationIcon;
	private bool _hasRightButton;
	private bool _hasTitle;
}
