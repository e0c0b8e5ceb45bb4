/*
 * Carries the reply to an account-creation request: a required account record and an optional
 * token, in a protobuf-net message whose payload type falls back to CID_CREATE_TRADER_ACCOUNT_RES.
 * Log writes both fields to a log builder.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("AuthToken:{AuthToken};CtidTraderAccount:{CtidTraderAccount}")]
    public class ProtoCIDCreateTraderAccountRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_CREATE_TRADER_ACCOUNT_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_CREATE_TRADER_ACCOUNT_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required field 2; unlike AuthToken it has no backing nullable and no presence check, so
        /// there is no way to tell unset from assigned.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"ctidTraderAccount")]
        public ProtoCHCtidTraderAccount CtidTraderAccount { get; set; }

        [ProtoMember(3, Name = @"authToken")]
        [DefaultValue("")]
        public string AuthToken
        {
            // An unset token reads as an empty string; ShouldSerializeAuthToken tells it apart
            // from one explicitly set to empty.
            get => __pbn__AuthToken ?? "";
            set => __pbn__AuthToken = value;
        }
        public bool ShouldSerializeAuthToken() => __pbn__AuthToken != null;
        public void ResetAuthToken() => __pbn__AuthToken = null;
        private string __pbn__AuthToken;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            // The token goes through SecureProperty, the builder's separate call, rather than
            // Property like the account, so keep it there when editing this chain. The presence
            // flag lets the builder see whether a token was set at all.
            builder.Property(CtidTraderAccount, nameof(CtidTraderAccount))
                .SecureProperty(AuthToken, ShouldSerializeAuthToken(), nameof(AuthToken));
        }
    }
}
