/*
 * Maps the account-server enums of a trader account to domain enums, and the domain arrangement
 * type back to the server's account type. Each switch throws ArgumentOutOfRangeException for a
 * value it does not list, so a new server value fails at once rather than taking a default. The
 * lifetime mapping is the one exception: anything but a specified LIMITED is treated as unlimited.
 */
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Account;

namespace Mobile.Infrastructure.Server.Extensions;

/// <summary>
/// The account-server enums of a trader account, as the domain names them.
/// </summary>
public static class CIdTraderAccountEnumsExtensions
{
    public static AccountType ToAccountType(this ProtoCHTraderAccountType traderAccountType) => traderAccountType switch
    {
        ProtoCHTraderAccountType.HEDGED => AccountType.Hedged,
        ProtoCHTraderAccountType.NETTED => AccountType.Netted,
        ProtoCHTraderAccountType.SPREAD_BETTING => AccountType.SpreadBetting,
        _ => throw new ArgumentOutOfRangeException(nameof(traderAccountType), traderAccountType, null),
    };

    /// <summary>
    /// A blocked account is reported as Inactive.
    /// </summary>
    public static AccountStatus ToAccountStatus(this ProtoCHCtidTraderAccountStatus status) => status switch
    {
        ProtoCHCtidTraderAccountStatus.CTID_TRADER_ACCOUNT_STATUS_ACTIVE => AccountStatus.Active,
        ProtoCHCtidTraderAccountStatus.CTID_TRADER_ACCOUNT_STATUS_DELETED => AccountStatus.Deleted,
        ProtoCHCtidTraderAccountStatus.CTID_TRADER_ACCOUNT_STATUS_BLOCKED => AccountStatus.Inactive,
        _ => throw new ArgumentOutOfRangeException(nameof(status), status, null),
    };

    /// <summary>
    /// READ_ONLY becomes NoTrading.
    /// </summary>
    public static AccountAccessRights ToAccountAccessRights(this ProtoCHTraderAccountAccessRights accessRights) => accessRights switch
    {
        ProtoCHTraderAccountAccessRights.FULL_ACCESS => AccountAccessRights.FullAccess,
        ProtoCHTraderAccountAccessRights.CLOSE_ONLY => AccountAccessRights.CloseOnly,
        ProtoCHTraderAccountAccessRights.READ_ONLY => AccountAccessRights.NoTrading,
        ProtoCHTraderAccountAccessRights.NO_LOGIN => AccountAccessRights.NoLogin,
        _ => throw new ArgumentOutOfRangeException(nameof(accessRights), accessRights, null),
    };

    /// <summary>
    /// An account without a lifetime type is unlimited.
    /// </summary>
    public static AccountLifetimeType ToDomain(this ProtoAccountLifetimeType lifetimeType, bool isSpecified)
    {
        // isSpecified is checked before lifetimeType, so an unset field gives Unlimited whatever
        // value lifetimeType holds.
        if (!isSpecified)
        {
            return AccountLifetimeType.Unlimited;
        }

        // Only LIMITED gives LimitedCreationFree; any other specified value gives Unlimited.
        return lifetimeType == ProtoAccountLifetimeType.LIMITED ? AccountLifetimeType.LimitedCreationFree : AccountLifetimeType.Unlimited;
    }

    /// <summary>
    /// Hedging accounts are hedged; every netting kind is netted on the account server.
    /// </summary>
    public static ProtoCHTraderAccountType ToProtoCH(this AccountArrangementType accountArrangementType) => accountArrangementType switch
    {
        AccountArrangementType.Hedging => ProtoCHTraderAccountType.HEDGED,
        AccountArrangementType.MarginFx => ProtoCHTraderAccountType.HEDGED,
        AccountArrangementType.Netting => ProtoCHTraderAccountType.NETTED,
        AccountArrangementType.RestrictedNetting => ProtoCHTraderAccountType.NETTED,
        AccountArrangementType.Nfa => ProtoCHTraderAccountType.NETTED,
        _ => throw new ArgumentOutOfRangeException(nameof(accountArrangementType), accountArrangementType, null),
    };
}
