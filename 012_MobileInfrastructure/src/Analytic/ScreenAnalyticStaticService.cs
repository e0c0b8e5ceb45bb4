namespace Mobile.Infrastructure.Analytic;

/// <summary>
/// Screen tracking for classes the platform creates itself (activities, fragments), which cannot
/// have the screen analytic service injected: forwards to the one in CommonInfrastructureServices.
/// </summary>
public static class ScreenAnalyticStaticService
{
    public static void TrackScreen(string screenName) => CommonInfrastructureServices.ScreenAnalyticService.TrackScreen(screenName);
}
