/*
 * Two-way conversion of account type between protobuf and domain. The three values map one to one,
 * so converting there and back returns the input.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Account;

namespace Mobile.Infrastructure.Server.Extensions;

public static class ProtoTraderAccountTypeExtensions
{
    /// <summary>
    /// Values without an arm throw ArgumentOutOfRangeException carrying the offending value,
    /// instead of falling back to a default.
    /// </summary>
    public static AccountType ToDomain(this ProtoAccountType protoAccountType) => protoAccountType switch
    {
        ProtoAccountType.GROSS => AccountType.Gross,
        ProtoAccountType.NET => AccountType.Net,
        ProtoAccountType.LIMITED_RISK => AccountType.LimitedRisk,
        _ => throw new ArgumentOutOfRangeException(nameof(protoAccountType), protoAccountType, null),
    };

    public static ProtoAccountType ToProto(this AccountType accountType) => accountType switch
    {
        AccountType.Gross => ProtoAccountType.GROSS,
        AccountType.Net => ProtoAccountType.NET,
        AccountType.LimitedRisk => ProtoAccountType.LIMITED_RISK,
        _ => throw new ArgumentOutOfRangeException(nameof(accountType), accountType, null),
    };

}
