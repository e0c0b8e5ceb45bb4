/*
 * Defines protobuf-net message contracts for server traffic: closing a position by manager,
 * evicting a trader, reading, updating and announcing per-symbol price filter settings, proxy
 * connect, disconnect and listing, and trader logon and logout. Each class carries payloadType at
 * tag 1, whose getter falls back to a class-specific ProtoCSPayloadType constant, and exposes that
 * value as a uint through IHasPayloadType, so code holding only the interface still gets the
 * message's numeric type. Optional scalar fields keep a nullable backing field, with
 * ShouldSerialize and Reset methods that protobuf-net uses to decide presence, while required
 * fields are plain properties. Classes implementing ILoggableProtoObject pass their fields to an
 * IProtoLogBuilder, giving optional fields their presence flag.
 */
namespace Core.Protobuf.Server.Common {
    using ProtoBuf;
    
    
    /// <summary>
    /// Close-position request: tags 2 to 4 are required and always written, tags 5 to 9 are
    /// optional and written only after being assigned.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    [System.Diagnostics.DebuggerDisplay(@"Channel:{Channel};Comment:{Comment};InnerMirroringFee:{InnerMirroringFee};MirroringCommissionRate:{MirroringCommissionRate};PayloadType:{PayloadType};PositionId:{PositionId};RobotName:{RobotName};TraderId:{TraderId};Volume:{Volume}")]
    public class ProtoManagerClosePositionReq : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.ILoggableProtoObject, global::Core.Protobuf.Common.IHasPayloadType
    {
        /// <summary>
        /// Holds fields read from the wire that match no ProtoMember tag here, so they are kept
        /// instead of dropped; stays null until the library asks for it to be created.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Passes the field by ref so Extensible.GetExtensionObject can create the object and store
        /// it here when createIfMissing is true; with false it may return null while nothing has
        /// been stored.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        
        /// <summary>
        /// The DefaultValueAttribute repeats the getter's fallback constant, so the declared
        /// default and the value read from an unset field agree.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, Name="payloadType")]
        [global::System.ComponentModel.DefaultValueAttribute(ProtoCSPayloadType.PROTO_MANAGER_CLOSE_POSITION_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            // A new instance reads PROTO_MANAGER_CLOSE_POSITION_REQ here even though the backing
            // field is null; because ShouldSerializePayloadType is then false, tag 1 is left off
            // the wire and a reader using this class gets the same constant through the same
            // fallback.
            get { return this.__pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_MANAGER_CLOSE_POSITION_REQ); }
            // Any assignment, including the default constant itself, makes the field present, so
            // it is written from then on.
            set { this.__pbn__PayloadType = value; }
        }
        /// <summary>
        /// protobuf-net calls this by naming convention before writing tag 1: presence is decided
        /// by the backing field being non-null, not by the value differing from the default.
        /// </summary>
        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
        /// <summary>
        /// Clears presence so the getter returns the class constant again and the field is omitted
        /// on the next write.
        /// </summary>
        public void ResetPayloadType() => this.__pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;
        
        /// <summary>
        /// Required fields use a plain non-nullable property: there is no presence tracking, an
        /// unset TraderId reads as 0, and it is written on every serialization.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, Name="traderId", IsRequired = true)]
        public ulong TraderId { get; set; }
        
        /// <summary>
        /// Signed long, unlike the unsigned TraderId; it follows the same required rule, so 0 is
        /// written when it has never been assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, Name="positionId", IsRequired = true)]
        public long PositionId { get; set; }
        
        /// <summary>
        /// Required like PositionId, so a value of 0 cannot be told apart from one that was never
        /// assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, Name="volume", IsRequired = true)]
        public long Volume { get; set; }
        
        /// <summary>
        /// Optional string: the backing field's null-ness is the presence flag, and the getter
        /// hides that null from callers.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(5, Name="robotName")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string RobotName
        {
            // Returns an empty string while the field is unset, so callers never see null from
            // this getter.
            get { return this.__pbn__RobotName ?? ""; }
            set { this.__pbn__RobotName = value; }
        }
        /// <summary>
        /// Distinguishes unset from empty: after RobotName = "" the getter still returns "", but
        /// this returns true and an empty string is written; after RobotName = null or
        /// ResetRobotName it returns false and tag 5 is omitted.
        /// </summary>
        public bool ShouldSerializeRobotName() => this.__pbn__RobotName != null;
        public void ResetRobotName() => this.__pbn__RobotName = null;
        private string __pbn__RobotName;
        
