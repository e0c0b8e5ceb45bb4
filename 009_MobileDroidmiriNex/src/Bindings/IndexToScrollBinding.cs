using Mobile.Droid.miriNex.Views.Controls.RecyclerView;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// Scrolls a decorated recycler view to the row of the bound index; a null index leaves the
/// scroll position as it is.
/// </summary>
public sealed class IndexToScrollBinding : AndroidTargetBinding<DecoratedRecyclerViewBase, int?>
{
	public IndexToScrollBinding(DecoratedRecyclerViewBase view) : base(view)
	{
	}

	protected override void SetValueImpl(DecoratedRecyclerViewBase target, int? value)
	{
		if (value is not { } index || index < 0)
		{
			return;
		}

		target.ScrollToPosition(index);
	}
}
