/*
 * Lists strategy providers for a broker: a required broker name, repeated provider ids in field 2
 * and repeated provider names in field 3. Logging writes the broker name and passes both
 * collections to ListProperty.
 */
namespace Core.Protobuf.JavaMirror.Messages
{
    using System.Collections.Generic;
    using System.Diagnostics;

    using global::ProtoBuf;

    using Core.Protobuf.Common;

    [ProtoContract]
    [DebuggerDisplay("BrokerName:{BrokerName};StrategyProviderId:{StrategyProviderId};StrategyProviderName:{StrategyProviderName}")]
    public class ProtoJMStrategyProviderBlacklist : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = "brokerName", IsRequired = true)]
        public string BrokerName { get; set; }

        /// <summary>
        /// Unlike the name list, this array has a setter and no initializer. It is null on a new
        /// instance until it is assigned or filled by deserialization.
        /// </summary>
        [ProtoMember(2, Name = "strategyProviderId")]
        public long[] StrategyProviderId { get; set; }

        [ProtoMember(3, Name = "strategyProviderName")]
        public List<string> StrategyProviderName { get; } = new List<string>();

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder
               .Property(BrokerName, nameof(BrokerName))
               .ListProperty(StrategyProviderId, nameof(StrategyProviderId))
               .ListProperty(StrategyProviderName, nameof(StrategyProviderName))
                ;
        }
    }
}
