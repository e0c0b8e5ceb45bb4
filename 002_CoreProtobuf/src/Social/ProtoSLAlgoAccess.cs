/*
 * Pairs one algorithm id with the kind of access granted for it. Both fields are required and
 * always written, so Log reports them without presence flags. It has no type code of its own and
 * is carried in lists such as ProtoSLAlgoAccessChangeEvent.Access.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Social
{
    [ProtoContract()]
    [DebuggerDisplay("AccessType:{AccessType};AlgorithmId:{AlgorithmId}")]
    public class ProtoSLAlgoAccess : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"algorithmId")]
        public long AlgorithmId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"accessType")]
        public ProtoSLAlgoAccessType AccessType { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(AlgorithmId, nameof(AlgorithmId))
                .Property(AccessType, nameof(AccessType));
        }
    }
}
