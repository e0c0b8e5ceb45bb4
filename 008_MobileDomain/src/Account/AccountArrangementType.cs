/*
 * Lists the arrangement kinds an account can be created with; both creation controllers take one.
 */
namespace Mobile.Domain.Account
{
    public enum AccountArrangementType
    {
        Hedging,
        Netting,
        RestrictedNetting,
        Nfa,
        MarginFx
    }
}
