/*
 * Account creation response holding the required new profile and an optional auth token, plus a
 * payload type that defaults to CH_CREATE_CTID_RES. DebuggerDisplay shows the token and the
 * profile in the debugger. Log sends the profile as a plain property and the token through
 * SecureProperty with its presence flag.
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
    /// The new user's profile; AuthToken repeats the token when the profile lacks it.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AuthToken:{AuthToken};Profile:{Profile}")]
    public class ProtoCHCreateCtidRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_CREATE_CTID_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CREATE_CTID_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required nested message, written on every serialization.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"profile")]
        public ProtoCHCtidProfile Profile { get; set; }

        [ProtoMember(3, Name = @"authToken")]
        [DefaultValue("")]
        public string AuthToken
        {
            // Reads as "" when unset; ShouldSerializeAuthToken is the only way to tell an absent
            // token from an empty one.
            get => __pbn__AuthToken ?? "";
            set => __pbn__AuthToken = value;
        }
        public bool ShouldSerializeAuthToken() => __pbn__AuthToken != null;
        public void ResetAuthToken() => __pbn__AuthToken = null;
        private string __pbn__AuthToken;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Profile is required and logged without a flag; AuthToken goes through SecureProperty
        /// rather than Property, together with whether it was set.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Profile, nameof(Profile))
                .SecureProperty(AuthToken, ShouldSerializeAuthToken(), nameof(AuthToken));
        }
    }
}
