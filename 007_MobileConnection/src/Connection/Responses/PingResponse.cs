/*
 * Immutable holder for a ping duration, set once through the constructor.
 */
using System;

namespace Mobile.Connection.Connection.Responses
{
    public class PingResponse
    {
        public PingResponse(TimeSpan pingTime)
        {
            PingTime = pingTime;
        }

        public TimeSpan PingTime { get; }
    }
}
