/*
 * Defines a protobuf-net request message asking for the in-app ribbon of one trader account,
 * identified by a required 64-bit id. It uses the same nullable payload type pattern as the other
 * messages here.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay("CtidTraderAccountId:{CtidTraderAccountId};PayloadType:{PayloadType}")]
    public class ProtoCIDGetInAppRibbonReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_GET_IN_APP_RIBBON_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // A decoded message without field 1 still reports this request type.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_IN_APP_RIBBON_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType()
        {
            // Only an explicitly assigned payload type makes the serializer write field 1.
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }

        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// There is no presence tracking; an unassigned id reads as 0.
        /// </summary>
        [ProtoMember(2, Name = @"ctidTraderAccountId", IsRequired = true)]
        public long CtidTraderAccountId { get; set; }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // Logs the account id in plain form.
            builder.Property(this.CtidTraderAccountId, nameof (CtidTraderAccountId));
        }

        uint IHasPayloadType.PayloadType => (uint) PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Keeps fields unknown to this contract so they are not lost on re-serialization.
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
