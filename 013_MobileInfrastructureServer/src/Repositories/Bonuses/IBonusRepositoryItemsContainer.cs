using Mobile.Domain.Application.Ready;
using Mobile.Domain.Bonuses;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Infrastructure.Server.Repositories.Bonuses;

/// <summary>
/// Представляет репозиторий бонусных транзакций.
/// </summary>
public interface IBonusRepositoryItemsContainer : ILoadingStatusProvider, IReadyStatusProviderExtended, IDisposable
{
    /// <summary>
    /// Возвращает бонусные транзакции.
    /// </summary>
    IRepositoryItems<IBonusTransaction> Items { get; }

    /// <summary>
    /// Возвращает бонусную транзакцию по идентификатору <paramref name="itemId"/>,
    /// если она существует. В противном случае - ничего.
    /// </summary>
    /// <param name="itemId">Идентификатор бонусной транзакции.</param>
    IBonusTransaction? TryGetItemById(long itemId);

    /// <summary>
    /// Конкурентно-опасный метод.
    /// Обновляет список бонусных транзакций.
    /// </summary>
    void Refresh();

    /// <summary>
    /// Возникает при получении бонусной транзакции.
    /// </summary>
    event Action<IBonusTransaction>? Received;
}
