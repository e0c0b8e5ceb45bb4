/*
 * Opens URLs outside the app through the MAUI Browser API, either in an external browser or in the
 * system-preferred one. The exceptions it catches are logged as warnings and are not passed on to
 * the caller. When no activity can handle a system-preferred launch, the system-preferred path
 * falls back to the external path.
 */
using Android.Content;
using Core.Tools.Application.Instrumentation.Log;
using Java.Lang;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Services.Navigation;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;

namespace Mobile.Droid.miriNex.Services.Browser;

public class DroidBrowserService : BrowserServiceBase
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DroidBrowserService));

    public DroidBrowserService(INavigationService navigationService,
                               IBrowserViewModelFactory browserViewModelFactory)
        : base(navigationService, browserViewModelFactory)
    {
    }

    public override async Task OpenExternalBrowser(string url)
    {
        _logger.Info("Start open url in external browser: " + url);

        try
        {
            // Because the launch is awaited, the finally log runs after the launch has completed
            // or failed, not when it starts.
            await Microsoft.Maui.ApplicationModel.Browser.OpenAsync(url, BrowserLaunchMode.External);
        }
        catch (FeatureNotSupportedException e)
        {
            _logger.Warn(e, "Failed to open external browser");
        }
        catch (SecurityException e)
        {
            _logger.Warn(e, "Failed to open external browser");
        }
        finally
        {
            _logger.Info("Url opening finished: " + url);
        }
    }

    /// <summary>
    /// Returns the launch task directly instead of awaiting it. On a caught exception it returns
    /// either a completed task or, for ActivityNotFoundException, the external browser attempt.
    /// </summary>
    public override Task OpenSystemPreferredBrowser(string url)
    {
        _logger.Info("Start open url in external browser: " + url);

        try
        {
            return Microsoft.Maui.ApplicationModel.Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred);
        }
        catch (FeatureNotSupportedException e)
        {
            _logger.Warn(e, "Failed to open system preferred browser");
        }
        catch (SecurityException e)
        {
            _logger.Warn(e, "Failed to open system preferred browser");
        }
        catch (ActivityNotFoundException e)
        {
            // ActivityNotFoundException is taken to mean that no app can show the page in this
            // mode, so the same URL is tried again through OpenExternalBrowser.
            _logger.Warn(e,
                         "Possibly Chrome browser is not installed or disabled on device. Trying to open in external browser.");
            return OpenExternalBrowser(url);
        }

        return Task.CompletedTask;
    }
}
