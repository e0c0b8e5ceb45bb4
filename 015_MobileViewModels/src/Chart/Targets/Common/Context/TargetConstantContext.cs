/*
 * Wraps one target, fixed in the constructor, for use where a target context is needed. It
 * forwards the target's Updated as TargetUpdated until Dispose unsubscribes. The factory only
 * constructs it, so each call yields a new context with its own subscription that lasts until that
 * context is disposed.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Signals;

namespace Mobile.ViewModels.Chart.Targets.Common.Context
{
    public class TargetConstantContext<TTarget> : ITargetConstantContext<TTarget>
        where TTarget : ITarget
    {
        public TargetConstantContext(TTarget target)
        {
            Target = target;
            Target.Updated += OnTargetUpdated;
        }

        public TTarget Target { get; }

        public event Action? TargetChanged;
        public event Action? TargetUpdated;

        private void OnTargetUpdated()
        {
            TargetUpdated.Raise();
        }

        public void Dispose()
        {
            Target.Updated -= OnTargetUpdated;
        }
    }

    [Export(typeof(ITargetConstantContextFactory))]
    public class TargetConstantContextFactory : ITargetConstantContextFactory
    {
        public ITargetConstantContext<TTarget> Create<TTarget>(TTarget target)
            where TTarget : ITarget
        {
            return new TargetConstantContext<TTarget>(target);
        }
    }
}
