/*
 * Initializes navigatable view models on the thread their type requires. Both public methods must
 * be called on the main thread. For types the detector places in the UI thread zone, Initialize
 * marshals the call to the UI thread and blocks until it finishes; other types are initialized
 * directly. Reinitialization is refused for UI-zone types and otherwise delegated, returning the
 * inner service's result.
 */
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.ThreadZone;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using System;

namespace Mobile.ViewModels.Services.Navigation;

[Export(typeof(IThreadZoneAwareInitializationService))]
public class ThreadZoneAwareInitializationService : IThreadZoneAwareInitializationService
{
	private readonly IBlockingUIThreadMarshaller _blockingUIThreadMarshaller;
	private readonly IUIThreadZoneDetector _uiThreadZoneDetector;
	private readonly IViewModelInitializationService _viewModelInitializationService;

	public ThreadZoneAwareInitializationService(IUIThreadZoneDetector uiThreadZoneDetector, IBlockingUIThreadMarshaller blockingUIThreadMarshaller,
		IViewModelInitializationService viewModelInitializationService)
	{
		_uiThreadZoneDetector = uiThreadZoneDetector;
		_blockingUIThreadMarshaller = blockingUIThreadMarshaller;
		_viewModelInitializationService = viewModelInitializationService;
	}

	public void Initialize(INavigatableViewModel viewModel, object parameter)
	{
		ThreadAssert.IsMain();

		// The zone is decided by the view model's runtime type, not by the interface it is passed
		// as.
		if (_uiThreadZoneDetector.IsInUIThreadZone(viewModel.GetType()))
		{
			InitializeInUIThread(viewModel, parameter);
		}
		else
		{
			_viewModelInitializationService.Initialize(viewModel, parameter);
		}
	}

	public bool ReinitializeIfPossible(INavigatableViewModel viewModel, object parameter)
	{
		ThreadAssert.IsMain();

		if (_uiThreadZoneDetector.IsInUIThreadZone(viewModel.GetType()))
		{
			// Throws rather than returning false, so callers must not request reinitialization for
			// UI-zone types.
			throw new NotSupportedException("Reinitialize is not supported for UIThreadZone view models");
		}

		return _viewModelInitializationService.ReinitializeIfPossible(viewModel, parameter);
	}

	private void InitializeInUIThread(INavigatableViewModel viewModel, object parameter)
	{
		// The main thread waits until the UI-thread initialization completes; the string names
		// this call site for the marshaller.
		_blockingUIThreadMarshaller.ExecuteBlocking(() => _viewModelInitializationService.Initialize(viewModel, parameter), $"{nameof(ThreadZoneAwareInitializationService)}.{nameof(InitializeInUIThread)}");
	}
}
