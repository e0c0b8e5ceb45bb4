namespace Mobile.ViewModels.WhatsNew;

/// <summary>
/// The icon of a what's-new entry. The view draws NewFeature, Update and Bug; the others show no icon.
/// </summary>
public enum WhatsNewIconType
{
    NewFeature,
    Update,
    Bug,
    Plugins,
    ChartUpdates,
    TimeZone
}
