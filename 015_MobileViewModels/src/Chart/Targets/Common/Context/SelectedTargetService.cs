/*
 * Holds the currently selected target and turns selection changes and that target's own updates
 * into TargetChanged and TargetUpdated. Select moves the Updated subscription from the old target
 * to the new one, so only the selected target's updates are forwarded. Dispose drops the last
 * subscription.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Trading.Signals;

namespace Mobile.ViewModels.Chart.Targets.Common.Context
{
    [Export(typeof(ISelectedTargetService<>))]
    public class SelectedTargetService<TTarget> : ISelectedTargetService<TTarget>
        where TTarget : ITarget
    {
        public TTarget? Target { get; private set; }

        public event Action? TargetChanged;
        public event Action? TargetUpdated;

        public void Select(TTarget? target)
        {
            // Selecting the same target again, or null twice, does nothing and raises no event.
            if (Equals(Target, target))
                return;

            UnsubscribeFromTarget();

            Target = target;

            SubscribeToTarget();
            
            TargetChanged.Raise();
        }

        private void OnTargetUpdated()
        {
            TargetUpdated.Raise();
        }

        private void SubscribeToTarget()
        {
            if (Target != null)
                Target.Updated += OnTargetUpdated;
        }

        private void UnsubscribeFromTarget()
        {
            if (Target != null)
                Target.Updated -= OnTargetUpdated;
        }

        public void Dispose()
        {
            UnsubscribeFromTarget();
        }
    }
}
