/*
 * Logs how long it took for the Cid main connection and the trading server connection to be ready
 * at the same time. Both providers' Ready and NotReady events go to one handler, which recomputes
 * the combined state and acts only when that state flips. A stopwatch runs from construction and
 * restarts each time the pair stops being ready; its elapsed time is logged when both become ready
 * again. Dispose removes all four handlers.
 */
using System;
using System.Diagnostics;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Managers;

[Export(InstanceKind.Singleton, typeof(ICIdAndServerConnectionsReadyObserver))]
public class CIdAndServerConnectionsReadyObserver : ICIdAndServerConnectionsReadyObserver, IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CIdAndServerConnectionsReadyObserver));

    private readonly ICIdMainConnectionStatusProvider _cIdStatusProvider;
    private readonly IServerConnectionStatusProvider _serverStatusProvider;
    private readonly Stopwatch _sinceNotReady = Stopwatch.StartNew();
    /// <summary>
    /// Last combined state seen; it starts false, so if both connections are ready when the
    /// constructor runs, the first check logs the time since construction.
    /// </summary>
    private bool _wereBothReady;

    public CIdAndServerConnectionsReadyObserver(ICIdMainConnectionStatusProvider cIdStatusProvider,
        IServerConnectionStatusProvider serverStatusProvider)
    {
        _cIdStatusProvider = cIdStatusProvider;
        _serverStatusProvider = serverStatusProvider;

        _cIdStatusProvider.Ready += OnReadyChanged;
        _cIdStatusProvider.NotReady += OnReadyChanged;
        _serverStatusProvider.Ready += OnReadyChanged;
        _serverStatusProvider.NotReady += OnReadyChanged;
        // Evaluates the current state at once, because the providers may already be ready when the
        // handlers are attached.
        OnReadyChanged();
    }

    private void OnReadyChanged()
    {
        var areBothReady = _cIdStatusProvider.IsReady && _serverStatusProvider.IsReady;
        // Events that leave the combined state as it was do nothing, e.g. one connection dropping
        // while the other was already down.
        if (areBothReady == _wereBothReady)
        {
            return;
        }

        _wereBothReady = areBothReady;
        if (areBothReady)
        {
            _logger.Info($"cTrader ID and trading connections are ready after {_sinceNotReady.ElapsedMilliseconds} ms");
        }
        else
        {
            // The stopwatch only restarts on the ready-to-not-ready flip and is never stopped, so
            // each logged value is the time since the last loss of combined readiness, or since
            // construction.
            _sinceNotReady.Restart();
        }
    }

    public void Dispose()
    {
        _cIdStatusProvider.Ready -= OnReadyChanged;
        _cIdStatusProvider.NotReady -= OnReadyChanged;
        _serverStatusProvider.Ready -= OnReadyChanged;
        _serverStatusProvider.NotReady -= OnReadyChanged;
    }
}
