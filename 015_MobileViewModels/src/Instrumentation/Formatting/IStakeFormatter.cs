/*
 * Formats a decimal stake as text, with the deposit asset name appended by default.
 */
namespace Mobile.ViewModels.Instrumentation.Formatting;

public interface IStakeFormatter
{
    string Format(decimal stake, string depositAssetDisplayName, bool includeAssetName = true);
}
