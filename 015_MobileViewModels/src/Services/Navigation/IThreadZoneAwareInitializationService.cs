/*
 * Starts a view model's initialization with a parameter, or starts it again and tells whether it
 * did.
 */
using Mobile.ViewModels.Base;
using System;

namespace Mobile.ViewModels.Services.Navigation;

public interface IThreadZoneAwareInitializationService
{
	void Initialize(INavigatableViewModel viewModel, object parameter);
	bool ReinitializeIfPossible(INavigatableViewModel viewModel, object parameter);
}
