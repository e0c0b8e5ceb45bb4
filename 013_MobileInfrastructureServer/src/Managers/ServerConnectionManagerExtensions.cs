/*
 * Readiness check run before each send: a request whose type is in the ignore list passes
 * silently, and so does one sent through a ready communicator. Otherwise the current stack trace
 * is logged at Info level, then a DevError entry.
 */
using System;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Managers;

public static class ServerConnectionManagerExtensions
{
    private static readonly ILogger _logger =
        LoggerFactory.GetClassLogger($"{nameof(ServerConnectionManagerExtensions)}");

    private static readonly Type[] _ignoredRequestTypes = {};

    public static void AssertIsReady(this ICommunicator serverConnectionManager, object request)
    {
        if (_ignoredRequestTypes.Contains(request.GetType()))
        {
            return; // Ignore such request types
        }

        if (serverConnectionManager.IsReady)
        {
            return;
        }

        _logger.Info($"Stack trace: {Environment.StackTrace}");
        _logger.DevError($"{nameof(ServerConnectionManager)} is not ready");
    }
}
