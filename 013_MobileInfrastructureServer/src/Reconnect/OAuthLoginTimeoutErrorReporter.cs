/*
 * Checks each new Cid status value from the Invalidated event. Only a disconnect with the
 * authentication-timeout reason is acted on: it logs an error and makes a reconnect request. A
 * flag limits this to one report until a non-disconnected status appears. Only statuses that
 * arrive after construction are examined, and the reconnection service is resolved lazily on the
 * first report.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.CId;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Reconnect;

/// <summary>
/// Reports a cTrader ID token login that timed out and reconnects. Each timeout is reported once:
/// the next report needs the connection to have left the disconnected state in between.
/// </summary>
[Export(InstanceKind.Singleton)]
public class OAuthLoginTimeoutErrorReporter : IDisposable
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(OAuthLoginTimeoutErrorReporter));

    private readonly ICIdMainConnectionStatusProvider _cIdStatusProvider;
    /// <summary>
    /// Lazy, so the reconnection service is only created when Value is first read during a report.
    /// </summary>
    private readonly Lazy<IReconnectionService> _reconnectionService;
    private bool _isReported;

    public OAuthLoginTimeoutErrorReporter(ICIdMainConnectionStatusProvider cIdStatusProvider,
        Lazy<IReconnectionService> reconnectionService)
    {
        _cIdStatusProvider = cIdStatusProvider;
        _reconnectionService = reconnectionService;
        _cIdStatusProvider.Status.Invalidated += OnStatusChanged;
    }

    private void OnStatusChanged()
    {
        var status = _cIdStatusProvider.Status.Value;
        // A null status changes nothing, not even the flag.
        if (status == null)
        {
            return;
        }

        if (status.State != CIdMainConnectionState.Disconnected)
        {
            // Any state other than disconnected re-arms reporting.
            _isReported = false;
            return;
        }

        // Example: two invalidations in a row while disconnected by timeout give one report; a
        // disconnect for another reason gives none and leaves the flag as it is.
        if (_isReported || status.DisconnectReason != DisconnectReason.AuthenticationTimeout)
        {
            return;
        }

        _isReported = true;
        _logger.Error("Login to cTrader ID timed out");
        _reconnectionService.Value.Reconnect(DisconnectReason.AuthenticationTimeout);
    }

    public void Dispose()
    {
        _cIdStatusProvider.Status.Invalidated -= OnStatusChanged;
    }
}
