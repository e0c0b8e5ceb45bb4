/*
 * Links a FakeProtectionDetailsView to a chart protection view model. The bound view model is only
 * stored, and whenever the view raises DirtyPriceChanged, the view's current DirtyPrice is posted
 * to the main thread and handed to the view model's SetDirtyPrice.
 */
using Core.Binding;
using Core.Binding.Bindings;
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;

using Mobile.Droid.miriNex.Views.Chart.Trades.Protection;
using Mobile.ViewModels.Chart.Trades;

namespace Mobile.Droid.miriNex.Bindings;

public class ProtectionDirtyPriceBinding : AndroidTargetBinding<FakeProtectionDetailsView, IChartProtectionViewModel>
{
	private readonly FakeProtectionDetailsView _view;
	private IChartProtectionViewModel? _viewModel;

	public ProtectionDirtyPriceBinding(FakeProtectionDetailsView view) : base(view)
	{
		_view = view;
		_view.DirtyPriceChanged += OnDirtyPriceChanged;
	}

	public override BindingMode DefaultMode => BindingMode.SourceToTarget;

	private void OnDirtyPriceChanged()
	{
		if (_viewModel == null)
		{
			return;
		}

		// The lambda checks _viewModel again and reads DirtyPrice only when it runs, so a
		// rebinding or a newer price between posting and execution wins.
		InfrastructureServices.MainThreadDispatcher.ExecuteAsync(
			() => { _viewModel?.SetDirtyPrice(_view.DirtyPrice); },
			$"{nameof(ProtectionDirtyPriceBinding)}.{nameof(OnDirtyPriceChanged)}",
			DispatcherPriority.Normal,
			PublicCancellationToken.None);
	}

	protected override void SetValueImpl(FakeProtectionDetailsView target, IChartProtectionViewModel value)
		=> _viewModel = value;

	protected override void Dispose(bool isDisposing)
	{
		_view.DirtyPriceChanged -= OnDirtyPriceChanged;
		base.Dispose(isDisposing);
	}
}
