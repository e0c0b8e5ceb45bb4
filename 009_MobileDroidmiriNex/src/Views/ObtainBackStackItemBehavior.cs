/*
 * Attaches a back-stack view to its back-stack item and keeps the view's DataContext in step with
 * that item's view model. The constructor finds the item at once through the id stored in the
 * fragment's arguments. If the item is found, the behavior sets the DataContext immediately, and
 * again, queued on the UI dispatcher, each time the item reports a new view model. Dispose
 * unsubscribes and cancels any call that is still queued.
 */
using System;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Droid.Infrastructure;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Navigation.BackStack;

namespace Mobile.Droid.miriNex.Views;

public class ObtainBackStackItemBehavior<TViewModel> : IDisposable where TViewModel : class, INavigatableViewModel
{
	private readonly IBackStackView _backStackView;
	private readonly ILogger _logger;
	private readonly PrivateCancellationToken _privateCancellationToken;
	private string _backStackItemId;

	public ObtainBackStackItemBehavior(IBackStackView backStackView)
	{
		_backStackView = backStackView;
		_logger = LoggerFactory.GetClassLogger(_backStackView.GetType().Name);

		_privateCancellationToken = new PrivateCancellationToken();
		ObtainBackStackItem();
	}

	/// <summary>
	/// Read once from the fragment's Arguments under "BackStackItemKey" and then cached. A missing
	/// bundle or key is caught by the NotNull checks.
	/// </summary>
	private string BackStackItemId
	{
		get
		{
			if (_backStackItemId == null)
			{
				var arguments = ((AndroidX.Fragment.App.Fragment)_backStackView).Arguments.NotNull("arguments");
				var backStackItemId = arguments.GetString("BackStackItemKey");
				_backStackItemId = backStackItemId.NotNull("backStackItemId");
			}

			return _backStackItemId;
		}
	}

	private void ObtainBackStackItem()
	{
		_backStackView.BackStackItem = DroidInfrastructureServices.UIThreadBackStack.UIThreadBackStack.FirstOrDefault(i => i.Id == BackStackItemId);
		// With no matching item, nothing is subscribed and the DataContext stays as it was.
		if (_backStackView.BackStackItem == null)
		{
			_logger.Warn("Cannot find DroidBackStackItem for " + BackStackItemId);
			return;
		}

		_backStackView.BackStackItem.ViewModelCreated += OnViewModelCreatedInMainThread;

		TryToSetDataContext();
	}

	private void OnViewModelCreatedInMainThread()
	{
		ThreadAssert.IsMain();

		Core.Tools.InfrastructureServices.UIThreadDispatcher.ExecuteAsync(TryToSetDataContext, nameof(ObtainBackStackItemBehavior<INavigatableViewModel>) + "." +
			nameof(OnViewModelCreatedInMainThread), DispatcherPriority.Normal, _privateCancellationToken.PublicToken);
	}

	private void TryToSetDataContext()
	{
		// The view model can still be null here, and null is then set as the DataContext. Views
		// that are not IBindable of TViewModel are left alone, but the value is still logged.
		var bindingViewModel = (TViewModel)_backStackView.BackStackItem?.ViewModel;
		if (_backStackView is IBindable<TViewModel> bindableView)
			bindableView.DataContext = bindingViewModel;

		_logger.Info("DataContext is set to " + bindingViewModel.ToStringOrNullValue());
	}

	public void Dispose()
	{
		if (_backStackView.BackStackItem != null)
			_backStackView.BackStackItem.ViewModelCreated -= OnViewModelCreatedInMainThread;

		_privateCancellationToken.Cancel();
	}
}
