/*
 * Pairs a chart uuid with its nested ProtoUPSv1SharedChartData message, both required, and logs
 * them through IProtoLogBuilder.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.DataStore
{
    /// <summary>
    /// A chart another user shared; SharedData carries its title.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("SharedData:{SharedData};Uuid:{Uuid}")]
    public class ProtoUPSv1SharedChartInfo : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"uuid")]
        public string Uuid { get; set; }

        /// <summary>
        /// A nested message field: protobuf-net writes it as length-delimited bytes under tag 2 and
        /// fills in a ProtoUPSv1SharedChartData when reading.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"sharedData")]
        public ProtoUPSv1SharedChartData SharedData { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            // SharedData goes to the builder as the object itself, not as its title string.
            builder.Property(Uuid, nameof(Uuid))
                .Property(SharedData, nameof(SharedData));
        }
    }
}
