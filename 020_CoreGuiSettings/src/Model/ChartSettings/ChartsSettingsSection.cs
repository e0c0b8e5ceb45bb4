namespace Core.GuiSettings.Model.ChartSettings;

/// <summary>
/// The broker's chart settings. DefaultChartSettings is null when the broker sets no defaults.
/// </summary>
public class ChartsSettingsSection : ISettingsSection
{
    public DefaultChartSettings DefaultChartSettings { get; set; }
}
