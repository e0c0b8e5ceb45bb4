/*
 * Holds one protection-change record as a protobuf-net message: a required timestamp plus three
 * optional fields, each backed by a nullable so that presence survives a round trip. Log sends
 * every field to the shared log builder and passes each optional field's presence flag, so the
 * builder can tell an unset field from one set to zero.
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
    /// One change of a position's protection: when it happened and the new stop loss and take
    /// profit (absent when removed or unchanged).
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("CreateTimestamp:{CreateTimestamp};NewLanmeTor:{NewLanmeTor};NewStopLoss:{NewStopLoss};OrderId:{OrderId}")]
    public class ProtoStopLossLanmeTorChangeRecord : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// protobuf-net keeps fields it does not recognise here, creating the store lazily through
        /// GetExtensionObject, so a read-then-write round trip does not drop them.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// IsRequired makes protobuf-net write the timestamp even when it is zero, so it has no
        /// presence methods.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"createTimestamp")]
        public long CreateTimestamp { get; set; }

        [ProtoMember(2, Name = @"newStopLoss")]
        public double NewStopLoss
        {
            get => __pbn__NewStopLoss.GetValueOrDefault();
            set => __pbn__NewStopLoss = value;
        }
        /// <summary>
        /// The getter returns 0 when the field is unset, so this flag is the only way to tell a
        /// missing stop loss from an explicit 0. Assigning 0 makes it true; ResetNewStopLoss makes
        /// it false again.
        /// </summary>
        public bool ShouldSerializeNewStopLoss() => __pbn__NewStopLoss != null;
        public void ResetNewStopLoss() => __pbn__NewStopLoss = null;
        private double? __pbn__NewStopLoss;

        [ProtoMember(3, Name = @"newLanmeTor")]
        public double NewLanmeTor
        {
            get => __pbn__NewLanmeTor.GetValueOrDefault();
            set => __pbn__NewLanmeTor = value;
        }
        public bool ShouldSerializeNewLanmeTor() => __pbn__NewLanmeTor != null;
        public void ResetNewLanmeTor() => __pbn__NewLanmeTor = null;
        private double? __pbn__NewLanmeTor;

        [ProtoMember(4, Name = @"orderId")]
        public long OrderId
        {
            get => __pbn__OrderId.GetValueOrDefault();
            set => __pbn__OrderId = value;
        }
        public bool ShouldSerializeOrderId() => __pbn__OrderId != null;
        public void ResetOrderId() => __pbn__OrderId = null;
        private long? __pbn__OrderId;

        public void Log(IProtoLogBuilder builder)
        {
            builder.TimestampProperty(CreateTimestamp, nameof(CreateTimestamp))
                .Property(NewStopLoss, ShouldSerializeNewStopLoss(), nameof(NewStopLoss))
                .Property(NewLanmeTor, ShouldSerializeNewLanmeTor(), nameof(NewLanmeTor))
                .Property(OrderId, ShouldSerializeOrderId(), nameof(OrderId));
        }
    }
}
