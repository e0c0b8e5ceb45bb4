namespace Core.GuiSettings.Model;

/// <summary>
/// The popular symbols shown to users of given countries, and the list for everyone else.
/// </summary>
public class PopularMarketsPerCountrySettingsSection : ISettingsSection
{
    public string[] DefaultOrderedSymbolNames { get; set; } = [];

    public List<PopularMarketsSet> Sets { get; set; } = [];
}
