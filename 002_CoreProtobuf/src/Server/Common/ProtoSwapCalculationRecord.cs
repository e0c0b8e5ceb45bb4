/*
 * Describes one swap record as a protobuf-net message with three required fields and one optional
 * rate. SwapRate uses a nullable backing field so that an absent rate is kept apart from 0. Log
 * sends the timestamp, the swap, the rate with its presence flag, and MoneyDigits to the log
 * builder.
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
    /// One swap charge on a position.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("MoneyDigits:{MoneyDigits};Swap:{Swap};SwapRate:{SwapRate};Timestamp:{Timestamp}")]
    public class ProtoSwapCalculationRecord : IExtensible, ILoggableProtoObject, IProtoMoneyDigits
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Timestamp, Swap and MoneyDigits are IsRequired, so protobuf-net writes them even when
        /// they are zero, and none of them has presence methods.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"timestamp")]
        public long Timestamp { get; set; }

        [ProtoMember(2, IsRequired = true, Name = @"swap")]
        public long Swap { get; set; }

        [ProtoMember(3, Name = @"swapRate")]
        public double SwapRate
        {
            get => __pbn__SwapRate.GetValueOrDefault();
            set => __pbn__SwapRate = value;
        }
        /// <summary>
        /// True only after SwapRate is assigned. An unset rate reads as 0 but is left out of the
        /// output.
        /// </summary>
        public bool ShouldSerializeSwapRate() => __pbn__SwapRate != null;
        public void ResetSwapRate() => __pbn__SwapRate = null;
        private double? __pbn__SwapRate;

        [ProtoMember(4, IsRequired = true, Name = @"moneyDigits")]
        public uint MoneyDigits { get; set; }

        public void Log(IProtoLogBuilder builder)
        {
            builder.TimestampProperty(Timestamp, nameof(Timestamp))
                .Property(Swap, nameof(Swap))
                .Property(SwapRate, ShouldSerializeSwapRate(), nameof(SwapRate))
                .Property(MoneyDigits, nameof(MoneyDigits));
        }
    }
}
