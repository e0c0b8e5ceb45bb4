/*
 * Defines the reply to the allowed-application-version request: the payload type in field 1,
 * defaulting to the response code, and a version string in field 2. The version is a plain
 * auto-property with no fallback or presence check, so when field 2 is absent it stays null rather
 * than reading as an empty string.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    public class ProtoCIDAllowedApplicationVersionRes : IExtensible, IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_ALLOWED_APPLICATION_VERSION_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CID_ALLOWED_APPLICATION_VERSION_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// The lowest version the server allows; empty when it sets no minimum.
        /// </summary>
        [ProtoMember(2, Name = @"applicationVersion")]
        public string ApplicationVersion { get; set; }

        /// <summary>
        /// Reports the payload type as a uint through the interface. It goes through the getter, so
        /// an unset value gives the response code.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
