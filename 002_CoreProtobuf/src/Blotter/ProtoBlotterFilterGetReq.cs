/*
 * Request message asking for the saved blotter filter, tagged with its own payload type.
 * PayloadType falls back to the request's constant when nothing was assigned, so a new instance
 * reports the right type without setup. ShouldSerializePayloadType stays false, so the field is
 * omitted until it is set. The explicit IHasPayloadType member exposes that value as a uint, the
 * same key kind that TryGetProtoTypeFor takes.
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
    /// Request for the blotter filter the user saved; BrokerNameForSignalData picks the broker
    /// whose signal symbols the filter refers to.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BrokerNameForSignalData:{BrokerNameForSignalData}")]
    public class ProtoBlotterFilterGetReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_BLOTTER_FILTER_GET_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // A received message without this field reads back the same constant, so sender and
            // receiver agree either way.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_BLOTTER_FILTER_GET_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        [ProtoMember(2, Name = @"brokerNameForSignalData")]
        [DefaultValue("")]
        public string BrokerNameForSignalData
        {
            get => __pbn__BrokerNameForSignalData ?? "";
            // Assigning null makes the field absent again, the same as
            // ResetBrokerNameForSignalData.
            set => __pbn__BrokerNameForSignalData = value;
        }
        public bool ShouldSerializeBrokerNameForSignalData() => __pbn__BrokerNameForSignalData != null;
        public void ResetBrokerNameForSignalData() => __pbn__BrokerNameForSignalData = null;
        private string __pbn__BrokerNameForSignalData;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Only the broker name is logged, with its presence flag; the payload type is left
            // out.
            builder.Property(BrokerNameForSignalData, ShouldSerializeBrokerNameForSignalData(), nameof(BrokerNameForSignalData));
        }
    }
}