        /// <summary>
        /// Same optional-string pattern as RobotName at tag 6: reads as "" when unset and is
        /// written only once assigned a non-null value.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, Name="comment")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Comment
        {
            get { return this.__pbn__Comment ?? ""; }
            set { this.__pbn__Comment = value; }
        }
        public bool ShouldSerializeComment() => this.__pbn__Comment != null;
        public void ResetComment() => this.__pbn__Comment = null;
        private string __pbn__Comment;
        
        /// <summary>
        /// Same optional-string pattern at tag 7.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(7, Name="channel")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Channel
        {
            get { return this.__pbn__Channel ?? ""; }
            set { this.__pbn__Channel = value; }
        }
        public bool ShouldSerializeChannel() => this.__pbn__Channel != null;
        public void ResetChannel() => this.__pbn__Channel = null;
        private string __pbn__Channel;
        
        /// <summary>
        /// Unlike the string and payload fields, this has no DefaultValueAttribute; an unset value
        /// reads as 0 through GetValueOrDefault.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(8, Name="mirroringCommissionRate")]
        public int MirroringCommissionRate
        {
            get { return this.__pbn__MirroringCommissionRate.GetValueOrDefault(); }
            set { this.__pbn__MirroringCommissionRate = value; }
        }
        /// <summary>
        /// Setting MirroringCommissionRate = 0 explicitly makes this true, so 0 is written, while a
        /// fresh instance also reads 0 but writes nothing; use this method to tell the two cases
        /// apart.
        /// </summary>
        public bool ShouldSerializeMirroringCommissionRate() => this.__pbn__MirroringCommissionRate != null;
        public void ResetMirroringCommissionRate() => this.__pbn__MirroringCommissionRate = null;
        private int? __pbn__MirroringCommissionRate;
        
        /// <summary>
        /// Optional bool that reads false until assigned; as with the int above, assigning false
        /// still marks it present.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(9, Name="innerMirroringFee")]
        public bool InnerMirroringFee
        {
            get { return this.__pbn__InnerMirroringFee.GetValueOrDefault(); }
            set { this.__pbn__InnerMirroringFee = value; }
        }
        public bool ShouldSerializeInnerMirroringFee() => this.__pbn__InnerMirroringFee != null;
        public void ResetInnerMirroringFee() => this.__pbn__InnerMirroringFee = null;
        private bool? __pbn__InnerMirroringFee;
        
