using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Mobile.Droid.miriNex.Views.Controls.CheckBoxTree;

/// <summary>
/// Items stacked top to bottom, each view made by the factory the owner sets. Call SetViewFactory
/// before assigning ItemsSource, because views are created as soon as items arrive.
/// </summary>
[Register("mirinex.VerticalItemsControl")]
public class VerticalItemsControl : ItemsControl<object>
{
	private Func<object, Context, View> _viewModelToView;

	public VerticalItemsControl(Context context, IAttributeSet attrs) : base(context, attrs)
	{
	}

	public void SetViewFactory(Func<object, Context, View> viewModelToView)
	{
		_viewModelToView = viewModelToView;
	}

	protected override ViewGroup CreateItemsPanel() => new LinearLayout(Context) { Orientation = Orientation.Vertical };

	/// <summary>
	/// Returns null when no factory has been set or Context is gone.
	/// </summary>
	protected override View CreateViewByViewModel(object viewModel)
	{
		var context = Context;
		if (_viewModelToView == null || context == null)
			return null;

		return _viewModelToView(viewModel, context);
	}
}
