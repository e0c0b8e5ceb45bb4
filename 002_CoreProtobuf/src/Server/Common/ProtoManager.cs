/*
 * Carries a manager record as a protobuf-net message: two required numeric fields, written even
 * when 0, and an optional name, and Log writes the same fields into a log builder. Name keeps a
 * nullable backing string, so an unset name reads as empty but is left off the wire, and ResetName
 * returns it to that state.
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
    [DebuggerDisplay("Login:{Login};ManagerId:{ManagerId};Name:{Name}")]
    public class ProtoManager : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"managerId")]
        public long ManagerId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"login")]
        public long Login { get; set; }

        [ProtoMember(3, Name = @"name")]
        [DefaultValue("")]
        public string Name
        {
            // An unset name reads as empty here; only ShouldSerializeName tells it apart from an
            // explicit empty name.
            get => __pbn__Name ?? "";
            set => __pbn__Name = value;
        }
        public bool ShouldSerializeName() => __pbn__Name != null;
        public void ResetName() => __pbn__Name = null;
        private string __pbn__Name;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(ManagerId, nameof(ManagerId))
                .Property(Login, nameof(Login))
                .Property(Name, ShouldSerializeName(), nameof(Name));
        }
    }
}
