/*
 * Defines the protobuf-net response that carries a repeated list of pattern entries under tag 2
 * and a payload type code under tag 1. The payload type lives in a nullable backing field. Its
 * getter reports the response code when unset, while ShouldSerializePayloadType keeps it off the
 * wire. The Log method reports only the pattern list.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;

#pragma warning disable CS1591, CS0612, CS0618, CS3021, IDE1006, CA1822, SA1005, SA1016, SA1028, CA1802, CA1062

namespace Core.Protobuf.CId.Messages
{
    [global::ProtoBuf.ProtoContract()]
    public class ProtoCIDGetAutochartistRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CID_GET_AUTO_CHART_LIST_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get { return __pbn__PayloadType ?? ProtoCHPayloadType.CID_GET_AUTO_CHART_LIST_RES; }
            set { __pbn__PayloadType = value; }
        }

        public bool ShouldSerializePayloadType() { return __pbn__PayloadType != null; }
        public void ResetPayloadType() { __pbn__PayloadType = null; }

        private ProtoCHPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Get-only and created empty, so readers append into it and callers never see null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"pattern")]
        public List<ProtoCIDAutochartist> Pattern { get; } = new List<ProtoCIDAutochartist>();

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        public void Log(IProtoLogBuilder protoLogger)
        {
            protoLogger.ListProperty(Pattern, nameof(Pattern), ListPropertyOptions.None);
        }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}

#pragma warning restore CS1591, CS0612, CS0618, CS3021, IDE1006, CA1822, SA1005, SA1016, SA1028, CA1802, CA1062
