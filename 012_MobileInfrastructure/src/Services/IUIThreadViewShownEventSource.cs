
/*
 * Declares a ViewShown event without arguments and a RaiseEvent method.
 */
namespace Mobile.Infrastructure.Services
{
	public interface IUIThreadViewShownEventSource
	{
		event Action ViewShown;
		void RaiseEvent();
	}
}
