/*
 * Stores a nickname, an invite link, a partner id and the timestamp of a partner id request. Each
 * value has its own getter and setter, and there is a separate Clear call.
 */
namespace Mobile.Domain.Partner
{
    public interface ICTraderIBParametersStorage
    {
        string Nickname { get; }

        string InviteLink { get; }

        ulong? PartnerIdRequestTimestamp { get; }

        string PartnerId { get; }

        void SetNicknameParameter(string nickname);

        void SetInviteLink(string inviteLink);

        void SetPartnerIdRequestTimestamp(ulong? timestamp);

        void SetPartnerId(string partnerId);

        void Clear();
    }
}
