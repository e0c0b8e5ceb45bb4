/*
 * Holds seven string constants that name deep link kinds, from "watchlists" to "tutorial"; the
 * class has no state or methods.
 */
namespace Mobile.Infrastructure.DeepLinks;

public class DeepLinkTypesProvider
{
    public const string Watchlists = "watchlists";
    public const string History = "history";
    public const string Positions = "positions";
    public const string Transactions = "transactions";
    public const string Search = "search";
    public const string Deposit = "deposit";
    public const string Tutorial = "tutorial";
}
