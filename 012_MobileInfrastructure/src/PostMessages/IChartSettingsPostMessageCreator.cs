/*
 * Builds string messages for chart settings: a plain settings message, a reply that pairs a
 * messageId with the settings, and a set response that carries only the messageId.
 */
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Chart.Settings.Json;

namespace Mobile.Infrastructure.PostMessages
{
    public interface IChartSettingsPostMessageCreator
    {
        string CreateChartSettingsJsonMessage(ChartSettingsRootDto chartSettings);
        string CreateGetChartSettingsJsonMessage(string messageId, ChartSettingsRootDto chartSettings);
        string CreateSetChartSettingsResponseJsonMessage(string messageId);
    }
}
