/*
 * Sends error reports, exception reports and contact-form messages in the background on the
 * injected scheduler. Each send takes one shared lock, so reports go out one at a time and the
 * spam filter's counters, which are not thread-safe, are touched by one thread at a time. Each
 * send filters first (recognized exceptions, then repeats), builds upload parameters and uploads
 * with up to three attempts. It then signals the shared send-completed event in a finally block,
 * whether the report was sent, skipped or failed.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Tasks;
using Mobile.Domain.Instrumentation.IntelligenceLogging;
using Mobile.Infrastructure.Api.UploadingParameters;
using Mobile.Infrastructure.Http;
using Mobile.Infrastructure.Instrumentation.ExceptionRecognizer;

namespace Mobile.Infrastructure.Instrumentation.IntelligenceLogging
{
    public sealed class ObdaViaService : IObdaViaService
    {
        /// <summary>
        /// Upper bound on upload attempts per report; retries happen only after failures, with no
        /// delay between them.
        /// </summary>
        private const int AttemptsCount = 3;
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ObdaViaService");
        private readonly IObdaViaReportParametersCreator _obdaViaReportParametersCreator;
        private readonly IObdaViaSpamPreventionService _obdaViaSpamPreventionService;
        private readonly IExceptionRecognizer _exceptionRecognizer;
        private readonly IHttpPostRequestService _httpPostRequestService;
        private readonly object _syncObject = new object();
        private readonly TaskScheduler _taskScheduler;

        public ObdaViaService(IHttpPostRequestService httpPostRequestService,
            IObdaViaReportParametersCreator obdaViaReportParametersCreator,
            IObdaViaSpamPreventionService obdaViaSpamPreventionService,
            TaskScheduler taskScheduler,
            IExceptionRecognizer exceptionRecognizer)
        {
            _httpPostRequestService = httpPostRequestService;
            _obdaViaReportParametersCreator = obdaViaReportParametersCreator;
            _obdaViaSpamPreventionService = obdaViaSpamPreventionService;
            _taskScheduler = taskScheduler;
            _exceptionRecognizer = exceptionRecognizer;
        }

        public void SendErrorAsync(Exception exception, Guid reportId, string description, bool isCrash, string log,
            string applicationState)
        {
            // Runs on the injected scheduler with no cancellation, so the caller returns before
            // filtering or upload starts.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    lock (_syncObject)
                    {
                        // Checked before registering with the spam filter, so recognized
                        // exceptions never use up a repeat slot.
                        if (IsExceptionRecognized(exception))
                            return;

                        // Registering counts this occurrence even when it is refused, so the
                        // counter keeps growing past the limit.
                        if (!_obdaViaSpamPreventionService.RegisterException(exception))
                        {
                            _logger.Trace($"Repeated exception is not send: {exception.GetType().Name}");
                            return;
                        }

                        IUploadParameters uploadParameters =
                            _obdaViaReportParametersCreator.Create(exception, reportId, description, isCrash, log,
                                applicationState);
                        _logger.Info($"SendErrorAsync (exception). Sending report to {uploadParameters.Url}");
                        TryUploadSafe(uploadParameters);
                        _logger.Info("SendErrorAsync (exception). Report sent");
                    }
                }
                finally
                {
                    // Set on every path, including skips and exceptions thrown above; this method
                    // does not catch those exceptions, so they leave the started task faulted.
                    ObdaViaSendCompleteProvider.SendCompletedEvent.Set();
                    _logger.Info("SendErrorAsync (exception) completed");
                }
            }, CancellationToken.None, TaskCreationOptions.None, _taskScheduler);
        }

        public void SendErrorAsync(Guid reportId, string description, bool isCrash, string log, string applicationState)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    lock (_syncObject)
                    {
                        // Repeats are keyed by the full description text, so descriptions
                        // differing by any character count separately.
                        if (!_obdaViaSpamPreventionService.RegisterError(description))
                        {
                            _logger.Trace($"Repeated error is not send: {description.Substring(0, Math.Min(20, description.Length))}");
                            return;
                        }

                        // The last two arguments are null here; the contact form passes an email
                        // and subject in these slots.
                        IUploadParameters uploadParameters = _obdaViaReportParametersCreator.Create(reportId, description, isCrash, log, applicationState, null, null);
                        _logger.Info($"SendErrorAsync. Sending report to {uploadParameters.Url}");
                        TryUploadSafe(uploadParameters);
                        _logger.Info("SendErrorAsync. Report sent");
                    }
                }
                finally
                {
                    ObdaViaSendCompleteProvider.SendCompletedEvent.Set();
                    _logger.Info("SendErrorAsync completed");
                }
            }, CancellationToken.None, TaskCreationOptions.None, _taskScheduler);
        }

        public async Task<Result> SendContactFormAsync(string email, string message, string logs)
        {
            // Unlike the error senders, this is awaitable and returns a Result, so the caller
            // learns whether the upload succeeded.
            return await Task<Result>.Factory.StartNew(() =>
            {
                try
                {
                    lock (_syncObject)
                    {
                        string emailSubject = "Troubleshooting information from " + email;
                        string emailMessage = "Contact Form - " + message;

                        // Shares the error counter with description-based reports, keyed by the
                        // prefixed message, so resending the same message is refused after the
                        // limit.
                        if (!_obdaViaSpamPreventionService.RegisterError(emailMessage))
                        {
                            _logger.Trace($"Repeated error is not send: {emailMessage.Substring(0, Math.Min(20, emailMessage.Length))}");
                            return new Error();
                        }

                        var reportId = Guid.NewGuid();
                        IUploadParameters uploadParameters = _obdaViaReportParametersCreator.Create(reportId, emailMessage, false, logs, "Application state is removed from cTrader mobile (CTXM-13420)", email, emailSubject);
                        _logger.Info($"SendErrorAsync. Sending report to {uploadParameters.Url}");
                        return TryUpload(uploadParameters);
                    }
                }
                catch
                {
                    // Any exception while building or sending becomes an Error result, so the
                    // awaited task does not fault from here.
                    return new Error();
                }
                finally
                {
                    ObdaViaSendCompleteProvider.SendCompletedEvent.Set();
                    _logger.Info("SendErrorAsync completed");
                }

            }, CancellationToken.None, TaskCreationOptions.None, _taskScheduler);
        }

        private bool IsExceptionRecognized(Exception exception)
        {
            // Recognized exceptions are logged locally instead of being reported.
            if (!_exceptionRecognizer.IsRecognized(exception))
                return false;

            _logger.Warn(exception, "External exception");
            return true;

        }

        private Result TryUpload(IUploadParameters uploadParameters)
        {
            // Retries on any exception, up to three attempts, and returns Error when all of them
            // fail.
            for (var i = 0; i < AttemptsCount; i++)
            {
                try
                {
                    _httpPostRequestService.Upload(uploadParameters);
                    return new Ok();
                }
                catch (WebException webEx)
                {
                    _logger.Warn(webEx, "Error while uploading data. Try again");
                }
                catch (Exception ex)
                {
                    _logger.Warn(ex, "Error while uploading data");
                }
            }

            return new Error();
        }

        /// <summary>
        /// Returns silently whether it succeeds or not; the fire-and-forget senders use it because
        /// they have no result to report.
        /// </summary>
        private void TryUploadSafe(IUploadParameters uploadParameters)
        {
            for (var i = 0; i < AttemptsCount; i++)
            {
                try
                {
                    _httpPostRequestService.Upload(uploadParameters);
                    return;
                }
                catch (WebException webEx)
                {
                    _logger.Warn(webEx, "Error while uploading data. Try again");
                }
                catch (Exception ex)
                {
                    // A non-web failure stops at once without further attempts; only WebException
                    // is retried.
                    _logger.Warn(ex, "Error while uploading data");
                    return;
                }
            }
        }
    }
}
