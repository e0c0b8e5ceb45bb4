/*
 * Defines a name/value pair made of two required strings for protobuf-net. It has no payload type
 * of its own, and ProtoHubCloudCreateReq holds instances of it in its Index list. Log records the
 * name and then the value.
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
    /// One index condition of a hub cloud search, or one index of a stored object: name and value.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("IndexName:{IndexName};IndexValue:{IndexValue}")]
    public class ProtoHubCloudFilter : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required strings with no getter fallback, so a name or value that was never assigned
        /// stays null rather than empty.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"indexName")]
        public string IndexName { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"indexValue")]
        public string IndexValue { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(IndexName, nameof(IndexName))
                .Property(IndexValue, nameof(IndexValue));
        }
    }
}