        /// <summary>
        /// Logs the fields in alphabetical order rather than tag order; optional fields also pass
        /// their ShouldSerialize result, required ones pass only value and name, and PayloadType is
        /// not logged at all.
        /// </summary>
        void Core.Protobuf.Common.ILoggableProtoObject.Log(Core.Protobuf.Common.IProtoLogBuilder builder)
        {
            builder
            .Property<string> ( this.Channel,
             ShouldSerializeChannel (),
            nameof ( Channel ) )
            .Property<string> ( this.Comment,
             ShouldSerializeComment (),
            nameof ( Comment ) )
            .Property<bool> ( this.InnerMirroringFee,
             ShouldSerializeInnerMirroringFee (),
            nameof ( InnerMirroringFee ) )
            .Property<int> ( this.MirroringCommissionRate,
             ShouldSerializeMirroringCommissionRate (),
            nameof ( MirroringCommissionRate ) )
            .Property<long> ( this.PositionId,
            nameof ( PositionId ) )
            .Property<string> ( this.RobotName,
             ShouldSerializeRobotName (),
            nameof ( RobotName ) )
            .Property<ulong> ( this.TraderId,
            nameof ( TraderId ) )
            .Property<long> ( this.Volume,
            nameof ( Volume ) )
            ;
        }
        /// <summary>
        /// The checked conversion throws OverflowException if the enum value cannot be represented
        /// as uint; with no value assigned it converts the class constant returned by the getter.
        /// </summary>
        uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)this.PayloadType);
    }
    /// <summary>
    /// Eviction request whose body is one required trader identifier besides the payload type.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    [System.Diagnostics.DebuggerDisplay(@"PayloadType:{PayloadType};TraderId:{TraderId}")]
    public class ProtoEvictTraderReq : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.ILoggableProtoObject, global::Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        
        [global::ProtoBuf.ProtoMemberAttribute(1, Name="payloadType")]
        [global::System.ComponentModel.DefaultValueAttribute(ProtoCSPayloadType.PROTO_EVICT_TRADER_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get { return this.__pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_EVICT_TRADER_REQ); }
            set { this.__pbn__PayloadType = value; }
        }
        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
        public void ResetPayloadType() => this.__pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;
        
        [global::ProtoBuf.ProtoMemberAttribute(2, Name="traderId", IsRequired = true)]
        public ulong TraderId { get; set; }
        
        /// <summary>
        /// Only TraderId is logged; it is required, so no presence flag is passed.
        /// </summary>
        void Core.Protobuf.Common.ILoggableProtoObject.Log(Core.Protobuf.Common.IProtoLogBuilder builder)
        {
            builder
            .Property<ulong> ( this.TraderId,
            nameof ( TraderId ) )
            ;
        }
        /// <summary>
        /// Converts the payload type with the same checked rule as the other messages.
        /// </summary>
        uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)this.PayloadType);
    }
    /// <summary>
    /// Eviction response carrying nothing but its payload type, so it neither logs nor has fields
    /// beyond tag 1 and extension data.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    public class ProtoEvictTraderRes : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        
        [global::ProtoBuf.ProtoMemberAttribute(1, Name="payloadType")]
        [global::System.ComponentModel.DefaultValueAttribute(ProtoCSPayloadType.PROTO_EVICT_TRADER_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get { return this.__pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_EVICT_TRADER_RES); }
            set { this.__pbn__PayloadType = value; }
        }
        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
        public void ResetPayloadType() => this.__pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;
        
        uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)this.PayloadType);
    }
    /// <summary>
    /// Price filter settings request with no fields beyond the payload type, and no logging.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    public class ProtoPriceFiltersSettingsReq : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        
        [global::ProtoBuf.ProtoMemberAttribute(1, Name="payloadType")]
        [global::System.ComponentModel.DefaultValueAttribute(ProtoCSPayloadType.PROTO_PRICE_FILTERS_SETTINGS_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get { return this.__pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_PRICE_FILTERS_SETTINGS_REQ); }
            set { this.__pbn__PayloadType = value; }
        }
        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
        public void ResetPayloadType() => this.__pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;
        
        uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)this.PayloadType);
    }
    /// <summary>
    /// Price filter settings response carrying a repeated list of per-symbol settings at tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    public class ProtoPriceFiltersSettingsRes : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType, global::Core.Protobuf.Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        
        [global::ProtoBuf.ProtoMemberAttribute(1, Name="payloadType")]
        [global::System.ComponentModel.DefaultValueAttribute(ProtoCSPayloadType.PROTO_PRICE_FILTERS_SETTINGS_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get { return this.__pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_PRICE_FILTERS_SETTINGS_RES); }
            set { this.__pbn__PayloadType = value; }
        }
        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
        public void ResetPayloadType() => this.__pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;
        
        uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)this.PayloadType);
    
        /// <summary>
        /// Repeated field with no IsRequired, since an empty list is valid.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, Name="filtersSettingsBySymbol")]
        public global::System.Collections.Generic.List<ProtoFiltersSettingsBySymbol> FiltersSettingsBySymbol { get; } = new global::System.Collections.Generic.List<ProtoFiltersSettingsBySymbol>();
        
        /// <summary>
        /// A public method rather than an explicit interface implementation, so it can be called on
        /// the class directly as well as through ILoggableProtoObject.
        /// </summary>
        public void Log(Core.Protobuf.Common.IProtoLogBuilder protoLogger)
        {
            // Passes ListPropertyOptions.None, whereas the proxy list response passes LogAll for
            // its list.
            protoLogger.ListProperty ( this.FiltersSettingsBySymbol,
            name : nameof ( FiltersSettingsBySymbol ), Core.Protobuf.Common.ListPropertyOptions.None )  ;
        }    }
    /// <summary>
    /// Update request holding a single per-symbol settings message rather than the list used by the
    /// settings response.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    [System.Diagnostics.DebuggerDisplay(@"FiltersSettingsBySymbol:{FiltersSettingsBySymbol};PayloadType:{PayloadType}")]
    public class ProtoUpdatePriceFiltersSettingsReq : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.ILoggableProtoObject, global::Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        
        [global::ProtoBuf.ProtoMemberAttribute(1, Name="payloadType")]
        [global::System.ComponentModel.DefaultValueAttribute(ProtoCSPayloadType.PROTO_PRICE_FILTERS_SETTINGS_UPDATE_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get { return this.__pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_PRICE_FILTERS_SETTINGS_UPDATE_REQ); }
            set { this.__pbn__PayloadType = value; }
        }
        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
        public void ResetPayloadType() => this.__pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;
        
        /// <summary>
        /// Marked required but a reference type: it is null until assigned and has no presence
        /// tracking or fallback value.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, Name="filtersSettingsBySymbol", IsRequired = true)]
        public ProtoFiltersSettingsBySymbol FiltersSettingsBySymbol { get; set; }
        /// <summary>
        /// Logs the nested settings object without a presence flag, as with other required fields.
        /// </summary>
        void Core.Protobuf.Common.ILoggableProtoObject.Log(Core.Protobuf.Common.IProtoLogBuilder builder)
        {
            builder
            .Property<ProtoFiltersSettingsBySymbol> ( this.FiltersSettingsBySymbol,
            nameof ( FiltersSettingsBySymbol ) )
            ;
        }
        uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)this.PayloadType);
    }
    /// <summary>
    /// Update response carrying only its payload type.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    public class ProtoUpdatePriceFiltersSettingsRes : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        
        [global::ProtoBuf.ProtoMemberAttribute(1, Name="payloadType")]
        [global::System.ComponentModel.DefaultValueAttribute(ProtoCSPayloadType.PROTO_PRICE_FILTERS_SETTINGS_UPDATE_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get { return this.__pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_PRICE_FILTERS_SETTINGS_UPDATE_RES); }
            set { this.__pbn__PayloadType = value; }
        }
        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
        public void ResetPayloadType() => this.__pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;
        
        uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)this.PayloadType);
    }
    /// <summary>
    /// Same shape as the update request, differing only in the payload type constant it falls back
    /// to.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    [System.Diagnostics.DebuggerDisplay(@"FiltersSettingsBySymbol:{FiltersSettingsBySymbol};PayloadType:{PayloadType}")]
    public class ProtoPriceFiltersSettingsChangedEvent : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.ILoggableProtoObject, global::Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        
        [global::ProtoBuf.ProtoMemberAttribute(1, Name="payloadType")]
        [global::System.ComponentModel.DefaultValueAttribute(ProtoCSPayloadType.PROTO_PRICE_FILTERS_SETTINGS_CHANGED_EVENT)]
        public ProtoCSPayloadType PayloadType
        {
            get { return this.__pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_PRICE_FILTERS_SETTINGS_CHANGED_EVENT); }
            set { this.__pbn__PayloadType = value; }
        }
        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
        public void ResetPayloadType() => this.__pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;
        
        /// <summary>
        /// Required single settings message; null until assigned, like the same field on the update
        /// request.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, Name="filtersSettingsBySymbol", IsRequired = true)]
        public ProtoFiltersSettingsBySymbol FiltersSettingsBySymbol { get; set; }
        /// <summary>
        /// Logs only the nested settings object; PayloadType is left out as in the other Log
        /// methods.
        /// </summary>
        void Core.Protobuf.Common.ILoggableProtoObject.Log(Core.Protobuf.Common.IProtoLogBuilder builder)
        {
            builder
            .Property<ProtoFiltersSettingsBySymbol> ( this.FiltersSettingsBySymbol,
            nameof ( FiltersSettingsBySymbol ) )
            ;
        }
        /// <summary>
        /// Checked conversion of the payload type to uint, as in every other message here.
        /// </summary>
        uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)this.PayloadType);
    }
    /// <summary>
    /// Proxy connected event carrying one required ProxyInfo message at tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    public class ProtoProxyConnectedEvent : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType, global::Core.Protobuf.Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        
        [global::ProtoBuf.ProtoMemberAttribute(1, Name="payloadType")]
        [global::System.ComponentModel.DefaultValueAttribute(ProtoCSPayloadType.PROTO_PROXY_CONNECTED_EVENT)]
        public ProtoCSPayloadType PayloadType
        {
            get { return this.__pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_PROXY_CONNECTED_EVENT); }
            set { this.__pbn__PayloadType = value; }
        }
        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
        public void ResetPayloadType() => this.__pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;
        
        [global::ProtoBuf.ProtoMemberAttribute(2, Name="proxyInfo", IsRequired = true)]
        public ProtoProxyInfo ProxyInfo { get; set; }
        uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)this.PayloadType);
    
        /// <summary>
        /// Logs only ProxyInfo, passing the name as a named argument and no presence flag.
        /// </summary>
        public void Log(Core.Protobuf.Common.IProtoLogBuilder protoLogger)
        {
            protoLogger.Property ( this.ProxyInfo,
            name : nameof ( ProxyInfo ) )  ;
        }    }
    /// <summary>
    /// Proxy disconnected event that identifies the proxy only by a string id.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    public class ProtoProxyDisconnectedEvent : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType, global::Core.Protobuf.Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        
        [global::ProtoBuf.ProtoMemberAttribute(1, Name="payloadType")]
        [global::System.ComponentModel.DefaultValueAttribute(ProtoCSPayloadType.PROTO_PROXY_DISCONNECTED_EVENT)]
        public ProtoCSPayloadType PayloadType
        {
            get { return this.__pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_PROXY_DISCONNECTED_EVENT); }
            set { this.__pbn__PayloadType = value; }
        }
        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
        public void ResetPayloadType() => this.__pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;
        
        /// <summary>
        /// Required string with no "" fallback, so unlike the optional strings above its getter
        /// returns null while it has never been assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, Name="proxyId", IsRequired = true)]
        public string ProxyId { get; set; }
        uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)this.PayloadType);
    
        /// <summary>
        /// Logs the proxy id and nothing else.
        /// </summary>
        public void Log(Core.Protobuf.Common.IProtoLogBuilder protoLogger)
        {
            protoLogger.Property ( this.ProxyId,
            name : nameof ( ProxyId ) )  ;
        }    }
    /// <summary>
    /// Proxy list request with no fields beyond the payload type.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    public class ProtoProxyInfoListReq : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        
        [global::ProtoBuf.ProtoMemberAttribute(1, Name="payloadType")]
        [global::System.ComponentModel.DefaultValueAttribute(ProtoCSPayloadType.PROTO_PROXY_INFO_LIST_REQ)]
        public ProtoCSPayloadType PayloadType
        {
            get { return this.__pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_PROXY_INFO_LIST_REQ); }
            set { this.__pbn__PayloadType = value; }
        }
        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
        public void ResetPayloadType() => this.__pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;
        
        uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)this.PayloadType);
    }
    /// <summary>
    /// Proxy list response whose body is a repeated list of ProxyInfo at tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    public class ProtoProxyInfoListRes : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType, global::Core.Protobuf.Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        
        [global::ProtoBuf.ProtoMemberAttribute(1, Name="payloadType")]
        [global::System.ComponentModel.DefaultValueAttribute(ProtoCSPayloadType.PROTO_PROXY_INFO_LIST_RES)]
        public ProtoCSPayloadType PayloadType
        {
            get { return this.__pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_PROXY_INFO_LIST_RES); }
            set { this.__pbn__PayloadType = value; }
        }
        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
        public void ResetPayloadType() => this.__pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;
        
        uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)this.PayloadType);
    
        /// <summary>
        /// Repeated field shares its name with the single ProxyInfo property on the connected
        /// event, but here it is a list.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, Name="proxyInfo")]
        public global::System.Collections.Generic.List<ProtoProxyInfo> ProxyInfo { get; } = new global::System.Collections.Generic.List<ProtoProxyInfo>();
        
        /// <summary>
        /// Logs the list with ListPropertyOptions.LogAll, unlike the price filter response which
        /// passes None.
        /// </summary>
        public void Log(Core.Protobuf.Common.IProtoLogBuilder protoLogger)
        {
            protoLogger.ListProperty ( this.ProxyInfo,
            name : nameof ( ProxyInfo ), Core.Protobuf.Common.ListPropertyOptions.LogAll )  ;
        }    }
    /// <summary>
    /// Trader logon event carrying one required session info message.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    public class ProtoTraderLogonEvent : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType, global::Core.Protobuf.Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        
        [global::ProtoBuf.ProtoMemberAttribute(1, Name="payloadType")]
        [global::System.ComponentModel.DefaultValueAttribute(ProtoCSPayloadType.PROTO_TRADER_LOGON_EVENT)]
        public ProtoCSPayloadType PayloadType
        {
            get { return this.__pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_TRADER_LOGON_EVENT); }
            set { this.__pbn__PayloadType = value; }
        }
        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
        public void ResetPayloadType() => this.__pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;
        
        /// <summary>
        /// Required message reference with no presence tracking; it stays null until assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, Name="tradeSessionInfo", IsRequired = true)]
        public ProtoTraderSessionInfo TradeSessionInfo { get; set; }
        uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)this.PayloadType);
    
        /// <summary>
        /// Logs only the session info, without a presence flag.
        /// </summary>
        public void Log(Core.Protobuf.Common.IProtoLogBuilder protoLogger)
        {
            protoLogger.Property ( this.TradeSessionInfo,
            name : nameof ( TradeSessionInfo ) )  ;
        }    }
    /// <summary>
    /// Trader logout event: SessionId is required, while TraderId and IsOnline are optional and
    /// tracked through nullable backing fields.
    /// </summary>
    [global::ProtoBuf.ProtoContractAttribute()]
    public class ProtoTraderLogoutEvent : global::ProtoBuf.IExtensible, global::Core.Protobuf.Common.IHasPayloadType, global::Core.Protobuf.Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        
        [global::ProtoBuf.ProtoMemberAttribute(1, Name="payloadType")]
        [global::System.ComponentModel.DefaultValueAttribute(ProtoCSPayloadType.PROTO_TRADER_LOGOUT_EVENT)]
        public ProtoCSPayloadType PayloadType
        {
            get { return this.__pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_TRADER_LOGOUT_EVENT); }
            set { this.__pbn__PayloadType = value; }
        }
        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
        public void ResetPayloadType() => this.__pbn__PayloadType = null;
        private ProtoCSPayloadType? __pbn__PayloadType;
        
        /// <summary>
        /// Required, so it is written even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, Name="sessionId", IsRequired = true)]
        public ulong SessionId { get; set; }
        
        /// <summary>
        /// Optional here, unlike the required TraderId of the close and evict requests; an unset
        /// value reads as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, Name="traderId")]
        public ulong TraderId
        {
            get { return this.__pbn__TraderId.GetValueOrDefault(); }
            set { this.__pbn__TraderId = value; }
        }
        /// <summary>
        /// True only after TraderId has been assigned, so an explicit 0 can be told apart from an
        /// absent id.
        /// </summary>
        public bool ShouldSerializeTraderId() => this.__pbn__TraderId != null;
        public void ResetTraderId() => this.__pbn__TraderId = null;
        private ulong? __pbn__TraderId;
        
        /// <summary>
        /// Optional flag that reads false when unset; check ShouldSerializeIsOnline to tell an
        /// explicit false from absence.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, Name="isOnline")]
        public bool IsOnline
        {
            get { return this.__pbn__IsOnline.GetValueOrDefault(); }
            set { this.__pbn__IsOnline = value; }
        }
        public bool ShouldSerializeIsOnline() => this.__pbn__IsOnline != null;
        public void ResetIsOnline() => this.__pbn__IsOnline = null;
        private bool? __pbn__IsOnline;
        /// <summary>
        /// Checked conversion of the payload type to uint; the getter's fallback constant is used
        /// when nothing was assigned.
        /// </summary>
        uint Core.Protobuf.Common.IHasPayloadType.PayloadType => checked((uint)this.PayloadType);
    
        /// <summary>
        /// Logs SessionId first without a presence flag, then IsOnline and TraderId with their
        /// ShouldSerialize results, in an order that follows neither tag order nor the alphabetical
        /// order used by the close-position request.
        /// </summary>
        public void Log(Core.Protobuf.Common.IProtoLogBuilder protoLogger)
        {
            protoLogger.Property ( this.SessionId,
            name : nameof ( SessionId ) )  .Property ( this .IsOnline,
         ShouldSerializeIsOnline (),
        name : nameof ( IsOnline ) ) .Property ( this .TraderId,
         ShouldSerializeTraderId (),
        name : nameof ( TraderId ) ) ;
        }    }
}
