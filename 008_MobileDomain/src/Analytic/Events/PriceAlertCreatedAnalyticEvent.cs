
namespace Mobile.Domain.Analytic.Events;

/// <summary>
/// записывается когда создается Price Alert
/// </summary>
/// <param name="Method">способ создания</param>
/// <param name="SymbolName">символ</param>
public sealed record PriceAlertCreatedAnalyticEvent(string Method, string SymbolName)
    : IAnalyticEvent;
