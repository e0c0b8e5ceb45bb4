/*
 * Supplies the label for adding or removing symbols, whose wording differs by platform.
 */
namespace Mobile.ViewModels.Localization
{
    public interface IPlatformSpecificStringProvider
    {
        string AddOrRemoveSymbols { get; }
    }
}
