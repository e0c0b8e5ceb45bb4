/*
 * Identifies the four partner center tabs: refer, referrals, transactions and history.
 */
namespace Mobile.ViewModels.PartnerProgram.PartnerCenter
{
    public enum PartnerCenterTabsKind
    {
        Refer,
        Referrals,
        Transactions,
        History
    }
}
