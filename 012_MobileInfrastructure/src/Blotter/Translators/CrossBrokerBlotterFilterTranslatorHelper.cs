/*
 * Appends protobuf blotter filter entries built from domain data: trading accounts and
 * broker-message toggles. The account rule depends on the build's CrossBrokerType.
 * Non-cross-broker builds carry over current filter accounts whose broker differs from the build's
 * original broker name, then append every domain account; other builds append only domain
 * accounts. Every method adds to a caller-supplied list and never clears it, so existing entries
 * stay in front.
 */
using Core.BrokerConfiguration;
using Core.Container;
using Core.Protobuf.Blotter;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.CId.Account;

namespace Mobile.Infrastructure.Blotter.Translators;

[InstancePerApplication]
[Export(typeof(ICrossBrokerBlotterFilterTranslatorHelper))]
public class CrossBrokerBlotterFilterTranslatorHelper : ICrossBrokerBlotterFilterTranslatorHelper
{
    private readonly IBuildConfiguration _buildConfiguration;

    public CrossBrokerBlotterFilterTranslatorHelper(
        IBuildConfiguration buildConfiguration)
    {
        _buildConfiguration = buildConfiguration;
    }

    public void TranslateTradingAccountsToProto(
        List<ProtoBlotterTradingAccount> newProtoAccounts,
        IEnumerable<BlotterFilterAccount> currentAccounts,
        IEnumerable<ICIdTraderAccount> domainAccounts)
    {
        if (_buildConfiguration.CrossBrokerType == CrossBrokerType.NotCrossBroker)
        {
            TranslateTradingAccountsForNotCrossBroker(newProtoAccounts, currentAccounts, domainAccounts);
        }
        else
        {
            TranslateTradingAccountsForCrossBroker(newProtoAccounts, domainAccounts);
        }
    }

    public void TranslateBrokerMessagesToProto(
        List<ProtoBlotterFilterBrokerMessage> newProtoBrokerMessages,
        IReadOnlyDictionary<string, bool> domainBrokerMessages)
    {
        // One proto entry per dictionary key, with the key as broker name and the value as its
        // enabled flag.
        newProtoBrokerMessages.AddRange(domainBrokerMessages.Select(brokerMessage =>
            new ProtoBlotterFilterBrokerMessage
            {
                BrokerName = brokerMessage.Key,
                IsEnabled = brokerMessage.Value
            }));
    }

    private void TranslateTradingAccountsForNotCrossBroker(
        List<ProtoBlotterTradingAccount> newProtoAccounts,
        IEnumerable<BlotterFilterAccount> currentAccounts,
        IEnumerable<ICIdTraderAccount> domainAccounts)
    {
        var originalBrokerName = _buildConfiguration.OriginalImmutableSimplifiedName;
        // Example: with original broker "A" and current accounts from "A" and "B", only the "B"
        // account is carried over. The domain accounts are then appended after it without
        // de-duplication.
        var protoAccountsToRemove = currentAccounts
            .Where(a => a.BrokerName != originalBrokerName)
            .Select(a => CreateProtoTradingAccount(a.TraderLogin, a.BrokerName, a.Environment))
            .ToArray();
        
        newProtoAccounts.AddRange(protoAccountsToRemove);
        
        var protoAccountsToAdd = domainAccounts
            .Select(a => CreateProtoTradingAccount(a.TraderLogin, a.BrokerName, a.Environment))
            .ToArray();
        
        newProtoAccounts.AddRange(protoAccountsToAdd);
    }

    private static void TranslateTradingAccountsForCrossBroker(
        List<ProtoBlotterTradingAccount> newProtoAccounts,
        IEnumerable<ICIdTraderAccount> domainAccounts)
    {
        var protoAccounts = domainAccounts
            .Select(a => CreateProtoTradingAccount(a.TraderLogin, a.BrokerName, a.Environment))
            .ToArray();
        
        newProtoAccounts.AddRange(protoAccounts);
    }
    
    /// <summary>
    /// The helper only copies login, broker name and environment; it adds no other fields.
    /// </summary>
    private static ProtoBlotterTradingAccount CreateProtoTradingAccount(long traderLogin, string brokerName, string environment)
    {
        return new ProtoBlotterTradingAccount
        {
            TraderLogin = traderLogin,
            BrokerName = brokerName,
            Environment = environment
        };
    }
}
