/*
 * Converts account types between the protobuf and domain enums, member for member: Hedged, Netted
 * and SpreadBetting. Any other value throws ArgumentOutOfRangeException carrying that value.
 */
using Core.Protobuf.Blotter;
using Mobile.Domain.Account;

namespace Mobile.Domain.Extensions
{
	public static class ProtoTraderAccountTypeExtensions
	{
		public static AccountType ToDomain(this ProtoAccountType protoAccountType)
		{
			switch (protoAccountType)
			{
			    case ProtoAccountType.Hedged:
			        return AccountType.Hedged;
			    case ProtoAccountType.Netted:
			        return AccountType.Netted;
			    case ProtoAccountType.SpreadBetting:
			        return AccountType.SpreadBetting;
			    default:
			        throw new ArgumentOutOfRangeException(nameof(protoAccountType), protoAccountType, null);
			}
		}
		
		public static ProtoAccountType ToProto(this AccountType accountType)
		{
			switch (accountType)
			{
			    case AccountType.Hedged:
			        return ProtoAccountType.Hedged;
			    case AccountType.Netted:
			        return ProtoAccountType.Netted;
			    case AccountType.SpreadBetting:
			        return ProtoAccountType.SpreadBetting;
			    default:
			        throw new ArgumentOutOfRangeException(nameof(accountType), accountType, null);
			}
		}
	}
}
