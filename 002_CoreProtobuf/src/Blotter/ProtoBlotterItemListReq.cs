/*
 * Request for a page of blotter items, bounded by an optional time range, an optional row limit
 * and an optional list of item kinds. Each scalar keeps a nullable backing field declared after
 * its property. The getter reads it as 0 when unset, ShouldSerialize reports whether it was
 * assigned, and only assigned bounds go on the wire. PayloadType falls back to the request
 * constant and reaches IHasPayloadType as a uint. Log uses the builder's timestamp overload for
 * the two time bounds.
 */
using Core.Protobuf.Common;
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Blotter
{
    /// <summary>
    /// Request for the blotter items of the signed-in cTID between two times, newest first, at most
    /// MaxRows of them.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BrokerNameForSignalData:{BrokerNameForSignalData};FromTimestamp:{FromTimestamp};MaxRows:{MaxRows};ToTimestamp:{ToTimestamp}")]
    public class ProtoBlotterItemListReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_BLOTTER_ITEM_LIST_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_BLOTTER_ITEM_LIST_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"fromTimestamp")]
        public long FromTimestamp
        {
            // Unset reads as 0, the same number as an explicit 0; ShouldSerializeFromTimestamp is
            // what tells an omitted bound from a zero one.
            get => __pbn__FromTimestamp.GetValueOrDefault();
            set => __pbn__FromTimestamp = value;
        }
        public bool ShouldSerializeFromTimestamp() => __pbn__FromTimestamp != null;
        public void ResetFromTimestamp() => __pbn__FromTimestamp = null;
        private long? __pbn__FromTimestamp;

        /// <summary>
        /// Nothing in the class checks that this bound is not earlier than FromTimestamp, nor that
        /// MaxRows is positive.
        /// </summary>
        [ProtoMember(3, Name = @"toTimestamp")]
        public long ToTimestamp
        {
            get => __pbn__ToTimestamp.GetValueOrDefault();
            set => __pbn__ToTimestamp = value;
        }
        public bool ShouldSerializeToTimestamp() => __pbn__ToTimestamp != null;
        public void ResetToTimestamp() => __pbn__ToTimestamp = null;
        private long? __pbn__ToTimestamp;

        /// <summary>
        /// For example, a new request reports MaxRows as 0 with ShouldSerializeMaxRows false, so no
        /// limit is sent; after assigning 50, both read back the assignment and 50 is sent.
        /// </summary>
        [ProtoMember(4, Name = @"maxRows")]
        public int MaxRows
        {
            get => __pbn__MaxRows.GetValueOrDefault();
            set => __pbn__MaxRows = value;
        }
        public bool ShouldSerializeMaxRows() => __pbn__MaxRows != null;
        public void ResetMaxRows() => __pbn__MaxRows = null;
        private int? __pbn__MaxRows;

        /// <summary>
        /// Kinds to return; empty means every kind.
        /// </summary>
        [ProtoMember(5, Name = @"itemType")]
        public List<ProtoBlotterItemType> ItemType { get; } = new List<ProtoBlotterItemType>();

        /// <summary>
        /// Reads as the empty string when unset, but presence is still tracked, so an absent broker
        /// and an assigned empty one differ on the wire.
        /// </summary>
        [ProtoMember(6, Name = @"brokerNameForSignalData")]
        [DefaultValue("")]
        public string BrokerNameForSignalData
        {
            get => __pbn__BrokerNameForSignalData ?? "";
            set => __pbn__BrokerNameForSignalData = value;
        }
        public bool ShouldSerializeBrokerNameForSignalData() => __pbn__BrokerNameForSignalData != null;
        public void ResetBrokerNameForSignalData() => __pbn__BrokerNameForSignalData = null;
        private string __pbn__BrokerNameForSignalData;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // The two bounds go through TimestampProperty, and every optional field passes its
            // ShouldSerialize result beside its value.
            builder.TimestampProperty(FromTimestamp, ShouldSerializeFromTimestamp(), nameof(FromTimestamp))
                .TimestampProperty(ToTimestamp, ShouldSerializeToTimestamp(), nameof(ToTimestamp))
                .Property(MaxRows, ShouldSerializeMaxRows(), nameof(MaxRows))
                .ListProperty(ItemType, nameof(ItemType))
                .Property(BrokerNameForSignalData, ShouldSerializeBrokerNameForSignalData(), nameof(BrokerNameForSignalData));
        }
    }
}
