/*
 * Stores the IB parameters of a cTrader invite (nickname, invite link, partner id and the
 * timestamp of its request) in an injected memento. Each setter changes the memento and asks the
 * persistence service to save it.
 */
using Core.Container;
using Mobile.Domain.Partner;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Partner
{
    /// <summary>
    /// Keeps the IB parameters of a cTrader invite link in CTraderIBParametersMemento and saves the
    /// memento after every change, so they survive a restart.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ICTraderIBParametersStorage))]
    public class CTraderIBParametersStorage : ICTraderIBParametersStorage
    {
        /// <summary>
        /// Read and written in place; the persistence service is asked to save by type, not handed
        /// this instance.
        /// </summary>
        private readonly CTraderIBParametersMemento _memento;
        private readonly IPersistenceService _persistenceService;

        public CTraderIBParametersStorage(CTraderIBParametersMemento memento, IPersistenceService persistenceService)
        {
            _memento = memento;
            _persistenceService = persistenceService;
        }

        public string Nickname => _memento.Nickname;

        public string InviteLink => _memento.InviteLink;

        /// <summary>
        /// Nullable, so "never requested" is null and not zero.
        /// </summary>
        public ulong? PartnerIdRequestTimestamp => _memento.PartnerIdRequestTimestamp;

        public string PartnerId => _memento.PartnerId;

        public void SetNicknameParameter(string nickname)
        {
            // Setting the value it already holds does nothing and does not save; null equal to
            // null counts as unchanged too.
            if (_memento.Nickname == nickname)
                return;

            _memento.Nickname = nickname;
            Save();
        }

        public void SetInviteLink(string inviteLink)
        {
            if (_memento.InviteLink == inviteLink)
                return;

            _memento.InviteLink = inviteLink;
            Save();
        }

        public void SetPartnerIdRequestTimestamp(ulong? timestamp)
        {
            // Nullable comparison: null against null is equal and skips the save, while null
            // against a value counts as a change.
            if (_memento.PartnerIdRequestTimestamp == timestamp)
                return;

            _memento.PartnerIdRequestTimestamp = timestamp;
            Save();
        }

        public void SetPartnerId(string partnerId)
        {
            if (_memento.PartnerId == partnerId)
                return;

            _memento.PartnerId = partnerId;
            Save();
        }

        /// <summary>
        /// Clears all four values and always saves, even when they were already empty.
        /// </summary>
        public void Clear()
        {
            _memento.Nickname = null;
            _memento.InviteLink = null;
            _memento.PartnerIdRequestTimestamp = null;
            _memento.PartnerId = null;
            Save();
        }

        private void Save()
        {
            // The save is started and not awaited, so setters return before it finishes, and any
            // error from it does not reach the caller here.
            _persistenceService.SaveMementoAsync<CTraderIBParametersMemento>();
        }
    }
}
