/*
 * Request and response pair asking for an account's margin to be recalculated. The request names
 * the trader through the required TraderID and may carry LeverageInCents, an optional uint whose
 * presence a nullable backing field tracks. The response holds nothing but its payload code and
 * extension data. Only the request implements ILoggableProtoObject; it logs the trader id and the
 * leverage together with its presence flag.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract]
    public class ProtoRecalculateAccountMarginReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;

        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_RECALCULATE_ACCOUNT_MARGIN_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get
            {
                return __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_RECALCULATE_ACCOUNT_MARGIN_REQ;
            }

            set { __pbn__PayloadType = value; }
        }

        public bool ShouldSerializePayloadType()
        {
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }

        [ProtoMember(2, IsRequired = true, Name = @"traderID")]
        public long TraderID { get; set; }
        /// <summary>
        /// This value uses tag 4 and no property in this class uses tag 3. An incoming field 3
        /// therefore lands in the extension data rather than on a property.
        /// </summary>
        private uint? __pbn__LeverageInCents;

        [ProtoMember(4, Name = @"leverageInCents")]
        public uint LeverageInCents
        {
            get
            {
                // An unset value reads as 0. Because 0 can also be assigned explicitly,
                // ShouldSerializeLeverageInCents is the only way to tell whether a value was
                // supplied.
                return __pbn__LeverageInCents ?? default;
            }

            set => __pbn__LeverageInCents = value;
        }

        public bool ShouldSerializeLeverageInCents()
        {
            return __pbn__LeverageInCents != null;
        }

        public void ResetLeverageInCents()
        {
            __pbn__LeverageInCents = null;
        }
        
        uint IHasPayloadType.PayloadType => checked((uint) PayloadType);
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        public void Log(IProtoLogBuilder protoLogger) => protoLogger
            .Property(TraderID, nameof(TraderID))
            .Property(LeverageInCents, ShouldSerializeLeverageInCents(), nameof(LeverageInCents));
    }

    /// <summary>
    /// Has no fields beyond the payload code. Any other tags in an incoming message are kept only
    /// in the extension data.
    /// </summary>
    [ProtoContract]
    public class ProtoRecalculateAccountMarginRes : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_RECALCULATE_ACCOUNT_MARGIN_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get
            {
                return __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_RECALCULATE_ACCOUNT_MARGIN_RES;
            }

            set { __pbn__PayloadType = value; }
        }

        public bool ShouldSerializePayloadType()
        {
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }
        
        /// <summary>
        /// Same checked conversion as the request: an enum value that does not fit a uint throws
        /// OverflowException.
        /// </summary>
        uint IHasPayloadType.PayloadType => checked((uint) PayloadType);
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
    }
}
