/*
 * Logs the start and end of one HTTP request. It numbers each logger instance and times the
 * request from construction until ResponseReceived is called.
 */
using Core.Tools.Extensions;
using Mobile.Connection.Connection.Pipelines.Logger;
using System;
using System.Net.Http;

namespace Mobile.Droid.miriNex.Services.Network;

public class AndroidRequestLogger : IRequestLogger
{
    /// <summary>
    /// This counter is shared by all instances; each new logger takes its current value and then
    /// raises it, so the first request is #0 and the next is #1.
    /// </summary>
    private static int _staticTotalRequestsLoggersCounter;

    private readonly int _index;
    private readonly Core.Tools.Application.Instrumentation.Log.ILogger _logger;
    private readonly string _operationName;
    private readonly DateTime _startTime;
    private readonly string _url;

    public AndroidRequestLogger(RequestLoggerParameters requestLoggerParameters)
    {
        _index = _staticTotalRequestsLoggersCounter++;

        _url = requestLoggerParameters.Url;
        _operationName = requestLoggerParameters.OperationName;
        _logger = requestLoggerParameters.Logger;

        _logger.Info($"Http request '{_operationName}' #{_index} started: {_url.SecureString()}");
        // The start time is taken after the start line is logged, so the logging itself is not
        // part of the measured time.
        _startTime = DateTime.Now;
    }

    public void ResponseReceived(object result, object error = null)
    {
        // result must be an HttpResponseMessage, or this cast throws InvalidCastException.
        var httpResponseMessage = (HttpResponseMessage)result;
        var stopwatch = (DateTime.Now - _startTime);

        // ContentLength is null when the response has no length header, and in that case the size
        // is left out of the log line.
        if (httpResponseMessage.Content.Headers.ContentLength != null)
        {
            var length = httpResponseMessage.Content.Headers.ContentLength.Value;

            _logger.Info($"Http response '{_operationName}' #{_index} received: {_url.SecureString()}. " +
                         $"Content size is '{length} bytes'. " +
                         $"Status: {httpResponseMessage.StatusCode}. " +
                         $"Time: {stopwatch.ToLogsDisplayString()}");
        }
        else
        {
            _logger.Info($"Http response '{_operationName}' #{_index} received for {_url.SecureString()}. " +
                         $"Status: {httpResponseMessage.StatusCode}. " +
                         $"Time: {stopwatch.ToLogsDisplayString()}");
        }
    }
}
