/*
 * Identifies one mirroring account by trader id, login and an optional broker name. The object is
 * serialized with protobuf-net and writes its fields to a log builder through Log.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("BrokerName:{BrokerName};Login:{Login};TraderId:{TraderId}")]
    public class ProtoCHManagerMirroringAccount : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// IsRequired members are written on every serialization, even when they hold 0. Optional
        /// members are skipped while unset.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"traderId")]
        public long TraderId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"login")]
        public long Login { get; set; }

        [ProtoMember(3, Name = @"brokerName")]
        [DefaultValue("")]
        public string BrokerName
        {
            // An unset, reset or null-assigned name reads as an empty string, never null.
            // ShouldSerializeBrokerName tells that case apart from a name explicitly set to empty,
            // and Log passes that flag along with the value.
            get => __pbn__BrokerName ?? "";
            set => __pbn__BrokerName = value;
        }
        public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
        public void ResetBrokerName() => __pbn__BrokerName = null;
        private string __pbn__BrokerName;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(TraderId, nameof(TraderId))
                .Property(Login, nameof(Login))
                .Property(BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName));
        }
    }
}
