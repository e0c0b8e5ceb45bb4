/*
 * A protobuf-net response that carries a required OneTimeToken string next to its payload type. It
 * implements ILoggableProtoObject, so a log builder gets its contents through Log instead of
 * reading the properties.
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
    /// Response with a token that signs the user in once on the broker's site.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("OneTimeToken:{OneTimeToken}")]
    public class ProtoCHElronexGetOneTimeTokenRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        /// <summary>
        /// Holds undeclared incoming fields; the store is created only when createIfMissing is
        /// true.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CH_ELRONEX_GET_ONE_TIME_TOKEN_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // An unset value reads as CH_ELRONEX_GET_ONE_TIME_TOKEN_RES and is not serialized.
            // Assigning any value, even that same default, makes ShouldSerializePayloadType true.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_ELRONEX_GET_ONE_TIME_TOKEN_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Required field 2 has no default value and stays null until it is assigned.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"oneTimeToken")]
        public string OneTimeToken { get; set; }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Only the token is logged, through SecureProperty instead of the Property call used by
        /// the other loggable messages here; the payload type is not passed to the builder.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.SecureProperty(OneTimeToken, nameof(OneTimeToken));
        }
    }
}
