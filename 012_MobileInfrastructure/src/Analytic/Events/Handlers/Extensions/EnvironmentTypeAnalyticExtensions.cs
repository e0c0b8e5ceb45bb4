namespace Mobile.Infrastructure.Analytic.Events.Handlers.Extensions;

public static class EnvironmentTypeAnalyticExtensions
{
    /// <summary>
    /// "live" for a live account, "demo" for a demo one, null when it is not known.
    /// </summary>
    public static string IsLiveToAnalyticString(this bool? isLive) =>
        isLive is null ? null : isLive.Value ? "live" : "demo";

    public static string IsLiveToAnalyticString(this bool isLive) => isLive ? "live" : "demo";
}
