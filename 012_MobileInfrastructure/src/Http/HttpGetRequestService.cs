/*
 * Runs an HTTP GET on a caller-chosen task scheduler and exposes the response body as a task of
 * string. Execute starts the work and returns a completion source's task. ExecuteRequest performs
 * the blocking request through the injected factory and completes that source with the body, or
 * logs and rethrows so Execute can fault it. When the failure chain mentions a certificate
 * verification error, the server certificate is logged in PEM form for diagnosis.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Connection.Http;

namespace Mobile.Infrastructure.Http
{
    [Export(typeof(IHttpGetRequestService), InstanceKind.SingleInstancePerApplication)]
    public class HttpGetRequestService : IHttpGetRequestService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("HttpGetRequestService");
        private readonly IHttpWebRequestFactory _httpWebRequestFactory;

        public HttpGetRequestService(IHttpWebRequestFactory httpWebRequestFactory)
        {
            _httpWebRequestFactory = httpWebRequestFactory;
        }

        public Task<string> Execute(string url, TaskScheduler taskScheduler, IPublicCancellationToken publicCancellationToken)
        {
            _logger.Info("Executing HTTP GET request: {0}.", url);

            // The returned task is this completion source's task, not the started task, so it
            // finishes only when ExecuteRequest sets a result or the handlers below set an
            // exception or cancellation.
            var taskCompletionSource = new TaskCompletionSource<string>(publicCancellationToken.SystemThreadingToken);
            var taskFactory = new TaskFactory(taskScheduler);
            // If the token is already cancelled before the work starts, the started task is
            // cancelled and the continuation marks the returned task cancelled; once the work is
            // running, nothing here checks the token, so the request runs to its end.
            taskFactory.StartNew(() =>
            {
                try
                {
                    ExecuteRequest(url, taskCompletionSource);
                }
                catch (Exception exception)
                {
                    string message = "Cannot perform HTTP GET request: " + url;
                    _logger.Warn(exception, message);
                    // Reached after ExecuteRequest has logged and rethrown, so a failure is logged
                    // twice, once without and once with the exception.
                    taskCompletionSource.SetException(exception);
                }
            }, publicCancellationToken.SystemThreadingToken).ContinueWith(t => taskCompletionSource.TrySetCanceled(), TaskContinuationOptions.OnlyOnCanceled);

            return taskCompletionSource.Task;
        }

        private void ExecuteRequest(string url, TaskCompletionSource<string> taskCompletionSource)
        {
            IHttpWebRequest httpWebRequest = _httpWebRequestFactory.GetRequest(url);

            try
            {
                string responseFromServer;
                using (var response = httpWebRequest.GetResponse())
                using (var streamReader = new System.IO.StreamReader(response.GetResponseStream()))
                {
                    responseFromServer = streamReader.ReadToEnd();
                }

                taskCompletionSource.SetResult(responseFromServer);

                _logger.Info("Request completed. " + url);
            }
            catch (Exception exception)
            {
                _logger.Warn("Exception while executing request: " + url);
                // Checked before rethrowing so the certificate can still be read from the request
                // that failed.
                if (IsCertificateVerifyFailedException(exception))
                {
                    // Try to log the server certificate from the request
                    if (httpWebRequest.Certificate != null)
                    {
                        _logger.Info("Certificate:\n" + ExportToPem(httpWebRequest.Certificate));
                    }
                }

                throw;
            }
        }

        private static bool IsCertificateVerifyFailedException(Exception exception)
        {
            // There is a inner exception for instance:
            // Inner Exception 2: AuthenticationException: The client and server cannot communicate, because they do not possess a common algorithm.
            // Inner Exception 3: JavaException: javax.net.ssl.SSLHandshakeException: java.security.cert.CertPathValidatorException: Trust anchor for certification path not found.
            // So find if the inner exception exists
            if (exception.Message.Contains("CERTIFICATE_VERIFY_FAILED"))
            {
                return true;
            }

            // Walks the inner-exception chain recursively; for example, a wrapper whose second
            // inner exception carries the marker text still returns true, and reaching the end of
            // the chain returns false.
            return exception.InnerException != null && IsCertificateVerifyFailedException(exception.InnerException);
        }

        private static string ExportToPem(X509Certificate certificate)
        {
            var builder = new StringBuilder();

            try
            {
                builder.AppendLine("-----BEGIN CERTIFICATE-----");
                // Base64 of the DER certificate bytes, broken into lines of 76 characters by
                // InsertLineBreaks.
                builder.AppendLine(Convert.ToBase64String(certificate.Export(X509ContentType.Cert), Base64FormattingOptions.InsertLineBreaks));
                builder.AppendLine("-----END CERTIFICATE-----");
            }
            catch (Exception exception)
            {
                // On failure the partial text built so far, possibly just the BEGIN line, is still
                // returned.
                _logger.Warn(exception, "Failed to export certificate to PEM");
            }

            return builder.ToString();
        }
    }
}
