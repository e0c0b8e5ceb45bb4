/*
 * Horizontal variants of ItemsControl that place item views in a horizontal LinearLayout. The
 * non-generic one builds each view with a factory function supplied from outside.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Mobile.Droid.miriNex.Views.Controls;

public abstract class HorizontalItemsControl<TViewModel> : ItemsControl<TViewModel>
{
	protected HorizontalItemsControl(Context context, IAttributeSet attrs) : base(context, attrs)
	{
	}

	protected override ViewGroup CreateItemsPanel() => new LinearLayout(Context) { Orientation = Orientation.Horizontal };
}


[Register("mirinex.HorizontalItemsControl")]
public class HorizontalItemsControl : HorizontalItemsControl<object>
{
	public HorizontalItemsControl(Context context, IAttributeSet attrs) : base(context, attrs)
	{
	}

	private Func<object, Context, View> _viewModelToView;

	/// <summary>
	/// The factory is read only when views are created, which happens when ItemsSource is set or
	/// the collection changes. Setting it afterwards does not rebuild views that already exist.
	/// </summary>
	public void SetViewFactory(Func<object, Context, View> viewModelToView)
	{
		_viewModelToView = viewModelToView;
	}

	protected override View CreateViewByViewModel(object viewModel)
	{
		var context = Context;
		// Without a factory or a Context, no view is built and null is returned.
		if (_viewModelToView == null || context == null)
			return null;

		return _viewModelToView(viewModel, context);
	}
}
