/*
 * A protobuf-net message holding only the required title of a shared chart. It is logged through
 * IProtoLogBuilder and nested inside ProtoUPSv1SharedChartInfo.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.DataStore
{
    [ProtoContract()]
    [DebuggerDisplay("Title:{Title}")]
    public class ProtoUPSv1SharedChartData : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Marked required, so protobuf-net writes it without the default-value skip that optional
        /// members get.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"title")]
        public string Title { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Title, nameof(Title));
        }
    }
}
