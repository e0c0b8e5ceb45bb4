/*
 * Defines a protobuf-net request message that looks up a partner id by nickname within a named
 * broker. Both strings are required, with the nickname as field 2 and the broker name as field 3.
 * The logging hook sends the broker name through Property and the nickname through SecureProperty.
 */
using System.ComponentModel;
using System.Diagnostics;
using Core.Protobuf.Common;
using ProtoBuf;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract]
    [DebuggerDisplay("BrokerName:{BrokerName};NickName:{NickName};PayloadType:{PayloadType}")]
    public class ProtoCIDPartnerIdByNicknameReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_PARTNER_ID_BY_NICKNAME_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // Returns the nickname-lookup request constant when field 1 was never set.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_PARTNER_ID_BY_NICKNAME_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType()
        {
            // Written only after an explicit assignment, even if it equals the default.
            return __pbn__PayloadType != null;
        }

        public void ResetPayloadType()
        {
            __pbn__PayloadType = null;
        }

        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Field 2, although it is logged after BrokerName; the field numbers, not the logging
        /// order, fix the wire layout.
        /// </summary>
        [ProtoMember(2, Name = @"nickName", IsRequired = true)]
        public string NickName { get; set; }

        [ProtoMember(3, Name = @"brokerName", IsRequired = true)]
        public string BrokerName { get; set; }

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            // The nickname goes through SecureProperty, and the broker name is logged in plain
            // form.
            builder.Property(this.BrokerName, nameof (BrokerName)).SecureProperty(this.NickName, nameof (NickName));
        }

        uint IHasPayloadType.PayloadType => (uint) PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Unrecognised fields are preserved across a decode and re-encode.
            return Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
