/*
 * Request that starts a password reset for the account behind Email. It carries its payload type
 * like the other requests and also implements ILoggableProtoObject. Log lists Email, BrokerName
 * and RedirectAppName but not PayloadType. The optional strings fall back to empty strings when
 * unset.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// Starts a password reset: the server e-mails a link that leads back to RedirectAppName.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("BrokerName:{BrokerName};Email:{Email};RedirectAppName:{RedirectAppName}")]
    public class ProtoCIDResetCtidPasswordReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_RESET_CTID_PASSWORD_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // Returns CID_RESET_CTID_PASSWORD_REQ while unset, so a new request is already typed.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_RESET_CTID_PASSWORD_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required, so protobuf-net writes it on every serialization. It is the only field that
        /// Log passes without a presence flag.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"email")]
        public string Email { get; set; }

        [ProtoMember(3, Name = @"brokerName")]
        [DefaultValue("")]
        public string BrokerName
        {
            // An empty BrokerName from the getter may mean the field was not sent.
            // ShouldSerializeBrokerName separates that case from an explicit empty string.
            get => __pbn__BrokerName ?? "";
            set => __pbn__BrokerName = value;
        }
        public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
        public void ResetBrokerName() => __pbn__BrokerName = null;
        private string __pbn__BrokerName;

        [ProtoMember(4, Name = @"redirectAppName")]
        [DefaultValue("")]
        public string RedirectAppName
        {
            // Same rule as BrokerName: an unset value reads as empty and is left off the wire.
            get => __pbn__RedirectAppName ?? "";
            set => __pbn__RedirectAppName = value;
        }
        public bool ShouldSerializeRedirectAppName() => __pbn__RedirectAppName != null;
        public void ResetRedirectAppName() => __pbn__RedirectAppName = null;
        private string __pbn__RedirectAppName;

        /// <summary>
        /// The unsigned value lets generic code read the message type without referencing
        /// ProtoCHPayloadType.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Email, nameof(Email))
                .Property(BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName))
                .Property(RedirectAppName, ShouldSerializeRedirectAppName(), nameof(RedirectAppName));
        }
    }
}
