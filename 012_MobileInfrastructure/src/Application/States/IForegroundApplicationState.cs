using Core.Tools.States;

namespace Mobile.Infrastructure.Application.States;

/// <summary>
/// Whether the application is in the foreground (an activity of it is resumed). Activated and
/// Deactivated are raised on each change; Activation completes when it next becomes active.
/// </summary>
public interface IForegroundApplicationState : IApplicationState
{
}
