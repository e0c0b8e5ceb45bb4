/*
 * Attaches view-model bindings to a view once the view has a data context. The constructor
 * subscribes to data-context changes and, if a context is already set, starts at once.
 * TryToSetInitialValuesAndBind lets the view Prebind, which returns a BindMode. It then binds
 * immediately, or, for Delayed, schedules a low-priority bind through the view action scheduler.
 * Bind builds a binding set, waits for the view model's initialization, and applies the set unless
 * the behavior was disposed or cancelled meanwhile. Dispose cancels pending work, clears bindings
 * and drops the view. BindingBehaviorFactory only passes its dependencies into new instances.
 */
using System;
using Core.Binding;
using Core.Binding.BindingContext;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Performance;
using Core.Tools.Extensions;
using Mobile.Infrastructure;

namespace Mobile.Droid.Infrastructure.Views
{
	public class BindingBehavior<TView, TViewModel> : IBindingBehavior
		where TView : class, IBindable<TViewModel>, IBindingContextOwner
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BindingBehavior<TView, TViewModel>));

		private readonly IBindingSetFactory _bindingSetFactory;
		private readonly PrivateCancellationToken _cancellationToken;
		private readonly IViewActionScheduler _viewActionScheduler;

		/// <summary>
		/// Set at the start of Bind and never reset, so later data-context changes do not bind
		/// again; only InvalidateBindings binds again.
		/// </summary>
		private bool _bindInvoked;
		private BindMode _bindMode;
		private bool _isDisposed;
		private TView _view;

		public BindingBehavior(IViewActionScheduler viewActionScheduler, IBindingSetFactory bindingSetFactory, TView view)
		{
			_viewActionScheduler = viewActionScheduler;
			_bindingSetFactory = bindingSetFactory;
			_view = view;

			_view.BindingContext.DataContextChanged += BindingContextOnDataContextChanged;
			_view.BindingContext.RaiseOnDataContextChange = true;

			_cancellationToken = new PrivateCancellationToken();

			if (_view.DataContext == null) return;

			TryToSetInitialValuesAndBind();
		}

		public void InvalidateBindings()
		{
			if (_isDisposed) return;

			// Clears the current bindings before Bind creates and applies a new set; Prebind is
			// not called again on this path.
			_view.BindingContext.ClearAllBindings();
			Bind();
		}

		private void TryToSetInitialValuesAndBind()
		{
			if (_bindInvoked) return;

			TryToSetInitialValues();

			if (_bindMode == BindMode.Delayed)
				_viewActionScheduler.InvokeOrSchedule(BindIfNeeded,
					$"{nameof(BindingBehavior<TView, TViewModel>)}.{nameof(BindIfNeeded)}", InflatePriority.Low,
					_cancellationToken.PublicToken);
			else
				Bind();
		}

		private void BindIfNeeded()
		{
			if (!_isDisposed)
				Bind();
		}

		private async void Bind()
		{
			if (_isDisposed) return;

			_bindInvoked = true;

			IBindingSet bindingSet = _bindingSetFactory.Create<TView, TViewModel>(_view);

			// ReSharper disable once RedundantCast _view.GetType() may be subclass of TView
			using (SystemTrace.Measure(() => $"{((object)_view).GetType().Name}.CreateBindings"))
				_view.CreateBindings(bindingSet);

			using (SystemTrace.Measure(() => $"{((object)_view).GetType().Name}.AwaitInitialization"))
				await ((object)_view.DataContext).AwaitInitializationIfNeededAsync(_cancellationToken.PublicToken)
					.HandleCancellation();

			// Checked again after the await because Dispose may run while initialization is
			// pending, and applying then would touch a view that Dispose has set to null.
			if (_isDisposed || _cancellationToken.IsCanceled)
				return;

			try
			{
				using (SystemTrace.Measure(() => $"{((object)_view).GetType().Name}.Apply"))
					bindingSet.Apply();
			}
			catch
			{
				// Logs the concrete view type and rethrows the original exception.
				_logger.Info("Exception happened during applying of bindings in " + _view.GetType().FullName);
				throw;
			}
		}

		private void BindingContextOnDataContextChanged(object sender, EventArgs e)
		{
			using (SystemTrace.Measure(() => $"{GetType().Name} {nameof(BindingContextOnDataContextChanged)}"))
				TryToSetInitialValuesAndBind();
		}

		private void TryToSetInitialValues()
		{
			// Once the mode is Delayed, Prebind is not called again, so the view keeps that mode.
			if (_view.DataContext == null || _bindInvoked || _bindMode == BindMode.Delayed) return;

			_bindMode = _view.Prebind(_view.DataContext);
		}

		public void Dispose()
		{
			if (_isDisposed) return;

			// Set first so that any Bind that resumes after its await stops; the cancellation that
			// follows ends the initialization wait.
			_isDisposed = true;
			_view.BindingContext.DataContextChanged -= BindingContextOnDataContextChanged;
			_cancellationToken.Cancel();
			_view.BindingContext.RaiseOnDataContextChange = false;
			_view.BindingContext.ClearAllBindings();

			// Every public path checks _isDisposed before using _view, and the data-context
			// handler has already been removed, so the null reference is not reached.
			_view = null;
		}
	}

	public class BindingBehaviorFactory : IBindingBehaviorFactory
	{
		private readonly IBindingSetFactory _bindingSetFactory;
		private readonly IViewActionScheduler _viewActionScheduler;

		public BindingBehaviorFactory(IViewActionScheduler viewActionScheduler, IBindingSetFactory bindingSetFactory)
		{
			_viewActionScheduler = viewActionScheduler;
			_bindingSetFactory = bindingSetFactory;
		}

		public IBindingBehavior Create<TView, TViewModel>(TView view) where TView : class, IBindable<TViewModel>
		{
			return new BindingBehavior<TView, TViewModel>(_viewActionScheduler, _bindingSetFactory, view);
		}
	}
}
