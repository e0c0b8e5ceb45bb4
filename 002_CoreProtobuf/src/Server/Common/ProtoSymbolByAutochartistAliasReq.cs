/*
 * Holds the payload type code, which defaults to this request's value, and a repeated list of
 * alias strings. IHasPayloadType hands the code out as a uint, and Log records the alias list.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// Request for the symbols that several Autochartist aliases stand for.
    /// </summary>
    [ProtoContract()]
    public class ProtoSymbolByAutochartistAliasReq : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"payloadType")]
        [DefaultValue(ProtoCSPayloadType.PROTO_SYMBOL_BY_AUTOCHARTIST_ALIAS_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_SYMBOL_BY_AUTOCHARTIST_ALIAS_REQ;
            set => __pbn__PayloadType = value;
        }
        /// <summary>
        /// True only when a code was assigned; a new request still reads its own code through the
        /// getter.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Each string is written as its own repeated entry. The list is getter-only, so callers
        /// add aliases to it and deserialization appends to it; an empty list sends no aliases.
        /// </summary>
        [ProtoMember(2, Name = @"autochartistAlias")]
        public List<string> AutochartistAlias { get; } = new List<string>();

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder builder)
        {
            builder.ListProperty(AutochartistAlias, nameof(AutochartistAlias));
        }
    }
}
