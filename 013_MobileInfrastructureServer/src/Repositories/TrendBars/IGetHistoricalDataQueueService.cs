using Mobile.Domain.Promises;
using Mobile.Infrastructure.Server.ChartSource.FrequencyLimit;
using System.Threading;

namespace Mobile.Infrastructure.Server.Repositories.TrendBars;

/// <summary>
/// Generic over the result type, unlike the wrapper factory, which takes only PromiseResult
/// promises.
/// </summary>
public interface IGetHistoricalDataQueueService<T> where T : PromiseResult
{
    /// <summary>
    /// Создает обещание загрузки, учитывает очередь. "Запускает" только тогда, когда обещания предыдущие в очереди выполнены.
    /// </summary>
    /// <param name="promise"> новое обещание которое должно быть запущено </param>
    /// <param name="cancellationToken"> токен отмены </param>
    /// <returns> Новое обещание, которое использует очередь </returns>
    IGetHistoricalDataFromServerPromise<T> LoadInQueue(IGetHistoricalDataFromServerPromise<T> promise, CancellationToken cancellationToken);
}
