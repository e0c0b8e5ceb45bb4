/*
 * Defines protobuf-net message contracts for list requests and responses: traders, introducing
 * brokers, manager symbols, managers, positions and pending orders, each tagged with a
 * ProtoCSPayloadType value. Every class keeps its payload type in a nullable field. The getter
 * falls back to the class's own enum value, and protobuf-net writes field 1 only when a caller has
 * set it explicitly. The value is also exposed as a uint through IHasPayloadType for code that
 * works with the raw number. Requests carry timestamps, flags or a trader id, and responses carry
 * lists, several with a required hasMore flag. Every class keeps unread fields in an extension
 * object and writes its data fields to an IProtoLogBuilder through Log.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Interfaces;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;
using System.ComponentModel;

namespace Core.Protobuf.Server.Common
{
    #region ProtoTraderListRes
    /// <summary>
    /// Response holding a list of ProtoTrader items and a required hasMore flag; field 2 is the
    /// list and field 3 the flag, so tag numbers do not follow declaration order.
    /// </summary>
    [ProtoContract]
    public class ProtoTraderListRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        /// <summary>
        /// Holds fields from the wire that this contract does not declare, so they survive a
        /// read-and-write round trip; it stays null until GetExtensionObject is asked to create it.
        /// </summary>
        private IExtension __pbn__extensionData;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_TRADER_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            // An unset backing field reads as this class's own payload type, so a freshly
            // constructed message already reports PROTO_TRADER_LIST_RES without anyone assigning
            // it.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_TRADER_LIST_RES;
            set => __pbn__PayloadType = value;
        }

        /// <summary>
        /// protobuf-net calls this by naming convention before writing field 1; returning false
        /// while the backing field is null keeps an unassigned payload type off the wire.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        /// <summary>
        /// Clearing the backing field puts the property back on its fallback value and stops field
        /// 1 from being written again.
        /// </summary>
        public void ResetPayloadType() => __pbn__PayloadType = null;

        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// IsRequired makes protobuf-net write this field even when it is false, so the receiver
        /// always gets an explicit value rather than an absent field.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"hasMore")]
        public bool HasMore { get; set; }

        /// <summary>
        /// Delegates to the library helper, which creates the extension store on first use only
        /// when createIfMissing is true and otherwise may return null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// The list is created once and never replaced; the property has no setter, so
        /// deserialization appends items to this instance and callers never see a null list.
        /// </summary>
        private readonly List<ProtoTrader> _Trader = new();
        [ProtoMember(2, Name = @"trader")]
        public List<ProtoTrader> Trader => _Trader;

        /// <summary>
        /// Explicit interface member that casts the enum to uint, giving code that works through
        /// IHasPayloadType the numeric type without knowing this class.
        /// </summary>
        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Writes the flag first and then the list; PayloadType is left out of the log.
        /// </summary>
        public void Log(IProtoLogBuilder protoLogger)
        {
            protoLogger
                .Property(HasMore, nameof(HasMore))
                .ListProperty(Trader, nameof(Trader));
        }
    }
    #endregion
    #region ProtoIntroducingBrokerListReq
    /// <summary>
    /// Request with a required from/to timestamp pair; both fields are written even when zero
    /// because of IsRequired.
    /// </summary>
    [ProtoContract]
    [System.Diagnostics.DebuggerDisplay("FromTimestamp:{FromTimestamp};PayloadType:{PayloadType};ToTimestamp:{ToTimestamp}")]
    public class ProtoIntroducingBrokerListReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_INTRODUCING_BROKER_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_INTRODUCING_BROKER_LIST_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// A plain long rather than a nullable backing field, so there is no presence check. A
        /// value of 0 is serialized like any other number.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"fromTimestamp")]
        public long FromTimestamp { get; set; }

        [ProtoMember(3, IsRequired = true, Name = @"toTimestamp")]
        public long ToTimestamp { get; set; }

        /// <summary>
        /// Uses TimestampProperty rather than Property for both bounds, so the builder can format
        /// them as timestamps instead of raw longs.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder
                .TimestampProperty(FromTimestamp, nameof(FromTimestamp))
                .TimestampProperty(ToTimestamp, nameof(ToTimestamp));
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
    #endregion
    #region ProtoIntroducingBrokerListRes
    /// <summary>
    /// Response whose introducingBroker list holds the same ProtoTrader element type as the trader
    /// list response, with hasMore again on tag 3 and the list on tag 2.
    /// </summary>
    [ProtoContract]
    [System.Diagnostics.DebuggerDisplay("HasMore:{HasMore};IntroducingBroker:{IntroducingBroker};PayloadType:{PayloadType}")]
    public class ProtoIntroducingBrokerListRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_INTRODUCING_BROKER_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_INTRODUCING_BROKER_LIST_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        private ProtoCSPayloadType? __pbn__PayloadType;

        [ProtoMember(3, IsRequired = true, Name = @"hasMore")]
        public bool HasMore { get; set; }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Read-only list field kept alive for the object's lifetime so protobuf-net can fill it in
        /// place during deserialization.
        /// </summary>
        private readonly List<ProtoTrader> _IntroducingBroker = new();

        [ProtoMember(2, Name = @"introducingBroker")]
        public List<ProtoTrader> IntroducingBroker => _IntroducingBroker;

        /// <summary>
        /// Mirrors the trader list response's logging: the flag first, then the list.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder
                .Property(HasMore, nameof(HasMore))
                .ListProperty(IntroducingBroker, nameof(IntroducingBroker));
        }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
    #endregion
    #region ProtoManagerSymbolListReq
    /// <summary>
    /// Request carrying a single optional strategySymbols flag beside the payload type.
    /// </summary>
    [ProtoContract]
    [System.Diagnostics.DebuggerDisplay("PayloadType:{PayloadType};StrategySymbols:{StrategySymbols}")]
    public class ProtoManagerSymbolListReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_MANAGER_SYMBOL_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_MANAGER_SYMBOL_LIST_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(2, Name = @"strategySymbols")]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool StrategySymbols
        {
            // Unset reads as false, the same value named in the DefaultValue attribute, so a
            // reader cannot tell unset from false through this getter alone;
            // ShouldSerializeStrategySymbols makes that distinction.
            get => __pbn__StrategySymbols ?? default;
            set => __pbn__StrategySymbols = value;
        }

        /// <summary>
        /// For example, after StrategySymbols = false the backing field holds false, this returns
        /// true and field 2 is written with false; after ResetStrategySymbols it returns false and
        /// nothing is written.
        /// </summary>
        public bool ShouldSerializeStrategySymbols() => __pbn__StrategySymbols != null;

        public void ResetStrategySymbols() => __pbn__StrategySymbols = null;

        private bool? __pbn__StrategySymbols;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Passes the presence flag along with the value, so the builder receives whether the flag
        /// was actually set as well as its value.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
            => builder.Property(StrategySymbols, ShouldSerializeStrategySymbols(), nameof(StrategySymbols));

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
    #endregion
    #region ProtoManagerSymbolListRes
    /// <summary>
    /// Response with two independent repeated fields, current symbols on tag 2 and archived symbols
    /// on tag 3, and no hasMore flag.
    /// </summary>
    [ProtoContract]
    public class ProtoManagerSymbolListRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_MANAGER_SYMBOL_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_MANAGER_SYMBOL_LIST_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        private ProtoCSPayloadType? __pbn__PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Like every list in these contracts it has no setter; clear or add to it rather than
        /// assigning a new list.
        /// </summary>
        private readonly List<ProtoManagerSymbol> _Symbol = new();
        [ProtoMember(2, Name = @"symbol")]
        public List<ProtoManagerSymbol> Symbol => _Symbol;

        /// <summary>
        /// Separate list with its own element type; an empty list writes no tag 3 entries at all.
        /// </summary>
        private readonly List<ProtoArchivedSymbol> _ArchivedSymbol = new();
        [ProtoMember(3, Name = @"archivedSymbol")]
        public List<ProtoArchivedSymbol> ArchivedSymbol => _ArchivedSymbol;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Logs both lists in tag order and omits PayloadType.
        /// </summary>
        public void Log(IProtoLogBuilder protoLogger)
        {
            protoLogger
                .ListProperty(Symbol, nameof(Symbol))
                .ListProperty(ArchivedSymbol, nameof(ArchivedSymbol));
        }
    }
    #endregion
    #region ProtoCSv1ManagerSymbolListReq
    /// <summary>
    /// Request whose payload type is PROTO_CS_V1_SYMBOL_LIST_REQ. Unlike the other timestamp
    /// requests here, its fromTimestamp is optional rather than required.
    /// </summary>
    [ProtoContract]
    [System.Diagnostics.DebuggerDisplay("FromTimestamp:{FromTimestamp};PayloadType:{PayloadType}")]
    public class ProtoCSv1ManagerSymbolListReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_CS_V1_SYMBOL_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            // Fallback when no payload type was assigned or read from the wire.
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_CS_V1_SYMBOL_LIST_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(2, Name = @"fromTimestamp")]
        public long FromTimestamp
        {
            // An absent fromTimestamp reads as 0; check ShouldSerializeFromTimestamp to tell an
            // explicit 0 from an unset field.
            get => __pbn__FromTimestamp ?? default;
            set => __pbn__FromTimestamp = value;
        }

        public bool ShouldSerializeFromTimestamp() => __pbn__FromTimestamp != null;

        public void ResetFromTimestamp() => __pbn__FromTimestamp = null;

        private long? __pbn__FromTimestamp;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Sends the presence flag with the value, so the log can show whether fromTimestamp was
        /// set or only defaulted to 0.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
            => builder.TimestampProperty(FromTimestamp, ShouldSerializeFromTimestamp(), nameof(FromTimestamp));

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
    #endregion
    #region ProtoCSv1ManagerSymbolListRes
    /// <summary>
    /// Response pairing a required hasMore flag with a list of ProtoManagerSymbol, the same element
    /// type the manager symbol list response uses.
    /// </summary>
    [ProtoContract]
    [System.Diagnostics.DebuggerDisplay("HasMore:{HasMore};PayloadType:{PayloadType};Symbol:{Symbol}")]
    public class ProtoCSv1ManagerSymbolListRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_CS_V1_SYMBOL_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_CS_V1_SYMBOL_LIST_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary>
        /// Declared before the list although its tag is 3; the tag, not the member order, fixes
        /// where it sits in the protobuf encoding.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"hasMore")]
        public bool HasMore { get; set; }

        private readonly List<ProtoManagerSymbol> _Symbol = new();
        [ProtoMember(2, Name = @"symbol")]
        public List<ProtoManagerSymbol> Symbol => _Symbol;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder
                .Property(HasMore, nameof(HasMore))
                .ListProperty(Symbol, nameof(Symbol));
        }

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
    #endregion
    #region ProtoManagerListReq
    /// <summary>
    /// Request with one optional returnTemplate flag.
    /// </summary>
    [ProtoContract]
    [System.Diagnostics.DebuggerDisplay("PayloadType:{PayloadType};ReturnTemplate:{ReturnTemplate}")]
    public class ProtoManagerListReq : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_MANAGER_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_MANAGER_LIST_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(2, Name = @"returnTemplate")]
        public bool ReturnTemplate
        {
            // Reads as false when unset; the DefaultValue attribute is absent here, and the
            // ShouldSerialize check alone decides whether tag 2 is written.
            get => __pbn__ReturnTemplate ?? default;
            set => __pbn__ReturnTemplate = value;
        }

        public bool ShouldSerializeReturnTemplate() => __pbn__ReturnTemplate != null;

        public void ResetReturnTemplate() => __pbn__ReturnTemplate = null;

        private bool? __pbn__ReturnTemplate;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Logs the flag together with its presence, as the strategySymbols request does.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
            => builder.Property(ReturnTemplate, ShouldSerializeReturnTemplate(), nameof(ReturnTemplate));

        uint IHasPayloadType.PayloadType => (uint)PayloadType;
    }
    #endregion
    #region ProtoManagerListRes
    /// <summary>
    /// Response with a single list of ProtoManager items on tag 2.
    /// </summary>
    [ProtoContract]
    public class ProtoManagerListRes : IExtensible, IHasPayloadType, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_MANAGER_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_MANAGER_LIST_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        private ProtoCSPayloadType? __pbn__PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Fixed list instance filled in place during deserialization and never null.
        /// </summary>
        private readonly List<ProtoManager> _Manager = new();
        [ProtoMember(2, Name = @"manager")]
        public List<ProtoManager> Manager => _Manager;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(IProtoLogBuilder protoLogger)
        {
            protoLogger
                 .ListProperty(Manager, nameof(Manager));
        }
    }
    #endregion
    #region ProtoPositionListReq
    /// <summary>
    /// Per-trader request implementing IProtoPerTraderListRequest, with an optional trader id and a
    /// required timestamp range on tags 3 and 4.
    /// </summary>
    [ProtoContract()]
    public class ProtoPositionListReq : IExtensible, IHasPayloadType, IProtoPerTraderListRequest, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_POSITION_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_POSITION_LIST_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(2, Name = @"traderId")]
        public long TraderId
        {
            // For example, a message with no traderId reads 0 here and ShouldSerializeTraderId
            // returns false; setting TraderId = 0 also reads 0, but then returns true and writes
            // tag 2 with value 0.
            get => __pbn__TraderId ?? default;
            set => __pbn__TraderId = value;
        }

        /// <summary>
        /// Presence check used both by protobuf-net when writing and by Log when reporting the
        /// trader id.
        /// </summary>
        public bool ShouldSerializeTraderId() => __pbn__TraderId != null;

        public void ResetTraderId() => __pbn__TraderId = null;

        private long? __pbn__TraderId;

        /// <summary>
        /// Required, so the value is always written, including 0; there is no ShouldSerialize or
        /// Reset pair for it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"fromTimestamp", IsRequired = true)]
        public long FromTimestamp { get; set; }


        [global::ProtoBuf.ProtoMember(4, Name = @"toTimestamp", IsRequired = true)]
        public long ToTimestamp { get; set; }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Logs the trader id with its presence flag first, then both bounds as timestamps.
        /// </summary>
        public void Log(IProtoLogBuilder protoLogger)
        {
            protoLogger
                .Property(TraderId, ShouldSerializeTraderId(), nameof(TraderId))
                .TimestampProperty(FromTimestamp, nameof(FromTimestamp))
                .TimestampProperty(ToTimestamp, nameof(ToTimestamp));
        }
    }
    #endregion
    #region ProtoPositionListRes
    /// <summary>
    /// Response carrying the trader id, a position list on tag 3 and a required hasMore flag on tag
    /// 4.
    /// </summary>
    [ProtoContract]
    [System.Diagnostics.DebuggerDisplay("HasMore:{HasMore};PayloadType:{PayloadType};Position:{Position};TraderId:{TraderId}")]
    public class ProtoPositionListRes : IExtensible, ILoggableProtoObject, IHasPayloadType
    {
        private IExtension __pbn__extensionData;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_POSITION_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_POSITION_LIST_RES;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(2, Name = @"traderId")]
        public long TraderId
        {
            get => __pbn__TraderId ?? default;
            set => __pbn__TraderId = value;
        }

        public bool ShouldSerializeTraderId() => __pbn__TraderId != null;

        public void ResetTraderId() => __pbn__TraderId = null;

        private long? __pbn__TraderId;

        /// <summary>
        /// Tag 4 here, unlike the other responses where hasMore uses tag 3, because tag 3 is taken
        /// by the position list.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"hasMore")]
        public bool HasMore { get; set; }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private readonly List<ProtoPosition> _Position = new();
        [ProtoMember(3, Name = @"position")]
        public List<ProtoPosition> Position => _Position;

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Logs the flag, the list, then the trader id with its presence flag, which is not tag
        /// order.
        /// </summary>
        void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        {
            builder
                .Property(HasMore, nameof(HasMore))
                .ListProperty(Position, nameof(Position))
                .Property(TraderId, ShouldSerializeTraderId(), nameof(TraderId));
        }
    }
    #endregion
    #region ProtoPendingOrderListReq
    /// <summary>
    /// Per-trader pending order request with the same field layout as the position list request:
    /// optional trader id on tag 2, required timestamps on tags 3 and 4.
    /// </summary>
    [ProtoContract()]
    public class ProtoPendingOrderListReq : IExtensible, IHasPayloadType, IProtoPerTraderListRequest, ILoggableProtoObject
    {
        private IExtension __pbn__extensionData;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCSPayloadType.PROTO_PENDING_ORDER_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCSPayloadType.PROTO_PENDING_ORDER_LIST_REQ;
            set => __pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;

        public void ResetPayloadType() => __pbn__PayloadType = null;

        private ProtoCSPayloadType? __pbn__PayloadType;

        /// <summary> 
        /// [PBN-GENERATED]  
        /// </summary>  
        [global::ProtoBuf.ProtoMember(2, Name = @"traderId")]
        public long TraderId
        {
            get => __pbn__TraderId ?? default;
            set => __pbn__TraderId = value;
        }

        public bool ShouldSerializeTraderId() => __pbn__TraderId != null;

        public void ResetTraderId() => __pbn__TraderId = null;

        private long? __pbn__TraderId;

        /// <summary>
        /// Required bound: written even when zero, read as 0 if a peer leaves it out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"fromTimestamp", IsRequired = true)]
        public long FromTimestamp { get; set; }


        [global::ProtoBuf.ProtoMember(4, Name = @"toTimestamp", IsRequired = true)]
        public long ToTimestamp { get; set; }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        uint IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Same fields as the position request's Log but in a different order: timestamps first,
        /// then the trader id with its presence flag.
        /// </summary>
        public void Log(IProtoLogBuilder protoLogger)
        {
            protoLogger
                .TimestampProperty(FromTimestamp, nameof(FromTimestamp))
                .TimestampProperty(ToTimestamp, nameof(ToTimestamp))
                .Property(TraderId, ShouldSerializeTraderId(), nameof(TraderId));
        }
    }
    #endregion
}
