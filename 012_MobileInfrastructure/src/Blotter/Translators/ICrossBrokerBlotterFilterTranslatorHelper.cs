/*
 * Declares helpers that return void and take a List as their first argument, so the proto results
 * they produce go into those caller-owned lists. Trading accounts are built from the current
 * filter accounts and domain trader accounts, and broker messages from a string-to-bool
 * dictionary.
 */
using System.Collections.Generic;
using Core.Protobuf.Blotter;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.CId.Account;

namespace Mobile.Infrastructure.Blotter.Translators
{
    public interface ICrossBrokerBlotterFilterTranslatorHelper
    {
        /// <summary>
        /// Receives two inputs: the filter's current accounts and the domain trader accounts.
        /// </summary>
        void TranslateTradingAccountsToProto(
            List<ProtoBlotterTradingAccount> newProtoAccounts, 
            IEnumerable<BlotterFilterAccount> currentAccounts,
            IEnumerable<ICIdTraderAccount> domainAccounts);
        
        /// <summary>
        /// Reads only a dictionary keyed by string with a bool per entry.
        /// </summary>
        void TranslateBrokerMessagesToProto(List<ProtoBlotterFilterBrokerMessage> newProtoBrokerMessages,
            IReadOnlyDictionary<string, bool> domainBrokerMessages);
    }
}
