/*
 * Names a trading account inside a blotter filter list by login, broker name and environment.
 * TraderLogin is required and always written. The two strings are optional: they read back as
 * empty when unset, while ShouldSerialize reports whether they were assigned.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// A trading account named in a blotter filter: login, broker and environment.
    /// </summary>
    [ProtoContract()]
    public class ProtoBlotterTradingAccount : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The class defines no Equals or GetHashCode, so two instances with the same login, broker
        /// and environment are different objects to list lookups such as Contains.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        private string __pbn__BrokerName;
        [ProtoMember(2, Name = @"brokerName")]
        public string BrokerName
        {
            get => __pbn__BrokerName ?? "";
            set => __pbn__BrokerName = value;
        }
        public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
        public void ResetBrokerName() => __pbn__BrokerName = null;

        private string __pbn__Environment;
        [ProtoMember(3, Name = @"environment")]
        public string Environment
        {
            get => __pbn__Environment ?? "";
            set => __pbn__Environment = value;
        }
        public bool ShouldSerializeEnvironment() => __pbn__Environment != null;
        public void ResetEnvironment() => __pbn__Environment = null;

        public void Log(IProtoLogBuilder builder)
        {
            // All three fields are passed without presence flags, so an unset broker or
            // environment arrives as an empty string.
            builder.Property(TraderLogin, nameof(TraderLogin))
                .Property(BrokerName, nameof(BrokerName))
                .Property(Environment, nameof(Environment));
        }
    }
}
