using Mobile.Domain.Application.Events;

namespace Mobile.ViewModels.Services.UserTimeOffset;

public static class UserOffsetPostfixChangedEventExtensions
{
	/// <summary>
	/// Adds the listener; with forceUpdate the listener is called once at once, so it starts from
	/// the current postfix.
	/// </summary>
	public static void AddListener(this IEvent<IUserOffsetPostfixChangedEventListener> postfixChangedEvent,
		IUserOffsetPostfixChangedEventListener listener,
		bool forceUpdate)
	{
		postfixChangedEvent.AddListener(listener);
		if (forceUpdate)
			listener.OnUserOffsetPostfixChanged();
	}
}
