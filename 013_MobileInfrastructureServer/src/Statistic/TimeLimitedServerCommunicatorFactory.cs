/*
 * Creates time-limited communicators for callers that supply a server communicator and an
 * interval. Each one gets the timer factory injected here.
 */
using Core.Container;
using Core.Tools.Timers.ActiveStateMainThreadTimer;
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Server.Statistic
{
    [Export(typeof(ITimeLimitedServerCommunicatorFactory), InstanceKind.Factory)]
    public class TimeLimitedServerCommunicatorFactory : ITimeLimitedServerCommunicatorFactory
    {
        private readonly IActiveStateMainThreadTimerFactory _powerConsumingMainThreadTimerFactory;

        public TimeLimitedServerCommunicatorFactory(IActiveStateMainThreadTimerFactory powerConsumingMainThreadTimerFactory)
        {
            _powerConsumingMainThreadTimerFactory = powerConsumingMainThreadTimerFactory;
        }

        /// <summary>
        /// Each call returns a new instance with its own queue and timer. Callers that share one
        /// instance share its batching.
        /// </summary>
        public ITimeLimitedServerCommunicator Create(IServerCommunicator serverCommunicator, int minimumIntervalBetweenReqInSeconds)
        {
            return new TimeLimitedServerCommunicator(_powerConsumingMainThreadTimerFactory, serverCommunicator, minimumIntervalBetweenReqInSeconds);
        }
    }
}
