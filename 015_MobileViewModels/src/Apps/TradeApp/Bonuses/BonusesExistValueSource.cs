/*
 * Exposes a main-thread boolean that is true only while the bonus transaction repository is ready
 * and holds at least one item. The constructor subscribes to the repository's readiness, loading
 * and collection-change notifications, and each of them calls the base Invalidate so the value is
 * read again. Dispose removes the same three subscriptions.
 */
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain;
using Mobile.Domain.Bonuses;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.ValueSources;
using System.Linq;

namespace Mobile.ViewModels.Apps.TradeApp.Bonuses
{
    [Export(InstanceKind.Singleton, typeof(IBonusesExistValueSource))]
    public class BonusesExistValueSource : AbstractValueSource<bool>, IBonusesExistValueSource, IRepositoryItemsChangedEventListener
    {
        private readonly IBonusTransactionRepository _bonusTransactionRepository;

        public BonusesExistValueSource(IBonusTransactionRepository bonusTransactionRepository) : base(
            ThreadKind.MainThread)
        {
            _bonusTransactionRepository = bonusTransactionRepository;
            _bonusTransactionRepository.IsReadyChanged += Invalidate;
            _bonusTransactionRepository.IsLoadingChanged += Invalidate;
            // The initial event is suppressed, so registering does not call OnCollectionChanged
            // straight away.
            _bonusTransactionRepository.Items.ChangedEvent.AddListener(this, suppressInitialEvent: true);
        }

        /// <summary>
        /// The &amp;&amp; short-circuits: while the repository is not ready the result is false
        /// without reading Items. This getter reads no loading flag; the IsLoadingChanged
        /// subscription only prompts a re-read.
        /// </summary>
        public override bool Value => _bonusTransactionRepository.IsReady && _bonusTransactionRepository.Items.Any();

        public void OnCollectionChanged()
        {
            Invalidate();
        }

        public void Dispose()
        {
            _bonusTransactionRepository.IsReadyChanged -= Invalidate;
            _bonusTransactionRepository.IsLoadingChanged -= Invalidate;
            _bonusTransactionRepository.Items.ChangedEvent.RemoveListener(this);
        }
    }
}
