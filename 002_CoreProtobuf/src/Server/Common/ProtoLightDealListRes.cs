/*
 * Carries the reply to the light deal-list request. Field 1 tags the message type and is exposed
 * as a uint through IHasPayloadType, and field 2 repeats the closing deals. Log writes only the
 * list, and the debugger view shows its count.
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
    /// The answer to ProtoLightDealListReq: the account's closing deals executed in the asked range.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("ClosingDeal:{ClosingDeal.Count}")]
    public class ProtoLightDealListRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_LIGHT_DEAL_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_LIGHT_DEAL_LIST_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Get-only and created empty, so it is never null; protobuf-net fills this same list when
        /// reading and writes one field 2 entry per deal, or none when the list is empty.
        /// </summary>
        [ProtoMember(2, Name = @"closingDeal")]
        public List<ProtoLightClosingDeal> ClosingDeal { get; } = new List<ProtoLightClosingDeal>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.ListProperty(ClosingDeal, nameof(ClosingDeal));
        }
    }
}
