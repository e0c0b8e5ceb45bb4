/*
 * Identifies a symbol subscription by its symbol ids and the context id it was created under. The
 * logger string is the ids joined with ", ".
 */
using Core.Tools.Extensions;

namespace Mobile.Domain.Symbols.Quotes;

public class SymbolSubscriptionKey : ISubscriptionKey
{
    public SymbolSubscriptionKey(long[] symbolIds, int contextId)
    {
        SymbolIds = symbolIds;
        ContextId = contextId;
    }

    public int ContextId { get; }

    public long[] SymbolIds { get; }

    public string GetStringRepresentationForLogger()
    {
        return SymbolIds.JoinToString(", ");
    }
}
