/*
 * Pairs a trader with an equity threshold in a protobuf-net message of two required fields and
 * logs both fields through an IProtoLogBuilder.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Diagnostics;

namespace Core.Protobuf.JavaMirror.Messages
{
    [ProtoContract]
    [DebuggerDisplay("AccountSlEquityThreshold:{AccountSlEquityThreshold};Trader:{Trader}")]
    public class ProtoJMMirroringEquitySL : IExtensible, ILoggableProtoObject
    {
        [ProtoMember(1, Name = @"trader", IsRequired = true)]
        public ProtoJMTrader Trader { get; set; }
        /// <summary>
        /// This field is a required long, so it is always written, with 0 if it was never assigned.
        /// </summary>
        [ProtoMember(2, Name = @"accountSlEquityThreshold", IsRequired = true)]
        public long AccountSlEquityThreshold { get; set; }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        private IExtension __pbn__extensionData;

        /// <summary>
        /// Trader is handed to Property as one whole object rather than field by field.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
            => builder.Property(AccountSlEquityThreshold, nameof(AccountSlEquityThreshold))
                    .Property(Trader, nameof(Trader));
    }
}
