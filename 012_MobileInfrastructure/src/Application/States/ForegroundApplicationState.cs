using Core.Container;

namespace Mobile.Infrastructure.Application.States;

/// <summary>
/// The single foreground state of the application. The platform layer reports its activity
/// lifecycle here (resumed: active, paused: not active).
/// </summary>
[Export(InstanceKind.Singleton, typeof(IForegroundApplicationState), typeof(ForegroundApplicationState))]
public class ForegroundApplicationState : ApplicationStateBase, IForegroundApplicationState
{
	public void SetActive(bool isActive)
	{
		IsActive = isActive;
	}
}
