/*
 * The factory hands out a new, independent context on each Create call. A context holds one
 * strategy provider and forwards that provider's Updated event as its own, moving the subscription
 * whenever another provider is set.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

[Export(typeof(IStrategyContextFactory))]
public sealed class StrategyContextFactory : IStrategyContextFactory
{
    public IStrategyContext Create() => new StrategyContext();

    /// <summary>
    /// Raises Updated when another strategy is set and whenever the strategy itself is updated.
    /// </summary>
    private sealed class StrategyContext : IStrategyContext
    {
        private IStrategyProvider? _value;

        public IStrategyProvider? Value
        {
            get => _value;
            set
            {
                // Setting the same instance again neither re-subscribes nor raises Updated.
                if (ReferenceEquals(_value, value))
                    return;

                // The old provider is detached before it is replaced, so it no longer raises this
                // context's event.
                if (_value != null)
                    _value.Updated -= RaiseUpdated;
                _value = value;
                if (_value != null)
                    _value.Updated += RaiseUpdated;
                // Also raised when the value is set to null, so listeners see that the provider
                // was cleared.
                RaiseUpdated();
            }
        }

        public event Action Updated;

        private void RaiseUpdated() => Updated.Raise();

        public void Dispose()
        {
            // Dispose detaches from the provider without raising Updated.
            if (_value != null)
                _value.Updated -= RaiseUpdated;
            _value = null;
        }
    }
}
