/*
 * Attempts to open the platform store or the app rating page.
 */
namespace Mobile.Domain.Application
{
  public interface IPlatformStoreService
  {
    void TryGoToStore();

    void TryGoToApplicationRatingPage();
  }
}
