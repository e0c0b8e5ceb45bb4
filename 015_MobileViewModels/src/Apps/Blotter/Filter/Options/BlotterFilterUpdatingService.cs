using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Blotter.Filter.Update;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.Blotter.Filter.Options;

/// <summary>
/// Each change of the mutable filter (re)starts the delay; when it runs out, or on
/// UpdateImmediately, the whole filter is sent as one partial update on the main thread.
/// AllChangesApplied turns false on a change and true once the update sent after the last change
/// has finished. An infinite delay saves only on UpdateImmediately.
/// </summary>
public class BlotterFilterUpdatingService : IBlotterFilterUpdatingService
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BlotterFilterUpdatingService));

    private readonly TimeSpan _delay;
    private readonly IMutableFilter _filter;
    private readonly IMutableFilterFactory _mutableFilterFactory;
    private readonly IBlotterFilterPartialUpdateService _partialUpdateService;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly VariableValueSource<bool> _allChangesApplied = new();
    private readonly PrivateCancellationToken _disposeToken = new();
    private CancellationTokenSource? _delayCancellation;
    private int _changeVersion;
    private int _sentVersion;

    public BlotterFilterUpdatingService(TimeSpan delay, IMutableFilter filter, IMutableFilterFactory mutableFilterFactory,
        IBlotterFilterPartialUpdateService partialUpdateService, IMainThreadDispatcher mainThreadDispatcher)
    {
        _delay = delay;
        _filter = filter;
        _mutableFilterFactory = mutableFilterFactory;
        _partialUpdateService = partialUpdateService;
        _mainThreadDispatcher = mainThreadDispatcher;
        _allChangesApplied.SetValue(true);
        _filter.Changed += OnFilterChanged;
    }

    public IValueSource<bool> AllChangesApplied => _allChangesApplied;

    public void UpdateImmediately()
    {
        _delayCancellation?.Cancel();
        if (_sentVersion != _changeVersion)
            _ = _mainThreadDispatcher.RunAsyncOnMainThread(SendUpdate);
    }

    private void OnFilterChanged()
    {
        _changeVersion++;
        _allChangesApplied.SetValue(false);
        _delayCancellation?.Cancel();
        _delayCancellation = new CancellationTokenSource();
        UpdateAfterDelay(_delayCancellation.Token);
    }

    private async void UpdateAfterDelay(CancellationToken cancellationToken)
    {
        try
        {
            await Task.Delay(_delay, cancellationToken);
        }
        catch (OperationCanceledException)
        {
            return;
        }

        await _mainThreadDispatcher.RunAsyncOnMainThread(SendUpdate);
    }

    private async void SendUpdate()
    {
        if (_disposeToken.PublicToken.IsCanceled || _sentVersion == _changeVersion)
            return;

        int version = _changeVersion;
        _sentVersion = version;
        bool updated = await _partialUpdateService.UpdateFilterAsync(_mutableFilterFactory.ToUpdateRequest(_filter), _disposeToken.PublicToken);
        if (!updated)
            _logger.Info($"Blotter filter update {version} was not applied.");

        // A change made while the update was on its way keeps the flag false for its own update.
        if (version == _changeVersion)
            _allChangesApplied.SetValue(true);
    }

    public void Dispose()
    {
        _filter.Changed -= OnFilterChanged;
        _delayCancellation?.Cancel();
        _disposeToken.Cancel();
    }
}
