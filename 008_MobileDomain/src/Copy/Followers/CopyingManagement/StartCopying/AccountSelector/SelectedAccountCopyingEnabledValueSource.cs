/*
 * Exposes, as a value computed on the main thread, whether copying is allowed for the selected
 * account. The constructor subscribes to selection changes and to the current account's Updated
 * event. Both lead to Invalidate, and the base class then calls CalculateValue to recompute.
 * Dispose detaches both.
 */
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.CId.Account;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector
{
    /// <summary>
    /// Whether the selected account's group allows following strategies. Null while no account is
    /// selected. Recalculated when the selection changes or the selected account is updated.
    /// </summary>
    [Export(InstanceKind.PerDependency, typeof(ISelectedAccountCopyingEnabledValueSource))]
    public class SelectedAccountCopyingEnabledValueSource : ValueSourcePerDependency<bool?>, ISelectedAccountCopyingEnabledValueSource
    {
        private readonly ISelectedAccountProvider _selectedAccountProvider;
        /// <summary>
        /// The only account whose Updated event is hooked; kept so the handler is removed from
        /// exactly that instance when the selection moves.
        /// </summary>
        private ICIdTraderAccount _subscribedAccount;

        public SelectedAccountCopyingEnabledValueSource(ISelectedAccountProvider selectedAccountProvider) : base(ThreadKind.Main)
        {
            _selectedAccountProvider = selectedAccountProvider;
            _selectedAccountProvider.SelectedAccountChanged += OnSelectedAccountChanged;
            SubscribeToAccount(_selectedAccountProvider.SelectedAccount);
        }

        protected override bool? CalculateValue()
        {
            var account = _selectedAccountProvider.SelectedAccount;
            if (account is null)
            {
                return null;
            }

            // Both flags must be true: a disabled group gives false even if following is enabled
            // in it.
            return account.IsGroupEnabled && account.IsFollowingEnabledInGroup;
        }

        private void OnSelectedAccountChanged()
        {
            // Subscribing before Invalidate means updates from the newly selected account already
            // trigger recalculation.
            SubscribeToAccount(_selectedAccountProvider.SelectedAccount);
            Invalidate();
        }

        private void SubscribeToAccount(ICIdTraderAccount account)
        {
            if (_subscribedAccount != null)
            {
                _subscribedAccount.Updated -= Invalidate;
            }

            _subscribedAccount = account;

            if (_subscribedAccount != null)
            {
                _subscribedAccount.Updated += Invalidate;
            }
        }

        public override void Dispose()
        {
            _selectedAccountProvider.SelectedAccountChanged -= OnSelectedAccountChanged;
            // Passing null unhooks the current account and leaves none subscribed.
            SubscribeToAccount(null);
            base.Dispose();
        }
    }
}
