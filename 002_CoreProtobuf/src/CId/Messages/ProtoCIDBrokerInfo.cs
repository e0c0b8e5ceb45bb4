/*
 * Carries a broker's name and an optional display name as a protobuf-net contract and logs both.
 * BrokerName is required and reads null until set, while DisplayName falls back to an empty string
 * and its ShouldSerialize method tells whether it was set.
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
    [DebuggerDisplay("BrokerName:{BrokerName};DisplayName:{DisplayName}")]
    public class ProtoCIDBrokerInfo : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"brokerName")]
        public string BrokerName { get; set; }

        [ProtoMember(2, Name = @"displayName")]
        [DefaultValue("")]
        public string DisplayName
        {
            get => __pbn__DisplayName ?? "";
            set => __pbn__DisplayName = value;
        }
        public bool ShouldSerializeDisplayName() => __pbn__DisplayName != null;
        public void ResetDisplayName() => __pbn__DisplayName = null;
        private string __pbn__DisplayName;

        /// <summary>
        /// DisplayName goes to the builder with its presence flag, so an unset name can be told
        /// apart from an explicitly empty one.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(BrokerName, nameof(BrokerName))
                .Property(DisplayName, ShouldSerializeDisplayName(), nameof(DisplayName));
        }
    }
}
