/*
 * One dated sample of a provider's equity and balance. Timestamp and Equity are always written.
 * Balance, MinEquity and MaxEquity are optional with nullable backing, so missing values read as 0
 * but can still be detected. Log writes the timestamp first through TimestampProperty, then the
 * money figures with their set flags.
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
    /// Equity and balance of a strategy provider on one day, in cents of the deposit currency.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("Balance:{Balance};Equity:{Equity};MaxEquity:{MaxEquity};MinEquity:{MinEquity};Timestamp:{Timestamp}")]
    public class ProtoJMFinancialHistoryEntry : IExtensible, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Required, so it is written even when 0, and logged without a set flag.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"timestamp")]
        public long Timestamp { get; set; }

        /// <summary>
        /// Required and in cents: 123456 means 1234.56 of the deposit currency.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"equity")]
        public long Equity { get; set; }

        [ProtoMember(3, Name = @"balance")]
        public long Balance
        {
            get => __pbn__Balance.GetValueOrDefault();
            set => __pbn__Balance = value;
        }
        public bool ShouldSerializeBalance() => __pbn__Balance != null;
        public void ResetBalance() => __pbn__Balance = null;
        /// <summary>
        /// A missing balance reads as 0. Check ShouldSerializeBalance before treating 0 as a real
        /// balance.
        /// </summary>
        private long? __pbn__Balance;

        [ProtoMember(4, Name = @"minEquity")]
        public long MinEquity
        {
            get => __pbn__MinEquity.GetValueOrDefault();
            set => __pbn__MinEquity = value;
        }
        public bool ShouldSerializeMinEquity() => __pbn__MinEquity != null;
        public void ResetMinEquity() => __pbn__MinEquity = null;
        /// <summary>
        /// Unset looks like a real low of 0 through the getter. ShouldSerializeMinEquity tells the
        /// two apart.
        /// </summary>
        private long? __pbn__MinEquity;

        [ProtoMember(5, Name = @"maxEquity")]
        public long MaxEquity
        {
            get => __pbn__MaxEquity.GetValueOrDefault();
            set => __pbn__MaxEquity = value;
        }
        public bool ShouldSerializeMaxEquity() => __pbn__MaxEquity != null;
        public void ResetMaxEquity() => __pbn__MaxEquity = null;
        /// <summary>
        /// Same pattern as MinEquity: an absent high reads as 0.
        /// </summary>
        private long? __pbn__MaxEquity;

        /// <summary>
        /// Each optional field passes its set flag, so the builder receives presence along with the
        /// value.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.TimestampProperty(Timestamp, nameof(Timestamp))
                .Property(Equity, nameof(Equity))
                .Property(Balance, ShouldSerializeBalance(), nameof(Balance))
                .Property(MinEquity, ShouldSerializeMinEquity(), nameof(MinEquity))
                .Property(MaxEquity, ShouldSerializeMaxEquity(), nameof(MaxEquity));
        }
    }
}
