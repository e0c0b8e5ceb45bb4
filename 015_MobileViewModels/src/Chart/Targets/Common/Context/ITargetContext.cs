using System;

namespace Mobile.ViewModels.Chart.Targets.Common.Context
{
    /// <summary>
    /// The signal a view shows. TargetChanged is raised when it is replaced by another signal,
    /// TargetUpdated when the same signal's data changed.
    /// </summary>
    public interface ITargetContext<out TTarget>
    {
        TTarget Target { get; }

        event Action? TargetChanged;

        event Action? TargetUpdated;
    }
}
