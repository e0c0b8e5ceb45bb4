/*
 * Holds one deal's offset share as a protobuf-net message. The deal id and volume are required,
 * while the price and time are optional and keep nullable backing fields that record whether they
 * were set; Log forwards those set flags with the values.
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
    /// The part of an opening deal that a closing deal offset.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("DealId:{DealId};ExecutionPrice:{ExecutionPrice};ExecutionTimestamp:{ExecutionTimestamp};Volume:{Volume}")]
    public class ProtoDealOffset : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Keeps unknown wire fields so they are written back when the message is serialised again.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"dealId")]
        public long DealId { get; set; }

        /// <summary>
        /// Volume is required, so it is written even when it is 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"volume")]
        public long Volume { get; set; }

        [ProtoMember(3, Name = @"executionPrice")]
        public double ExecutionPrice
        {
            // An unset price reads as 0.0; ShouldSerializeExecutionPrice tells an absent price
            // from a zero one.
            get => __pbn__ExecutionPrice.GetValueOrDefault();
            set => __pbn__ExecutionPrice = value;
        }
        public bool ShouldSerializeExecutionPrice() => __pbn__ExecutionPrice != null;
        public void ResetExecutionPrice() => __pbn__ExecutionPrice = null;
        private double? __pbn__ExecutionPrice;

        [ProtoMember(4, Name = @"executionTimestamp")]
        public long ExecutionTimestamp
        {
            // This timestamp is optional here, unlike in ProtoDeal, and an unset value reads as 0.
            // That is why Log uses the TimestampProperty overload that takes the set flag.
            get => __pbn__ExecutionTimestamp.GetValueOrDefault();
            set => __pbn__ExecutionTimestamp = value;
        }
        public bool ShouldSerializeExecutionTimestamp() => __pbn__ExecutionTimestamp != null;
        public void ResetExecutionTimestamp() => __pbn__ExecutionTimestamp = null;
        private long? __pbn__ExecutionTimestamp;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(DealId, nameof(DealId))
                .Property(Volume, nameof(Volume))
                .Property(ExecutionPrice, ShouldSerializeExecutionPrice(), nameof(ExecutionPrice))
                .TimestampProperty(ExecutionTimestamp, ShouldSerializeExecutionTimestamp(), nameof(ExecutionTimestamp));
        }
    }
}
