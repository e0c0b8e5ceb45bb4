/*
 * A price alert for one account and symbol, nested in other messages. The account id, symbol name
 * and price are required. The id, text, show flag, quote type and condition type are optional,
 * each backed by a nullable field whose getter supplies a default. Log hands every optional value
 * to the builder together with its ShouldSerialize result, so defaults that were never sent can be
 * told apart from values that were set.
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
    /// A price alert of an account on one symbol.
    /// </summary>
    [ProtoContract()]
    [DebuggerDisplay("AlertMessage:{AlertMessage};CtidTraderAccountId:{CtidTraderAccountId};Id:{Id};Price:{Price};ShowAlert:{ShowAlert};SymbolName:{SymbolName};QuoteType:{QuoteType};ConditionType:{ConditionType}")]
    public class ProtoCHPriceAlert : IExtensible, ILoggableProtoObject
    {
        /// <summary>
        /// Stores fields this class does not map so that re-serializing the alert keeps them.
        /// </summary>
        private IExtension __pbn__extensionData;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = @"id")]
        public long Id
        {
            // Reads 0 when unset. ShouldSerializeId distinguishes an alert that carries no id from
            // one whose id is 0.
            get => __pbn__Id.GetValueOrDefault();
            set => __pbn__Id = value;
        }
        public bool ShouldSerializeId() => __pbn__Id != null;
        public void ResetId() => __pbn__Id = null;
        private long? __pbn__Id;

        [ProtoMember(2, IsRequired = true, Name = @"ctidTraderAccountId")]
        public long CtidTraderAccountId { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"symbolName")]
        public string SymbolName { get; set; }

        /// <summary>
        /// A required double, written even when it is 0.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"price")]
        public double Price { get; set; }

        [ProtoMember(5, Name = @"alertMessage")]
        [DefaultValue("")]
        public string AlertMessage
        {
            // Returns "" when the field is absent. Assigning null clears the field, just as
            // ResetAlertMessage does.
            get => __pbn__AlertMessage ?? "";
            set => __pbn__AlertMessage = value;
        }
        public bool ShouldSerializeAlertMessage() => __pbn__AlertMessage != null;
        public void ResetAlertMessage() => __pbn__AlertMessage = null;
        private string __pbn__AlertMessage;

        [ProtoMember(6, Name = @"showAlert")]
        public bool ShowAlert
        {
            // False while unset. After any assignment, false included, field 6 is written.
            get => __pbn__ShowAlert.GetValueOrDefault();
            set => __pbn__ShowAlert = value;
        }
        public bool ShouldSerializeShowAlert() => __pbn__ShowAlert != null;
        public void ResetShowAlert() => __pbn__ShowAlert = null;
        private bool? __pbn__ShowAlert;

        [ProtoMember(7, Name = @"quoteType")]
        [DefaultValue(ProtoCHPriceAlertQuoteType.BID)]
        public ProtoCHPriceAlertQuoteType QuoteType
        {
            // If field 7 is missing on read, this returns BID and ShouldSerializeQuoteType stays
            // false, so writing the alert out again still omits field 7. Setting BID explicitly
            // makes the field appear.
            get => __pbn__QuoteType ?? ProtoCHPriceAlertQuoteType.BID;
            set => __pbn__QuoteType = value;
        }
        public bool ShouldSerializeQuoteType() => __pbn__QuoteType != null;
        public void ResetQuoteType() => __pbn__QuoteType = null;
        private ProtoCHPriceAlertQuoteType? __pbn__QuoteType;

        [ProtoMember(8, Name = @"conditionType")]
        [DefaultValue(ProtoCHPriceAlertConditionType.GREATER_OR_EQUAL)]
        public ProtoCHPriceAlertConditionType ConditionType
        {
            // An unset field gives GREATER_OR_EQUAL, and it follows the same presence rule as
            // QuoteType.
            get => __pbn__ConditionType ?? ProtoCHPriceAlertConditionType.GREATER_OR_EQUAL;
            set => __pbn__ConditionType = value;
        }
        public bool ShouldSerializeConditionType() => __pbn__ConditionType != null;
        public void ResetConditionType() => __pbn__ConditionType = null;
        private ProtoCHPriceAlertConditionType? __pbn__ConditionType;

        /// <summary>
        /// Required fields are logged without flags. Each optional field carries its
        /// ShouldSerialize result, so an unset QuoteType is reported as not present rather than as
        /// BID.
        /// </summary>
        public void Log(IProtoLogBuilder builder)
        {
            builder.Property(Id, ShouldSerializeId(), nameof(Id))
                .Property(CtidTraderAccountId, nameof(CtidTraderAccountId))
                .Property(SymbolName, nameof(SymbolName))
                .Property(Price, nameof(Price))
                .Property(AlertMessage, ShouldSerializeAlertMessage(), nameof(AlertMessage))
                .Property(ShowAlert, ShouldSerializeShowAlert(), nameof(ShowAlert))
                .Property(QuoteType, ShouldSerializeQuoteType(), nameof(QuoteType))
                .Property(ConditionType, ShouldSerializeConditionType(), nameof(ConditionType));
        }
    }
}
