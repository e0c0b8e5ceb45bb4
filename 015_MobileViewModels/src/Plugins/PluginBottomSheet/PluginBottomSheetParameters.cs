/*
 * Groups an id, a plugin placement and a symbol name into one value.
 */
using Mobile.Domain.Plugin;

namespace Mobile.ViewModels.Plugins.PluginBottomSheet
{
    /// <summary>
    /// Positional record, so two instances are equal when all three values match.
    /// </summary>
    public record PluginBottomSheetParameters(long Id, PluginPlacement PluginPlacement, string SymbolName);
}
