/*
 * Describes a file attached to a chat message and is referenced by ProtoCIDMessage.Attachment. Id
 * is required and always written. Name and Size keep nullable backing fields, so an absent value
 * can be told apart from an empty name or a zero size.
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
    /// A file attached to a chat message.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Id:{Id};Name:{Name};Size:{Size}")]
    public class ProtoCIDMessageAttachment : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"id")]
        public long Id { get; set; }

        [ProtoMember(2, Name = @"name")]
        [DefaultValue("")]
        public string Name
        {
            get => __pbn__Name ?? "";
            set => __pbn__Name = value;
        }
        public bool ShouldSerializeName() => __pbn__Name != null;
        public void ResetName() => __pbn__Name = null;
        private string __pbn__Name;

        [ProtoMember(3, Name = @"size")]
        public long Size
        {
            // A missing size decodes as 0. Check ShouldSerializeSize to tell that case from a file
            // whose size really is zero.
            get => __pbn__Size.GetValueOrDefault();
            set => __pbn__Size = value;
        }
        public bool ShouldSerializeSize() => __pbn__Size != null;
        public void ResetSize() => __pbn__Size = null;
        private long? __pbn__Size;

        public void Log(IProtoLogBuilder builder)
        {
            // The presence flags travel with Name and Size, so the builder learns whether each one
            // was set and not only its fallback value.
            builder.Property(Id, nameof(Id))
                .Property(Name, ShouldSerializeName(), nameof(Name))
                .Property(Size, ShouldSerializeSize(), nameof(Size));
        }
    }
}
