using Core.Tools.States;

namespace Mobile.Droid.miriNex.Infrastructure.App.States;

/// <summary>
/// Active from the creation of the app's first activity on.
/// </summary>
public interface IAliveApplicationState : IApplicationState
{
}
