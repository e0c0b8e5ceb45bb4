
namespace Mobile.Domain.Analytic.Events;

/// <summary>
/// записывается когда создается новый вочлист
/// </summary>
/// <param name="Method">способ создания</param>
public sealed record WatchlistCreatedAnalyticEvent(string Method)
    : IAnalyticEvent;
