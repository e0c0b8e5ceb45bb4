/*
 * Holds one named thread's last probe times, scheduled and completed, in milliseconds since start.
 */
namespace Mobile.Infrastructure.Connection.Troubleshooting
{
  public class ThreadState
  {
    public ThreadState(string threadName)
    {
      ThreadName = threadName;
    }

    public string ThreadName { get; }
    public long TaskScheduledTime { get; set; }
    public long TaskCompletedTime { get; set; }
  }
}
