using Mobile.Domain.Application.Ready;

namespace Mobile.Infrastructure.Server.Statistic;

/// <summary>
/// Представляет провайдер стартового баланса.
/// </summary>
public interface IStartingBalanceProvider : IReadyStatusProvider
{
    /// <summary>
    /// Возвращает стартовый баланс.
    /// </summary>
    decimal StartingBalance { get; }
}
