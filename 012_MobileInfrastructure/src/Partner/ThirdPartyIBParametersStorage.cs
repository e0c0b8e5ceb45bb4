/*
 * Stores a referrer's trader id and plant id in an injected memento. Each change starts a save of
 * the memento and then raises Changed.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Partner
{
    /// <summary>
    /// Keeps the referring trader of a referral link in ReferralParametersMemento and saves the
    /// memento after every change, so the referral waits for a signed-in session across restarts.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IThirdPartyIBParametersStorage))]
    public class ThirdPartyIBParametersStorage : IThirdPartyIBParametersStorage
    {
        /// <summary>
        /// Read and written in place; saves name the memento type, not this instance.
        /// </summary>
        private readonly ReferralParametersMemento _memento;
        private readonly IPersistenceService _persistenceService;

        public ThirdPartyIBParametersStorage(ReferralParametersMemento memento, IPersistenceService persistenceService)
        {
            _memento = memento;
            _persistenceService = persistenceService;
        }

        /// <summary>
        /// Both parts must be present. Example: trader 42 with plant "p1" gives data, while trader
        /// 42 with a null plant gives null.
        /// </summary>
        public IReferralTraderData ReferralTraderData =>
            _memento.ReferralTraderId is { } traderId && _memento.ReferralPlantId != null
                ? new ReferralTraderData(traderId, _memento.ReferralPlantId)
                : null;

        public event Action Changed;

        /// <summary>
        /// There is no equality check, so setting the same values again still saves and raises
        /// Changed.
        /// </summary>
        public void SetParameters(long traderId, string plantId)
        {
            _memento.ReferralTraderId = traderId;
            _memento.ReferralPlantId = plantId;
            Save();
        }

        public void Clear()
        {
            // Always saves and notifies, even when nothing was stored.
            _memento.ReferralTraderId = null;
            _memento.ReferralPlantId = null;
            Save();
        }

        private void Save()
        {
            _persistenceService.SaveMementoAsync<ReferralParametersMemento>();
            // Changed is raised right after the save is started, not after it ends, so handlers
            // see the new memento values.
            Changed.Raise();
        }
    }
}
