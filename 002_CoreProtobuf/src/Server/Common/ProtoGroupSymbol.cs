/*
 * Pairs a symbol id with an optional enabled flag in a protobuf-net message. SymbolId is always
 * written. Enabled reads false when absent, and ShouldSerializeEnabled tells whether false was
 * sent or the field was simply left out. Log prints the id and the flag together with that
 * presence result.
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
    [DebuggerDisplay("Enabled:{Enabled};SymbolId:{SymbolId}")]
    public class ProtoGroupSymbol : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        [ProtoMember(2, Name = @"enabled")]
        public bool Enabled
        {
            // Assigning false still makes the field present, so it is written as an explicit
            // false.
            get => __pbn__Enabled.GetValueOrDefault();
            set => __pbn__Enabled = value;
        }
        public bool ShouldSerializeEnabled() => __pbn__Enabled != null;
        public void ResetEnabled() => __pbn__Enabled = null;
        private bool? __pbn__Enabled;

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(SymbolId, nameof(SymbolId))
                .Property(Enabled, ShouldSerializeEnabled(), nameof(Enabled));
        }
    }
}
