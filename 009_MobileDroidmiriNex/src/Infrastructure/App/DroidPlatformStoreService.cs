/*
 * Opens the store page named by the build configuration's market URL through a view intent started
 * as a new task from the application context. When Google Play services is available, the URL type
 * is Google Play and the Play Store package is installed, the intent is bound to that package;
 * otherwise any app handling the URL may open it. The rating page reuses the same path. A missing
 * or unparsable URL, or an intent no activity can handle, is logged and ends the call without an
 * exception.
 */
using System;
using Core.BrokerConfiguration;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Application;
using Mobile.Domain.Application.Configuration;
using Android.Content.PM;
using Mobile.Droid.miriNex.Infrastructure.GooglePlayServices;
using static Android.App.Application;
using Intent = Android.Content.Intent;
using Uri = Android.Net.Uri;

namespace Mobile.Droid.miriNex.Infrastructure.App;

public class DroidPlatformStoreService : IPlatformStoreService
{
    private const string GooglePlayStorePackageName = "com.android.vending";

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DroidPlatformStoreService));

    private readonly IBuildConfiguration _buildConfiguration;

    public DroidPlatformStoreService(
        IBuildConfiguration buildConfiguration)
    {
        _buildConfiguration = buildConfiguration;
    }

    public void TryGoToStore()
    {
        var marketUrl = _buildConfiguration.MarketUrl;

        _logger.Info($"Going to market, URL \"{marketUrl}\", type {_buildConfiguration.MarketUrlType}");

        if (marketUrl == null)
        {
            _logger.DevError("Market URL is not set");
            return;
        }

        var uri = Uri.Parse(marketUrl);
        if (uri == null)
        {
            _logger.DevError("Failed to parse market URL");
            return;
        }
        var intent = new Intent(Intent.ActionView, uri);
        // NewTask is needed because the intent is started from the application context rather than
        // from an activity.
        intent.SetFlags(Android.Content.ActivityFlags.NewTask);

        // GetPackageInfo throws when the package is not installed; the exception is logged at info
        // level and the intent stays unbound to a package.
        try
        {
            if (GooglePlayServicesAvailabilityStaticService.IsAvailable &&
                _buildConfiguration.MarketUrlType == MarketUrlType.GooglePlay &&
                Context.PackageManager?.GetPackageInfo(GooglePlayStorePackageName, 0) != null)
            {
                intent.SetPackage(GooglePlayStorePackageName);
            }
        }
        catch (Exception ex)
        {
            _logger.Info(ex);
        }

        // Checked first so an intent with no matching activity is never started.
        if (!CanStartActivity(intent))
        {
            _logger.DevError("Failed to start activity");
            return;
        }

        StartActivity(intent);
    }

    public void TryGoToApplicationRatingPage()
    {
        TryGoToStore();
    }

    /// <summary>
    /// Returns true only when the package manager lists at least one activity; a null count
    /// compares false.
    /// </summary>
    private static bool CanStartActivity(Intent intent)
    {
        if (Context.PackageManager == null)
        {
            _logger.Info("PackageManager is null");
            return false;
        }

        var activityCount = Context.PackageManager?.QueryIntentActivities(intent, 0)?.Count;

        _logger.Info($"Intent activity count {activityCount}");

        return activityCount > 0;
    }

    private static void StartActivity(Intent intent)
    {
        Context.StartActivity(intent);
    }
}
