/*
 * Base for tab fragments. After view state is restored, it looks up the view model in the active
 * tab view model registry by the key stored in the fragment's arguments and sets it as the
 * DataContext. If the key or the view model is missing, it logs a warning and leaves the
 * DataContext unchanged.
 */
using Android.OS;
using Core.Tools.Extensions;
using Mobile.Droid.Infrastructure;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.Droid.miriNex.Views;

public abstract class TabFragment<TViewModel> : BaseFragment<TViewModel> where TViewModel : class, ITabViewModel
{
	private string _dataContextKey;

	/// <summary>
	/// A null result is not cached, so the arguments are read again on the next access.
	/// </summary>
	private string DataContextKey => _dataContextKey ??= Arguments?.GetString("TabDataContextKey");

	public override void OnViewStateRestored(Bundle savedInstanceState)
	{
		base.OnViewStateRestored(savedInstanceState);

		if (TryToResolveViewModel(out TViewModel viewModel))
		{
			DataContext = viewModel;
		}
	}

	private bool TryToResolveViewModel(out TViewModel viewModel)
	{
		string contextKey = DataContextKey;

		if (contextKey.IsNullOrEmpty())
		{
			Logger.Warn("Could not find view model key in bundle");
			viewModel = default;
			return false;
		}

		if (!DroidInfrastructureServices.ActiveTabViewModelRegistry.TryGetViewModel(contextKey, out ITabViewModel tabViewModel))
		{
			Logger.Warn($"Could not find view model for key '{contextKey}'");
			viewModel = default;
			return false;
		}

		viewModel = (TViewModel)tabViewModel;
		return true;
	}
}
