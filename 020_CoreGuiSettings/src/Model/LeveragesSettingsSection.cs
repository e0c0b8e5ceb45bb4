/*
 * Settings section listing allowed leverages; it starts as an empty array, not null.
 */
namespace Core.GuiSettings.Model;

public class LeveragesSettingsSection : ISettingsSection
{
    public int[] AllowedLeverages { get; set; } = [];
}
