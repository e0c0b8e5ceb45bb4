/*
 * Listener notified with the IReadyStatusProvider whose readiness changed.
 */
namespace Mobile.Domain.Application.Ready
{
  public interface IIsReadyChangedListener
  {
    void OnIsReadyChanged(IReadyStatusProvider sender);
  }
}
