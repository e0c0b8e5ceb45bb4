/*
 * Describes a range of longs with two optional ends. Each end is held in a nullable field, so an
 * absent end can be told apart from one set to 0. Log passes each end together with its presence
 * flag.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    /// <summary>
    /// An inclusive range of long integers; an absent end is open.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("From:{From};To:{To}")]
    public class ProtoLongRange : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"from")]
        public long From
        {
            // Absent reads as 0, so From 0 and an open start look the same here. For example, with
            // only To set to 10, From reads 0 but ShouldSerializeFrom() is false, meaning
            // everything up to and including 10.
            get => __pbn__From.GetValueOrDefault();
            set => __pbn__From = value;
        }
        /// <summary>
        /// Check this before trusting From, since the getter hides absence.
        /// </summary>
        public bool ShouldSerializeFrom() => __pbn__From != null;
        public void ResetFrom() => __pbn__From = null;
        private long? __pbn__From;

        [ProtoMember(2, Name = @"to")]
        public long To
        {
            get => __pbn__To.GetValueOrDefault();
            set => __pbn__To = value;
        }
        /// <summary>
        /// ResetTo opens the upper end again after it was set.
        /// </summary>
        public bool ShouldSerializeTo() => __pbn__To != null;
        public void ResetTo() => __pbn__To = null;
        private long? __pbn__To;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(From, ShouldSerializeFrom(), nameof(From))
                .Property(To, ShouldSerializeTo(), nameof(To));
        }
    }
}
