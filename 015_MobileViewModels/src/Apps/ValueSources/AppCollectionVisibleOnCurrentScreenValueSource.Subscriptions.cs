using System.ComponentModel;
using Core.Tools.Threading;
using Mobile.Domain.Parameters;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.ValueSources;

public sealed partial class AppCollectionVisibleOnCurrentScreenValueSource
{
	/// <summary>
	/// Recalculates when the top screen, its HideMenus or the current broker configuration changes.
	/// Lives for the whole application, so it never unsubscribes from the services.
	/// </summary>
	public AppCollectionVisibleOnCurrentScreenValueSource(IBrokerConfigurationRepository brokerConfigurationRepository,
		ITopViewModelService topViewModelService)
		: base(ThreadKind.Main)
	{
		_brokerConfigurationRepository = brokerConfigurationRepository;
		_topViewModelService = topViewModelService;

		_topViewModelService.NavigatableViewModelExceptOverlaysChanged += OnNavigatableViewModelExceptOverlaysChanged;
		_brokerConfigurationRepository.CurrentBrokerConfigurationChanged += Invalidate;
		SubscribeToViewModelIfNeeded();
	}

	/// <summary>
	/// Follows HideMenus of the top screen when that screen can change it.
	/// </summary>
	private void SubscribeToViewModelIfNeeded()
	{
		if (_topViewModelService.NavigatableViewModelExceptOverlays is not IAppViewModelWithDynamicMenus viewModel)
			return;

		_subscribedToViewModel = viewModel;
		_subscribedToViewModel.PropertyChanged += OnSubscribedViewModelPropertyChanged;
	}

	private void UnsubscribeFromViewModelIfNeeded()
	{
		if (_subscribedToViewModel == null)
			return;

		_subscribedToViewModel.PropertyChanged -= OnSubscribedViewModelPropertyChanged;
		_subscribedToViewModel = null;
	}

	private void OnSubscribedViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		// An empty name means that every property may have changed.
		if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(IAppViewModelWithDynamicMenus.HideMenus))
		{
			Invalidate();
		}
	}
}
