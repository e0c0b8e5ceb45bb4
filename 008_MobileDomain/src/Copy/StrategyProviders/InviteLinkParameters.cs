/*
 * Immutable record pairing an invite link code with a numeric id.
 */
namespace Mobile.Domain.Copy.StrategyProviders
{
    public record InviteLinkParameters(string Code, long Id);
}
