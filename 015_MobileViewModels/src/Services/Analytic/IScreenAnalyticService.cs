/*
 * Tracks screens and categorised events, with an optional label that defaults to null, plus an
 * Initialize entry point.
 */
namespace Mobile.ViewModels.Services.Analytic;

public interface IScreenAnalyticService
{
    void TrackScreen(string screenName);

    void TrackEvent(string eventName, string eventCategory, string eventLabel = null);

    void Initialize();
}
