using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Statistic;

/// <summary>
/// Предоставляет возможность создавать экземпляры класса <see cref="ITimeLimitedServerCommunicator"/>
/// </summary>
public interface ITimeLimitedServerCommunicatorFactory
{
    /// <summary>
    /// Создает объект для взаимодействия с сервером в рамках ограничий по времени
    /// </summary>
    /// <param name="serverCommunicator">Объект <see cref="IServerCommunicator"/>, осуществляющий соединение с сервером.</param>
    /// <param name="minimumIntervalBetweenReqInSeconds">Минимальный интервал между запросами в секундах.</param>
    /// <returns>Объект для взаимодействия с сервером в рамках ограничий по времени <see cref="ITimeLimitedServerCommunicator"/></returns>
    ITimeLimitedServerCommunicator Create(IServerCommunicator serverCommunicator, int minimumIntervalBetweenReqInSeconds);
}
