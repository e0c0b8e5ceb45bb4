using System;

namespace Mobile.ViewModels.Chart.Targets.Common.Context
{
    public interface ITargetConstantContext<TTarget> : IDisposable
    {
        TTarget Target { get; }
        event Action? TargetChanged;
        event Action? TargetUpdated;
    }
}
