/*
 * Builds a postfix from "UTC" plus the user's formatted offset and appends it in parentheses to
 * text or formatted dates. The postfix is computed in the constructor and recomputed whenever the
 * user time offset service reports a change. After each recompute, both the PostfixChanged event
 * and the listeners of PostfixChangedEvent are notified. Dispose unsubscribes from the offset
 * service.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Events;
using Mobile.Domain.User;

namespace Mobile.ViewModels.Services.UserTimeOffset;

public interface IUserOffsetPostfixService : IUserOffsetPostfixServiceBase, IDisposable
{
	IEvent<IUserOffsetPostfixChangedEventListener> PostfixChangedEvent { get; }

	string AddOffsetPostfix(DateTime dateTime);
}

[Export(InstanceKind.Lazy, typeof(IUserOffsetPostfixService))]
public class UserOffsetPostfixService : IUserOffsetPostfixService
{
	private readonly Event<IUserOffsetPostfixChangedEventListener> _postfixChangedEvent = new();
	private readonly IUserTimeOffsetService _userTimeOffsetService;

	public UserOffsetPostfixService(IUserTimeOffsetService userTimeOffsetService)
	{
		_userTimeOffsetService = userTimeOffsetService;
		_userTimeOffsetService.TimeOffsetChanged += OnUserTimeOffsetChanged;

		// Computing the postfix here sets OffsetPostfix before anything reads it; the property's
		// null-forgiving default depends on this.
		UpdateOffsetPostfix();
	}

	public string AddOffsetPostfix(DateTime dateTime)
	{
		// Without a format, the date is shown as day/month/year with 24-hour time and
		// milliseconds.
		return AddOffsetPostfix(dateTime, "dd/MM/yyyy HH:mm:ss.fff");
	}

	public event Action? PostfixChanged;

	public IEvent<IUserOffsetPostfixChangedEventListener> PostfixChangedEvent => _postfixChangedEvent;

	public string OffsetPostfix { get; private set; } = null!;

	public string AddOffsetPostfix(string text)
	{
		// For text T and postfix P the result is T, a space, then P in parentheses.
		return text + " (" + OffsetPostfix + ")";
	}

	public string AddOffsetPostfix(DateTime dateTime, string format)
	{
		return AddOffsetPostfix(dateTime.ToString(format));
	}

	private void UpdateOffsetPostfix()
	{
		OffsetPostfix = "UTC" + _userTimeOffsetService.UserTimeOffset.GetFormattedOffset();
	}

	private void OnUserTimeOffsetChanged()
	{
		// The postfix is updated before notifying, so listeners that re-read OffsetPostfix see the
		// new value.
		UpdateOffsetPostfix();
		PostfixChanged.Raise();
		_postfixChangedEvent.ForEachListener(l => l.OnUserOffsetPostfixChanged());
	}

	public void Dispose()
	{
		_userTimeOffsetService.TimeOffsetChanged -= OnUserTimeOffsetChanged;
	}
}
