/*
 * Pairs a required Name with an optional Value as one extra entry attached to a request. An unset
 * Value falls back to an empty string, and Log passes whether it was set.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common
{
    /// <summary>
    /// A named value sent with an order for reporting, such as the screen it came from.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Name:{Name};Value:{Value}")]
    public class ProtoAdditionalChannel : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required and without a fallback, unlike Value, so the getter returns whatever was
        /// assigned, null included.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"name")]
        public string Name { get; set; }

        [ProtoMember(2, Name = @"value")]
        [DefaultValue("")]
        public string Value
        {
            // Never returns null; an unset Value reads as an empty string, the same as its
            // DefaultValue.
            get => __pbn__Value ?? "";
            set => __pbn__Value = value;
        }
        /// <summary>
        /// Tells an unset Value apart from an empty string that was really sent.
        /// </summary>
        public bool ShouldSerializeValue() => __pbn__Value != null;
        public void ResetValue() => __pbn__Value = null;
        private string __pbn__Value;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Name, nameof(Name))
                .Property(Value, ShouldSerializeValue(), nameof(Value));
        }
    }
}
