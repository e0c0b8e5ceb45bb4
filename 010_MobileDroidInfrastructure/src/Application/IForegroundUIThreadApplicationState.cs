using Core.Tools.States;

namespace Mobile.Droid.Infrastructure.Application
{
	/// <summary>
	/// Whether an activity of the app is in the foreground; events are raised on the UI thread.
	/// </summary>
	public interface IForegroundUIThreadApplicationState : IApplicationState
	{
	}
}
