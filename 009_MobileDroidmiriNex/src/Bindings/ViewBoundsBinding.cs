using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// Keeps a view model's bounds equal to the view's: set at once when the view model arrives, then
/// on every change of the view's bounds.
/// </summary>
public sealed class ViewBoundsBinding : AndroidTargetBinding<IViewWithBounds, IBoundsViewModel?>
{
	private readonly IViewWithBounds _view;
	private IBoundsViewModel? _viewModel;

	public ViewBoundsBinding(IViewWithBounds view) : base(view)
	{
		_view = view;
		_view.BoundsChanged += OnBoundsChanged;
	}

	protected override void SetValueImpl(IViewWithBounds target, IBoundsViewModel? value)
	{
		_viewModel = value;
		OnBoundsChanged();
	}

	private void OnBoundsChanged()
	{
		if (_viewModel != null)
		{
			_viewModel.Bounds = _view.Bounds;
		}
	}

	protected override void Dispose(bool isDisposing)
	{
		_view.BoundsChanged -= OnBoundsChanged;
		base.Dispose(isDisposing);
	}
}
