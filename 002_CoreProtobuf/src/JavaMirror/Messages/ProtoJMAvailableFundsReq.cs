/*
 * A request keyed by a trader login and a plant id, tagged with payload type
 * JM_AVAILABLE_FUNDS_REQ, plus an optional flag that reads as false when absent. It is both an
 * IHasPayloadType message and a loggable object; Log writes the data fields but not the payload
 * type.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Request for the funds a copy account can withdraw; for a subaccount the unrealized fees are
    /// returned only when asked.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("PlantId:{PlantId};ReturnUnrealizedFeesForSubaccount:{ReturnUnrealizedFeesForSubaccount};TraderLogin:{TraderLogin}")]
    public class ProtoJMAvailableFundsReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        /// <summary>
        /// Stores unknown wire fields so they are kept when this request is decoded and re-encoded.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.JM_AVAILABLE_FUNDS_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // Falls back to JM_AVAILABLE_FUNDS_REQ when unset, so a new instance already reports
            // the right type without an assignment.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.JM_AVAILABLE_FUNDS_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required and not presence-tracked, so a login of 0 cannot be told apart from one that
        /// was never assigned.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"traderLogin")]
        public long TraderLogin { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"plantId")]
        public string PlantId { get; set; }

        [ProtoMember(4, Name = @"returnUnrealizedFeesForSubaccount")]
        public bool ReturnUnrealizedFeesForSubaccount
        {
            // Unset reads as false, the same as an explicit false; only
            // ShouldSerializeReturnUnrealizedFeesForSubaccount shows whether the sender included
            // it.
            get => __pbn__ReturnUnrealizedFeesForSubaccount.GetValueOrDefault();
            set => __pbn__ReturnUnrealizedFeesForSubaccount = value;
        }
        public bool ShouldSerializeReturnUnrealizedFeesForSubaccount() => __pbn__ReturnUnrealizedFeesForSubaccount != null;
        public void ResetReturnUnrealizedFeesForSubaccount() => __pbn__ReturnUnrealizedFeesForSubaccount = null;
        private bool? __pbn__ReturnUnrealizedFeesForSubaccount;

        /// <summary>
        /// Numeric form of PayloadType, reachable only through an IHasPayloadType reference.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // The two required fields are logged as they are; the optional flag goes with its
            // presence result so the builder can tell a sent false from a missing one.
            builder.Property(TraderLogin, nameof(TraderLogin))
                .Property(PlantId, nameof(PlantId))
                .Property(ReturnUnrealizedFeesForSubaccount, ShouldSerializeReturnUnrealizedFeesForSubaccount(), nameof(ReturnUnrealizedFeesForSubaccount));
        }
    }
}
