/*
 * Fetches guaranteed-stop-loss schedules from the server by id and caches them. GetScheduleById
 * checks for a request already in flight for that id, so concurrent callers share one promise. If
 * there is none, it returns a cached schedule, and only otherwise sends a request. Server change
 * events update cached schedules in place, and any ready-status change of the communicator empties
 * the cache. Dispose removes both handlers that the constructor registers.
 */
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.GuaranteedStopLoss;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Symbols
{
    [Export(InstanceKind.Singleton, typeof(IGslScheduleRepository))]
    public class GslScheduleRepository : ReadyStatusWrapper, IGslScheduleRepository
    {
        private readonly IGslScheduleTranslator _gslScheduleTranslator;

        private readonly IServerCommunicator _serverCommunicator;

        /// <summary>
        /// An entry exists only while a request for that schedule id is in flight; the OnCompleted
        /// handler below removes it.
        /// </summary>
        private readonly Dictionary<long, Promise<GetScheduleResult>> _pendingPromises =
            new Dictionary<long, Promise<GetScheduleResult>>();
        /// <summary>
        /// Holds the schedule objects handed out to callers; change events mutate these same
        /// objects through UpdateFrom rather than replacing them.
        /// </summary>
        private readonly Dictionary<long, GslSchedule> _schedulesDictionary = new Dictionary<long, GslSchedule>();

        public GslScheduleRepository(IServerCommunicator serverCommunicator, IGslScheduleTranslator gslScheduleTranslator)
            : base(serverCommunicator)
        {
            _serverCommunicator = serverCommunicator;
            _gslScheduleTranslator = gslScheduleTranslator;
            // Registered here and unregistered in Dispose, which must run to detach this instance
            // from the communicator.
            _serverCommunicator.RegisterCallback<ProtoGSLScheduleChangedEvent>(HandleGslScheduleChangedEvent);
            _serverCommunicator.IsReadyChanged += OnServerCommunicatorIsReadyChanged;
        }

        public IPromise<GetScheduleResult> GetScheduleById(long scheduleId)
        {
            // In-flight requests are checked before the cache, so a second caller during a request
            // receives the same promise instead of sending another request.
            var existedPromise = _pendingPromises.GetItemOrDefault(scheduleId);
            if (existedPromise is not null)
                return existedPromise;

            if (_schedulesDictionary.ContainsKey(scheduleId))
                return Promise.WithResult(new GetScheduleResult(_schedulesDictionary[scheduleId]));

            var promise = new Promise<GetScheduleResult>();
            // The promise is stored before the request is sent, so any call for this id made while
            // the request is running finds it.
            _pendingPromises[scheduleId] = promise;

            // The checked cast throws OverflowException for a negative id instead of wrapping it
            // to a large unsigned value.
            var getScheduleReq = new ProtoTraderGetGSLScheduleReq
            {
                ScheduleId = checked((ulong)scheduleId)
            };

            _serverCommunicator.SendRequestAsPromise(getScheduleReq)
                .OnSuccess((PromiseResultWithResponse response) =>
                {
                    // A response of any other type would throw InvalidCastException here.
                    var getScheduleRes = (ProtoTraderGetGSLScheduleRes)response.Response;
                    var tradingSchedule = _gslScheduleTranslator.ToDomain(getScheduleRes.Schedule);
                    _schedulesDictionary[scheduleId] = tradingSchedule;
                    promise.RaiseCompleted(new GetScheduleResult(tradingSchedule));
                })
                .OnFailure((PromiseResultWithResponse response) =>
                {
                    // Failures are not cached, so a later call for the same id sends a fresh
                    // request.
                    promise.RaiseCompleted(new GetScheduleResult(response.Error));
                })
                .OnCompleted(_ => _pendingPromises.Remove(scheduleId));

            return promise;
        }

        private void OnServerCommunicatorIsReadyChanged()
        {
            // Clears on every ready-status change in either direction; pending promises are left
            // untouched.
            _schedulesDictionary.Clear();
        }

        private void HandleGslScheduleChangedEvent(ProtoGSLScheduleChangedEvent scheduleChangedEvent, string messageId)
        {
            var scheduleId = scheduleChangedEvent.Schedule.ScheduleId;
            var schedule = _schedulesDictionary.GetItemOrDefault(scheduleId);
            // Events for schedules not in the cache are ignored; such schedules are fetched fresh
            // on their next request.
            if (schedule is not null)
            {
                // The event payload is translated into a new object and then copied into the
                // cached instance, so existing references stay valid.
                var tradingSchedule = _gslScheduleTranslator.ToDomain(scheduleChangedEvent.Schedule);

                schedule.UpdateFrom(tradingSchedule);
            }
        }

        public override void Dispose()
        {
            _serverCommunicator.UnregisterCallback<ProtoGSLScheduleChangedEvent>(HandleGslScheduleChangedEvent);
            _serverCommunicator.IsReadyChanged -= OnServerCommunicatorIsReadyChanged;
            base.Dispose();
        }
    }
}
