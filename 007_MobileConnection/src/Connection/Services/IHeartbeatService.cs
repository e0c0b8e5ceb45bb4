/*
 * Starts and stops a heartbeat; IsStarted reports which of the two states it is in.
 */
namespace Mobile.Connection.Connection.Services
{
    public interface IHeartbeatService
    {
        bool IsStarted { get; }

        void Start();

        void Stop();
    }
}
