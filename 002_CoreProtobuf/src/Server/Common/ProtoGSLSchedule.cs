/*
 * Describes a named schedule of tiers, with an optional deletion flag, as a protobuf message that
 * ProtoGSLScheduleChangedEvent carries. ScheduleId and Name are required, IsDeleted is optional
 * with presence tracking, and Tiers is a repeated field of ProtoGSLScheduleTier.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    [ProtoContract()]
    [DebuggerDisplay("IsDeleted:{IsDeleted};Name:{Name};ScheduleId:{ScheduleId}")]
    public class ProtoGSLSchedule : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"scheduleId")]
        public long ScheduleId { get; set; }

        /// <summary>
        /// A plain auto-property with no fallback, so unlike the optional strings in these messages
        /// it reads null until it is assigned.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"name")]
        public string Name { get; set; }

        [ProtoMember(3, Name = @"isDeleted")]
        public bool IsDeleted
        {
            get => __pbn__IsDeleted.GetValueOrDefault();
            set => __pbn__IsDeleted = value;
        }
        public bool ShouldSerializeIsDeleted() => __pbn__IsDeleted != null;
        public void ResetIsDeleted() => __pbn__IsDeleted = null;
        private bool? __pbn__IsDeleted;

        /// <summary>
        /// Get-only and created empty, so tiers are added in place; Log writes them as a list after
        /// the scalar fields.
        /// </summary>
        [ProtoMember(4, Name = @"tiers")]
        public List<ProtoGSLScheduleTier> Tiers { get; } = new List<ProtoGSLScheduleTier>();

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(ScheduleId, nameof(ScheduleId))
                .Property(Name, nameof(Name))
                .Property(IsDeleted, ShouldSerializeIsDeleted(), nameof(IsDeleted))
                .ListProperty(Tiers, nameof(Tiers));
        }
    }
}
