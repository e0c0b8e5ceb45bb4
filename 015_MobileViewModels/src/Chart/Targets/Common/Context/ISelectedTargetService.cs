/*
 * Declares a disposable target context whose target is chosen through Select, which accepts null,
 * and reported through TargetChanged and TargetUpdated.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Trading.Signals;
using System;

namespace Mobile.ViewModels.Chart.Targets.Common.Context
{
    public interface ISelectedTargetService<TTarget> : ITargetContext<TTarget>, IDisposable
    {
        TTarget? Target { get; }
        event Action? TargetChanged;
        event Action? TargetUpdated;
        void Select(TTarget? target);
    }
}
