/*
 * Copies a protobuf trader account field by field into a CIdTraderAccount. Enum-like proto values
 * are mapped to domain enums through extension methods, and millisecond Unix timestamps become
 * DateTime. Optional proto fields are checked with their ShouldSerialize methods, so "not sent"
 * becomes null (or is passed as a flag) instead of the protobuf default. The remaining values pass
 * through unchanged.
 */
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.CId.Messages;
using Core.Tools.Time;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Account;
using Mobile.Domain.TestInstrumentation;
using Mobile.Infrastructure.Server.Extensions;
using Mobile.Infrastructure.Server.Translators;
using System;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators
{
    [Export(InstanceKind.PerDependency, typeof(ICIdTraderAccountTranslator))]
    public class CIdTraderAccountTranslator : MemoryTrackingObject, ICIdTraderAccountTranslator
    {
        public ICIdTraderAccount ToDomain(ProtoCHCtidTraderAccount protoObject)
        {
            long ctidTraderAccountId = protoObject.CtidTraderAccountId;
            long traderLogin = protoObject.TraderLogin;
            string accountName = protoObject.AccountName;
            string plantId = protoObject.PlantId;
            string environment = protoObject.Environment;
            // Whether Balance is present is passed along with its raw value, and the result is a
            // nullable decimal, so an absent balance stays distinguishable from a zero balance.
            decimal? moneyWithPrecisionIfSpecified = protoObject.ToMoneyWithPrecisionIfSpecified(protoObject.Balance, protoObject.ShouldSerializeBalance());
            bool online = protoObject.Online;
            string brokerName = protoObject.BrokerName;
            string brokerTitle = protoObject.BrokerTitle;
            string depositCurrency = protoObject.DepositCurrency;
            uint depositCurrencyDigits = protoObject.DepositCurrencyDigits;
            int leverage = protoObject.Leverage;
            bool live = protoObject.Live;
            // Registration and creation times are both read as milliseconds since the Unix epoch.
            DateTime dateTimeFromMilliseconds = UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoObject.TraderRegistrationTimestamp);
            Mobile.Domain.Account.AccountType accountType = protoObject.TraderAccountType.ToAccountType();
            AccountStatus accountStatus = protoObject.AccountStatus.ToAccountStatus();
            AccountAccessRights accountAccessRights = protoObject.AccountAccessRights.ToAccountAccessRights();
            bool swapFree = protoObject.SwapFree;
            bool limitedRisk = protoObject.LimitedRisk;
            // A missing parent account or trader id becomes null; without this check, an absent
            // field would read as the protobuf default 0.
            long? subAccountOf = protoObject.ShouldSerializeSubaccountOf() ? (long?)protoObject.SubaccountOf : null;
            long? traderId = protoObject.ShouldSerializeTraderId() ? (long?)protoObject.TraderId : null;
            bool groupEnabled = protoObject.GroupEnabled;
            // The proto field is phrased negatively, so it is inverted here to match the positive
            // domain flag.
            bool isFollowingEnabledInGroup = !protoObject.IsFollowingDisabledInGroup;
            bool isHidden = protoObject.IsHidden;
            bool isFakeSpreadBetting = protoObject.IsFakeSpreadBetting;
            string sharedWith = protoObject.SharedWith;
            string ownerNickname = protoObject.OwnerNickname;
            bool temporaryUnavailable = protoObject.TemporaryUnavailable;
            bool oAuthBroker = protoObject.OAuthBroker;
            DateTime creationTime = UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoObject.UtcCreateTimestamp);
            string traderToken = protoObject.TraderToken;
            // The presence flag is passed so that the domain mapping can tell an unset lifetime
            // type from the proto's default value.
            AccountLifetimeType accountLifetimeType = protoObject.AccountLifetimeType.ToDomain(protoObject.ShouldSerializeAccountLifetimeType());
            // From traderRegistrationTimestamp onward, the arguments are named, so their order
            // here need not match the constructor's parameter order.
            return new CIdTraderAccount(ctidTraderAccountId, traderLogin, accountName, plantId, environment, moneyWithPrecisionIfSpecified, online, brokerName, brokerTitle, depositCurrency, depositCurrencyDigits, leverage, live, traderRegistrationTimestamp: dateTimeFromMilliseconds, traderAccountType: accountType, accountStatus: accountStatus, accessRights: accountAccessRights, swapFree: swapFree, limitedRisk: limitedRisk, subAccountOf: subAccountOf, traderId: traderId, groupEnabled: groupEnabled, isFollowingEnabledInGroup: isFollowingEnabledInGroup, isHidden: isHidden, isFakeSpreadBetting: isFakeSpreadBetting, sharedWith: sharedWith, ownerNickname: ownerNickname, temporaryUnavailable: temporaryUnavailable, oauthBroker: oAuthBroker, utcCreateTimestamp: creationTime, traderToken: traderToken, lifetimeType: accountLifetimeType);
        }
    }
}
