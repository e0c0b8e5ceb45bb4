/*
 * Result of a linked-accounts query.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;

namespace Mobile.Domain.CId.Linking;

public class CIdGetLinkedAccountsResult : ServerResult
{
    /// <summary>
    /// Stays an empty array when the result is built from an error, so Accounts is not null in that
    /// case.
    /// </summary>
    public ICIdTraderAccount[] Accounts { get; } = Array.Empty<ICIdTraderAccount>();

    /// <summary>
    /// Uses the base success constructor, so Succeed is true.
    /// </summary>
    public CIdGetLinkedAccountsResult(ICIdTraderAccount[] accounts) => Accounts = accounts;

    public CIdGetLinkedAccountsResult(Error error) : base(error)
    {
    }
}
