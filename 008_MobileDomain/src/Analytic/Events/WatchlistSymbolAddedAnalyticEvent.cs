
namespace Mobile.Domain.Analytic.Events;

/// <summary>
/// записывается когда добавляется символ в вочлист
/// </summary>
/// <param name="Method">способ создания</param>
/// <param name="Count">количество</param>
/// <param name="AssetClass">актив</param>
/// <param name="SymbolName">символ</param>
/// <param name="Symbols">список символов которые были переданы в мпм</param>
public sealed record WatchlistSymbolAddedAnalyticEvent(string Method,
    int Count,
    string AssetClass,
    string? SymbolName,
    string[]? Symbols)
    : IAnalyticEvent;
