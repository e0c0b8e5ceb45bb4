/*
 * Creates a view model on another thread's dispatcher and exposes it to the owner's thread. The
 * constructor queues creation with a cancellation token; Dispose cancels that token and, if
 * creation has begun, queues disposal of the view model on the same dispatcher. A lock on
 * _syncObject orders the created flag against the cancellation check, so a view model whose
 * creation has begun is also scheduled for disposal.
 */
using System;

using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Chart.Threading;

public abstract class CrossThreadViewModelAdapterBase<TViewModel> : ViewModel
    where TViewModel : IDisposable
{
    private const DispatcherPriority DispatcherPriority = DispatcherPriority.Normal;

    private readonly IThreadDispatcher _dispatcher;

    private readonly IPrivateCancellationToken _privateCancellationToken;

    private readonly Func<TViewModel> _viewModelFactory;

    private readonly object _syncObject = new ();

    private bool _valueCreated;

    private TViewModel _viewModel;

    protected CrossThreadViewModelAdapterBase(Func<TViewModel> viewModelFactory, IThreadDispatcher dispatcher, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
    {
        _viewModelFactory = viewModelFactory;
        _dispatcher = dispatcher;
        _privateCancellationToken = privateCancellationTokenFactory.Create();

        _ = _dispatcher.ExecuteAsync(
            CreateValue,
            $"{nameof(CrossThreadViewModelAdapterBase<TViewModel>)}.{nameof(CreateValue)}",
            DispatcherPriority,
            _privateCancellationToken.SystemThreadingToken);
    }

    /// <summary>
    /// The setter raises change notifications for all properties, so members of derived adapters
    /// that expose this view model refresh once it arrives.
    /// </summary>
    protected TViewModel ViewModel
    {
        get => _viewModel;
        private set
        {
            _viewModel = value;

            RaiseAllPropertiesChanged();
        }
    }

    private void CreateValue()
    {
        lock (_syncObject)
        {
            if (_privateCancellationToken.IsCanceled)
            {
                return;
            }

            // The flag is set inside the lock before the factory runs, so a Dispose that follows
            // sees it and schedules disposal even while the factory is still working.
            _valueCreated = true; // Make sure we can dispose viewModel after creation if dispose has been called
        }

        ViewModel = _viewModelFactory();
        _valueCreated = true; // To be sure if dispose is called when thread changes value is written before reading
    }

    private void DisposeViewModel() => ViewModel.Dispose();

    public override void Dispose()
    {
        lock (_syncObject)
        {
            _privateCancellationToken.Cancel();
            if (_valueCreated)
            {
                // No cancellation token is passed here, because the adapter's token has just been
                // cancelled and the disposal must still run.
                _ = _dispatcher.ExecuteAsync(
                    DisposeViewModel,
                    $"{nameof(CrossThreadViewModelAdapterBase<TViewModel>)}.{nameof(DisposeViewModel)}",
                    DispatcherPriority);
            }
        }

        base.Dispose();
    }
}
