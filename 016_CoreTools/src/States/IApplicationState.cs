
/*
 * Declares the application's active state, with change events and an activation task.
 */
namespace Core.Tools.States;

public interface IApplicationState
{
	bool IsActive { get; }
	event Action? Activated;
	event Action? Deactivated;
	Task Activation { get; }
}
