/*
 * Groups the tiers of one leverage scheme under a required LeverageId; Log records the id and the
 * tier list.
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
    [DebuggerDisplay("LeverageId:{LeverageId}")]
    public class ProtoDynamicLeverage : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"leverageId")]
        public long LeverageId { get; set; }

        [ProtoMember(2, Name = @"tiers")]
        public List<ProtoDynamicLeverageTier> Tiers { get; } = new List<ProtoDynamicLeverageTier>();

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(LeverageId, nameof(LeverageId))
                .ListProperty(Tiers, nameof(Tiers));
        }
    }
}
