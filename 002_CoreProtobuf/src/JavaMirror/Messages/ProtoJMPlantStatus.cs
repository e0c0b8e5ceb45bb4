/*
 * Plant-and-status pair with no payload type of its own, so it travels inside other messages such
 * as the plant status list response, and it logs its two fields.
 */
using Core.Protobuf.Common;
using Core.Protobuf.CId.Messages;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// Availability of the copy service on one trading plant.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("PlantId:{PlantId};PlantStatus:{PlantStatus}")]
    public class ProtoJMPlantStatus : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Both fields are required and so are written even at their defaults; PlantId has no
        /// fallback and reads null until it is set.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"plantId")]
        public string PlantId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"plantStatus")]
        public ProtoCHPlantStatus PlantStatus { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            // Chains both properties into the builder in field order.
            builder.Property(PlantId, nameof(PlantId))
                .Property(PlantStatus, nameof(PlantStatus));
        }
    }
}
