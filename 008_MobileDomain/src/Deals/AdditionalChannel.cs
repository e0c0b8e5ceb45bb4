/*
 * Extra deal channels; Shared is a second name for SharedAccount, and both equal 1.
 */
namespace Mobile.Domain.Deals
{
    public enum AdditionalChannel : int
    {
        CrossBroker,
        SharedAccount,
        Shared = SharedAccount,
    }
}
