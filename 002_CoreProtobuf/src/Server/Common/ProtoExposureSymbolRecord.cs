/*
 * Carries one symbol's buy and sell volume as a protobuf message, so exposure can be reported per
 * symbol. All three fields are required plain properties, so they are always written, zero
 * included. Log writes them in field order without presence flags.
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
    [DebuggerDisplay("BuyVolume:{BuyVolume};SellVolume:{SellVolume};SymbolId:{SymbolId}")]
    public class ProtoExposureSymbolRecord : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Holds fields this contract does not know, so a message that is read and then written
        /// again keeps them.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, IsRequired = true, Name = @"symbolId")]
        public long SymbolId { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"buyVolume")]
        public long BuyVolume { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"sellVolume")]
        public long SellVolume { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(SymbolId, nameof(SymbolId))
                .Property(BuyVolume, nameof(BuyVolume))
                .Property(SellVolume, nameof(SellVolume));
        }
    }
}
