/*
 * Mutable model of a strategy provider keyed by a fixed Id. Update copies name, details and status
 * from another provider and raises Updated, while SetDeletedStatus marks it deleted. IsFavorite
 * and InviteLinkParameters are settable, and only IsFavorite raises its own event.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Equality;
using Mobile.Domain.Instrumentation;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public class StrategyProvider : IStrategyProvider
    {
        private bool _isFavorite;

        public StrategyProvider(long id, string strategyProviderName, StrategyProviderStatus status,
            IStrategyProviderDetails details)
        {
            Id = id;
            Name = strategyProviderName;
            Status = status;
            Details = details;
        }

        public bool IsFavorite
        {
            get => _isFavorite;
            set
            {
                _isFavorite = value;
                // Raised on every set, even when the value is unchanged.
                IsFavoriteChanged.Raise();
            }
        }

        public long Id { get; }

        public string Name { get; private set; }

        public StrategyProviderStatus Status { get; private set; }

        public IStrategyProviderDetails Details { get; private set; }

        public InviteLinkParameters InviteLinkParameters { get; set; }

        public event Action Updated;

        public event Action IsFavoriteChanged;

        /// <summary>
        /// Id and InviteLinkParameters are not copied, and Updated fires even when nothing
        /// differed.
        /// </summary>
        public void Update(IStrategyProvider strategyProvider)
        {
            Name = strategyProvider.Name;
            Details = strategyProvider.Details;
            Status = strategyProvider.Status;
            Updated.Raise();
        }

        public void SetDeletedStatus()
        {
            // Returns early when already deleted, so Updated fires only on the actual change.
            if (Status == StrategyProviderStatus.Deleted) return;
            Status = StrategyProviderStatus.Deleted;
            Updated.Raise();
        }
    }
}
