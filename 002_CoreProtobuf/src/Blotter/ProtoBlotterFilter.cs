/*
 * Holds a user's blotter filter as seven repeated fields. Every list is created with the object
 * and exposed without a setter, so protobuf-net fills the existing lists when reading and callers
 * change them in place. An empty list writes nothing, so an empty list and an absent field read
 * back the same. Log passes each list to the builder's list overload in field order.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// The user's blotter filter as the account server stores it: hidden item types, shown and hidden accounts, broker messages and the symbols and assets followed.
    /// </summary>
    [ProtoContract()]
    public class ProtoBlotterFilter : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"excludedTypes")]
        public List<ProtoBlotterItemType> ExcludedTypes { get; } = new List<ProtoBlotterItemType>();

        /// <summary>
        /// Nothing here removes duplicates or checks that an account in this list is absent from
        /// the black list; entries keep the order in which they were added.
        /// </summary>
        [ProtoMember(2, Name = @"tradingAccountWhiteList")]
        public List<ProtoBlotterTradingAccount> TradingAccountWhiteList { get; } = new List<ProtoBlotterTradingAccount>();

        [ProtoMember(3, Name = @"tradingAccountBlackList")]
        public List<ProtoBlotterTradingAccount> TradingAccountBlackList { get; } = new List<ProtoBlotterTradingAccount>();

        [ProtoMember(4, Name = @"brokerMessage")]
        public List<ProtoBlotterFilterBrokerMessage> BrokerMessage { get; } = new List<ProtoBlotterFilterBrokerMessage>();

        /// <summary>
        /// Symbols are plain strings kept as sent, with no case folding and no checks.
        /// </summary>
        [ProtoMember(5, Name = @"tradingCentralSymbols")]
        public List<string> TradingCentralSymbols { get; } = new List<string>();

        [ProtoMember(6, Name = @"autochartistSymbols")]
        public List<string> AutochartistSymbols { get; } = new List<string>();

        [ProtoMember(7, Name = @"assets")]
        public List<string> Assets { get; } = new List<string>();

        public void Log(IProtoLogBuilder builder)
        {
            builder.ListProperty(ExcludedTypes, nameof(ExcludedTypes))
                .ListProperty(TradingAccountWhiteList, nameof(TradingAccountWhiteList))
                .ListProperty(TradingAccountBlackList, nameof(TradingAccountBlackList))
                .ListProperty(BrokerMessage, nameof(BrokerMessage))
                .ListProperty(TradingCentralSymbols, nameof(TradingCentralSymbols))
                .ListProperty(AutochartistSymbols, nameof(AutochartistSymbols))
                .ListProperty(Assets, nameof(Assets));
        }
    }
}
