/*
 * Event carrying a user's blotter filter after it changed, shaped like ProtoBlotterFilterGetRes
 * but with its own payload type constant. The getter returns that constant when PayloadType is
 * unset, and ShouldSerializePayloadType keeps the field off the wire until a value is assigned.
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
    /// The blotter filter of the user changed in another session.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Filter:{Filter}")]
    public class ProtoBlotterFilterUpdateEvent : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_BLOTTER_FILTER_UPDATE_EVENT)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_BLOTTER_FILTER_UPDATE_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required and without presence methods; it is null on a new instance until a filter is
        /// assigned.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"filter")]
        public ProtoBlotterFilter Filter { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // Only the filter reaches the log builder.
            builder.Property(Filter, nameof(Filter));
        }
    }
}
