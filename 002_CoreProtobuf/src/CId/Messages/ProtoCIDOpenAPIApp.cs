/*
 * Describes an Open API application by its id, name and status. All three fields are required, so
 * each is written on every serialization, and Log records them in tag order.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    [ProtoContract()]
    [DebuggerDisplay("Id:{Id};Name:{Name};Status:{Status}")]
    public class ProtoCIDOpenAPIApp : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"id")]
        public long Id { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"name")]
        public string Name { get; set; }

        /// <summary>
        /// Zero is OA_CLIENT_STATUS_SUBMITTED, so a new instance reports submitted until Status is
        /// assigned.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"status")]
        public ProtoCIDOAClientStatus Status { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Id, nameof(Id))
                .Property(Name, nameof(Name))
                .Property(Status, nameof(Status));
        }
    }
}
