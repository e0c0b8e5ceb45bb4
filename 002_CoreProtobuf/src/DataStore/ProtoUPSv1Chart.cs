/*
 * A protobuf-net message for one saved chart: a required uuid, optional name and data strings, and
 * metadata fields. Name and Data hold null until assigned, so their getters report "" either way
 * while serialization can still tell an unset field from an empty one.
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
    [DebuggerDisplay("Data:{Data};Name:{Name};Uuid:{Uuid}")]
    public class ProtoUPSv1Chart : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"uuid")]
        public string Uuid { get; set; }

        [ProtoMember(2, Name = @"name")]
        [DefaultValue("")]
        public string Name
        {
            get => __pbn__Name ?? "";
            set => __pbn__Name = value;
        }
        /// <summary>
        /// protobuf-net calls this to decide whether to write tag 2. For example, Name = "" is
        /// written as an empty string, while a never-set or reset name is left out, yet both read
        /// back as "".
        /// </summary>
        public bool ShouldSerializeName() => __pbn__Name != null;
        public void ResetName() => __pbn__Name = null;
        private string __pbn__Name;

        [ProtoMember(3, Name = @"data")]
        [DefaultValue("")]
        public string Data
        {
            get => __pbn__Data ?? "";
            set => __pbn__Data = value;
        }
        public bool ShouldSerializeData() => __pbn__Data != null;
        public void ResetData() => __pbn__Data = null;
        private string __pbn__Data;

        // The chart's metadata, as ProtoUPSv1ChartMetaUpdateReq sends it, and its last update time (Unix ms).
        [ProtoMember(4, Name = @"workspace")] public string Workspace { get; set; }
        [ProtoMember(5, Name = @"symbolName")] public string SymbolName { get; set; }
        [ProtoMember(6, Name = @"period")] public string Period { get; set; }
        /// <summary>
        /// Without IsRequired, protobuf-net skips a zero here, so a timestamp of 0 is left off the
        /// wire and reads back as 0.
        /// </summary>
        [ProtoMember(7, Name = @"utcLastUpdateTimestamp")] public long UtcLastUpdateTimestamp { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            // The two-argument overloads also receive whether Name and Data were assigned, which
            // the getters alone cannot show.
            builder.Property(Uuid, nameof(Uuid))
                .Property(Name, ShouldSerializeName(), nameof(Name))
                .Property(Data, ShouldSerializeData(), nameof(Data));
        }
    }
}
