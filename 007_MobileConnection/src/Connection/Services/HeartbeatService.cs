/*
 * Sends a heartbeat event through the pipeline manager on a timer that runs between Start and
 * Stop. Start and Stop are idempotent. Each Start creates a new timer at
 * ConnectionConstants.HeartbeatInterval, and Stop unhooks and disposes it, so the service can be
 * restarted.
 */
using Core.Container;
using Core.Protobuf.Common;
using JetBrains.Annotations;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.PipelineManagement;
using Core.Tools.Timers.PowerConsumingTimer;

namespace Mobile.Connection.Connection.Services
{
    [Export(InstanceKind.Transient, typeof(IHeartbeatService))]
    public class HeartbeatService : IHeartbeatService
    {
        [NotNull] private readonly IPipelineManager _pipelineManager;
        [NotNull] private readonly IPowerConsumingMainThreadTimerFactory _timerFactory;
        [CanBeNull] private IPowerConsumingMainThreadTimer _timer;

        public HeartbeatService([NotNull] IPowerConsumingMainThreadTimerFactory timerFactory,
                                [NotNull] IPipelineManager pipelineManager)
        {
            _timerFactory = timerFactory;
            _pipelineManager = pipelineManager;
        }

        public bool IsStarted { get; private set; }

        public void Start()
        {
            if (IsStarted)
                return;

            // A fresh timer is created on every start, because Stop disposes the previous one.
            _timer = _timerFactory.Create(OnTick, ConnectionConstants.HeartbeatInterval, true);
            IsStarted = true;
        }

        public void Stop()
        {
            if (!IsStarted)
                return;

            // Unhooks before disposing, so no heartbeat is sent after Stop returns.
            _timer.Tick -= OnTick;
            _timer.Dispose();
            IsStarted = false;
        }

        private void OnTick()
        {
            // The heartbeat is wrapped as an ordinary outbound request message.
            _pipelineManager.SendMessage(new SendRequestMessage(new ProtoHeartbeatEvent()));
        }
    }
}
