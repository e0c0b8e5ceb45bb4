/*
 * Reports whether critical symbol properties changed, together with the symbol's previous name.
 */
namespace Mobile.Domain.Symbols
{
    public record CriticalSymbolPropertiesUpdateState(bool HasChanges, string OldSymbolName);
}
