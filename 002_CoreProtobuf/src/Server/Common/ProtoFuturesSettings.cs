/*
 * Holds four optional futures fields, each in a nullable backing field, so protobuf-net writes
 * only the fields that were assigned. The public getters return zero for unset fields, so callers
 * must use the ShouldSerialize methods to tell a real zero from an absent value. Log reports the
 * two timestamps through TimestampProperty and the tick fields through Property, each with its
 * presence flag.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// The contract details of a futures symbol.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("ExpirationTimestamp:{ExpirationTimestamp};LastTradeTimestamp:{LastTradeTimestamp};TickSize:{TickSize};TickValue:{TickValue}")]
    public class ProtoFuturesSettings : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Example: a new instance reads LastTradeTimestamp as 0 and
        /// ShouldSerializeLastTradeTimestamp as false. After 0 is assigned it still reads 0, but
        /// the check is true and field 1 is written.
        /// </summary>
        [ProtoMember(1, Name = @"lastTradeTimestamp")]
        public long LastTradeTimestamp
        {
            get => __pbn__LastTradeTimestamp.GetValueOrDefault();
            set => __pbn__LastTradeTimestamp = value;
        }
        public bool ShouldSerializeLastTradeTimestamp() => __pbn__LastTradeTimestamp != null;
        /// <summary>
        /// Resetting returns a field to the unset state, which is the only way to stop it being
        /// written once it has been assigned.
        /// </summary>
        public void ResetLastTradeTimestamp() => __pbn__LastTradeTimestamp = null;
        private long? __pbn__LastTradeTimestamp;

        [ProtoMember(2, Name = @"expirationTimestamp")]
        public long ExpirationTimestamp
        {
            get => __pbn__ExpirationTimestamp.GetValueOrDefault();
            set => __pbn__ExpirationTimestamp = value;
        }
        public bool ShouldSerializeExpirationTimestamp() => __pbn__ExpirationTimestamp != null;
        public void ResetExpirationTimestamp() => __pbn__ExpirationTimestamp = null;
        private long? __pbn__ExpirationTimestamp;

        /// <summary>
        /// TickSize and TickValue are doubles whose unset default is 0.0, so comparing with zero
        /// cannot tell absence from a zero tick; use the presence check instead.
        /// </summary>
        [ProtoMember(3, Name = @"tickSize")]
        public double TickSize
        {
            get => __pbn__TickSize.GetValueOrDefault();
            set => __pbn__TickSize = value;
        }
        public bool ShouldSerializeTickSize() => __pbn__TickSize != null;
        public void ResetTickSize() => __pbn__TickSize = null;
        private double? __pbn__TickSize;

        [ProtoMember(4, Name = @"tickValue")]
        public double TickValue
        {
            get => __pbn__TickValue.GetValueOrDefault();
            set => __pbn__TickValue = value;
        }
        public bool ShouldSerializeTickValue() => __pbn__TickValue != null;
        public void ResetTickValue() => __pbn__TickValue = null;
        private double? __pbn__TickValue;

        public void Log(IProtoLogBuilder builder)
        {
            builder.TimestampProperty(LastTradeTimestamp, ShouldSerializeLastTradeTimestamp(), nameof(LastTradeTimestamp))
                .TimestampProperty(ExpirationTimestamp, ShouldSerializeExpirationTimestamp(), nameof(ExpirationTimestamp))
                .Property(TickSize, ShouldSerializeTickSize(), nameof(TickSize))
                .Property(TickValue, ShouldSerializeTickValue(), nameof(TickValue));
        }
    }
}
