/*
 * Reads and sets whether the app is on its first launch.
 */
namespace Mobile.Domain.Application.Configuration
{
  public interface IFirstLaunchService
  {
    bool IsFirstLaunch { get; }

    void SetFirstLaunchState(bool isFirstLaunch);
  }
}
