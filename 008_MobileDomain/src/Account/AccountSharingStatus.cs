/*
 * Only the values 0 to 3 exist: Success and SharedAccount are aliases of SharedWithMe (2), and
 * None and NotShared are aliases of Unshared (0).
 */
namespace Mobile.Domain.Account
{
    public enum AccountSharingStatus
    {
        Unshared,
        SharedByMe,
        SharedWithMe,
        SharedAccount = SharedWithMe,
        Success = SharedWithMe,
        NotShared = Unshared,
        None = Unshared,
        New = 3,
    }
}
