using System;
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.Statistic;

/// <summary>
/// Представляет объект для взаимодействия с сервером приложения в рамках ограничий по времени
/// </summary>
public interface ITimeLimitedServerCommunicator : IDisposable
{
    /// <summary>
    /// Отправляет запрос серверу приложения с ограничениями по времени.
    /// </summary>
    /// <param name="statisticsReq">Сообщение с запросом статистики по сделкам.</param>
    /// <param name="cancellationToken">Токен отмены запроса.</param>
    /// <returns>Обещание, которое выполняется, когда выполнен запрос.</returns>
    IPromise<TimeLimitedServerPromiseResult> SendRequest(ProtoCalculateTradeStatisticsReq statisticsReq, IPublicCancellationToken? cancellationToken);
}
