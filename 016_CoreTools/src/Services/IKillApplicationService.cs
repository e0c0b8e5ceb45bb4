namespace Core.Tools.Services;

/// <summary>
/// Ends the application, e.g. when its last screen is closed.
/// </summary>
public interface IKillApplicationService
{
    void KillApplication();
}
