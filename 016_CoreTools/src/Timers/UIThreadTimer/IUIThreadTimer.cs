namespace Core.Tools.Timers.UIThreadTimer;

/// <summary>
/// A periodic timer whose tick runs on the UI thread.
/// </summary>
public interface IUIThreadTimer : IDisposable
{
    void Start();

    void Stop();
}
