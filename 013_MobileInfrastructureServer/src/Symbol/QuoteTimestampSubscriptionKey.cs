namespace Mobile.Infrastructure.Server.Symbol;

/// <summary>
/// Identifies one quote timestamp subscription: all subscribers of a symbol share it.
/// </summary>
public readonly record struct QuoteTimestampSubscriptionKey(long SymbolId);
