namespace Mobile.ViewModels.Services.UserTimeOffset;

/// <summary>
/// Listener form of IUserOffsetPostfixService.PostfixChangedEvent.
/// </summary>
public interface IUserOffsetPostfixChangedEventListener
{
	void OnUserOffsetPostfixChanged();
}
