/*
 * Describes one proxy by id and host, both required, with an optional availability flag; Log
 * passes that flag's set state along with its value.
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
    /// A proxy of the trading server and whether it is available.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Available:{Available};Host:{Host};ProxyId:{ProxyId}")]
    public class ProtoProxyInfo : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"proxyId")]
        public string ProxyId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"host")]
        public string Host { get; set; }

        [ProtoMember(3, Name = @"available")]
        public bool Available
        {
            // An unset Available reads as false, the same as an explicit false; only
            // ShouldSerializeAvailable tells the two apart, and only a set value writes tag 3.
            get => __pbn__Available.GetValueOrDefault();
            set => __pbn__Available = value;
        }
        public bool ShouldSerializeAvailable() => __pbn__Available != null;
        public void ResetAvailable() => __pbn__Available = null;
        private bool? __pbn__Available;

        public void Log(IProtoLogBuilder builder)
        {
            // Available is logged with its set flag, so the log can show whether false was sent or
            // never set.
            builder.Property(ProxyId, nameof(ProxyId))
                .Property(Host, nameof(Host))
                .Property(Available, ShouldSerializeAvailable(), nameof(Available));
        }
    }
}
