/*
 * Logs the lifecycle of one socket connection under a logger named after its host and port, timing
 * it with a stopwatch. BeginConnect must run first to start the timer, and ConnectionEstablished
 * stops it. Timeout records the limit that expired, and Error reports the elapsed time and whether
 * a timeout occurred before passing the exception to NetworkErrorHandler.
 */
using System;
using System.Diagnostics;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Connection.Connection.Sockets;

public class SocketLogger
{
    private readonly ILogger _logger;
    private readonly Stopwatch _stopwatch;
    private int? _timeoutSeconds;

    public SocketLogger(string host, int port)
    {
        _logger = LoggerFactory.GetClassLogger($"Socket to {host}:{port}");
        _stopwatch = new Stopwatch();
    }

    public void Timeout(int timeoutSeconds)
    {
        _timeoutSeconds = timeoutSeconds;
        _logger.Info($"Timeout {_timeoutSeconds} sec has expired");
    }

    public void ConnectionEstablished()
    {
        _stopwatch.Stop();
        _logger.Info($"Connection established in {_stopwatch.ElapsedMilliseconds} ms");
    }

    public void BeginConnect()
    {
        _logger.Info("Establishing socket connection");
        _stopwatch.Start();
    }

    public void Error(AggregateException resultException)
    {
        // After Timeout(10) this reads "Timeout elapsed: 10 sec elapsed"; without a Timeout call
        // it reads "false". The elapsed time keeps running if ConnectionEstablished was never
        // called.
        _logger.Warn(resultException,
            $"Socket error occured. Timeout elapsed: {(_timeoutSeconds is null ? "false" : $"{_timeoutSeconds} sec elapsed")}. " +
            $"Total elapsed milliseconds until error: {_stopwatch.ElapsedMilliseconds} ms.");
        NetworkErrorHandler.Handle(resultException, "Socket error occurred", _logger);
    }
}
