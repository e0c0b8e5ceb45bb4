/*
 * Sends a plugin report to an endpoint built from the build configuration URL and a fixed relative
 * path. SendReportAsync gets the parameters from the creator and hands the blocking upload to a
 * thread-pool task. TryUpload makes up to three attempts, retrying only after a WebException and
 * stopping at once on any other exception. Upload errors are logged rather than thrown, so the
 * awaited task does not fail because of them.
 */
using System;
using System.Net;
using System.Threading.Tasks;

using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Security;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId;
using Mobile.Domain.Plugin;
using Mobile.Infrastructure.Api.UploadingParameters;
using Mobile.Infrastructure.Connection;
using Mobile.Infrastructure.Http;
using Mobile.ViewModels.Plugins.ReportPlugin;
using Mobile.ViewModels.Services.Plugin;

namespace Mobile.Infrastructure.WebView.Plugins.Report;

[Export(typeof(IPluginReportService))]
public class PluginReportService : IPluginReportService
{
    private const int AttemptsCount = 3;

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PluginReportService));

    private readonly Uri _apiUrl;
    private readonly IHttpPostRequestServiceFactory _httpPostRequestServiceFactory;
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private readonly IPluginReportParametersCreator _parametersCreator;
    private readonly string _relativeUrl = "api/v1/report_webview_plugin";

    public PluginReportService(IHttpPostRequestServiceFactory httpPostRequestServiceFactory, ICIdLoginService cidLoginService, IPluginReportParametersCreator parametersCreator,
        IMainThreadDispatcher mainThreadDispatcher, IBuildConfiguration buildConfiguration)
    {
        _httpPostRequestServiceFactory = httpPostRequestServiceFactory;
        _parametersCreator = parametersCreator;
        _mainThreadDispatcher = mainThreadDispatcher;
        // Trailing slashes are trimmed before joining, so a base ending in one or more slashes
        // still yields exactly one slash before the relative path.
        _apiUrl = new Uri(buildConfiguration.WebViewPluginReportSendUrl.TrimEnd('/') + "/" + _relativeUrl);
    }

    public async Task SendReportAsync(IPluginInfo pluginInfo, PluginReportReason reportReason)
    {
        var parameters = _parametersCreator.CreateReportParameters(pluginInfo, reportReason);
        var uploadParameters = new PluginReportUploadParameters(_apiUrl, parameters);

        // The upload is blocking and runs on a thread-pool thread, off the main thread.
        await Task.Run(() => TryUpload(uploadParameters));
    }

    private void TryUpload(IUploadParameters uploadParameters)
    {
        var requestParameters = new HttpRequestParameters();
        var httpProxyProvider = new EmptyHttpProxyProvider();
        // A new service is built per report with default request parameters and an empty proxy
        // provider, then reused across all retry attempts.
        var service = _httpPostRequestServiceFactory.Create(requestParameters, httpProxyProvider);

        // With AttemptsCount at 3, a run of WebExceptions gives three immediate tries with no
        // delay between them; after that the loop ends, leaving only the warnings in the log.
        for (var i = 0; i < AttemptsCount; i++)
        {
            try
            {
                _logger.Info($"Sending plugin report to {uploadParameters.Url}");

                service.Upload(uploadParameters);

                _logger.Info("Report sent");
                return;
            }
            catch (WebException webException)
            {
                _logger.Warn(webException, "Error while uploading plugin report. Try again");
            }
            catch (Exception exception)
            {
                _logger.Warn(exception, "Error while uploading plugin report");
                // Errors other than network errors end the loop here instead of being retried.
                break;
            }
        }
    }
}
