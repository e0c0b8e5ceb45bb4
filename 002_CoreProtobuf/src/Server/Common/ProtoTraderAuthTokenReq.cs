/*
 * Defines the trader authentication request. Its two required fields are a login number and a
 * token. Five optional strings are stored in nullable backing fields that read as "" when unset,
 * and ProductId among them is obsolete. protobuf-net writes each optional string only when its
 * ShouldSerialize method returns true, and the log method passes those same flags, so the
 * serialized form and the log both reflect which fields were actually set. The payload-type tag
 * follows the same pattern and is exposed numerically through IHasPayloadType.
 */
namespace Core.Protobuf.Server.Common
{
    [global::ProtoBuf.ProtoContract()]
    [global::System.Diagnostics.DebuggerDisplay("ApplicationType:{ApplicationType};BrokerName:{BrokerName};Environment:{Environment};Login:{Login};PayloadType:{PayloadType};PlantId:{PlantId};ProductId:{ProductId};Token:{Token}")]
    public class ProtoTraderAuthTokenReq : global::ProtoBuf.IExtensible, Protobuf.Common.ILoggableProtoObject, global::Core.Protobuf.Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Null until assigned. The getter then supplies this request's default tag, and field 1 is
        /// skipped when serializing.
        /// </summary>
        private global::Core.Protobuf.Server.Common.ProtoCSPayloadType? __pbn__PayloadType;
        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_TRADER_AUTH_TOKEN_REQ)]
        public global::Core.Protobuf.Server.Common.ProtoCSPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? global::Core.Protobuf.Server.Common.ProtoCSPayloadType.PROTO_TRADER_AUTH_TOKEN_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Obsolete field 2. The getter returns "" for null, so callers cannot tell unset from
        /// empty except through ShouldSerializeProductId. For example, setting ProductId = "" makes
        /// that method true and writes an empty field 2, while leaving it untouched writes nothing.
        /// </summary>
        private string __pbn__ProductId;
        [global::ProtoBuf.ProtoMember(2, Name = @"productId")]
        [global::System.ComponentModel.DefaultValue("")]
        [global::System.Obsolete]
        public string ProductId
        {
            get => __pbn__ProductId ?? "";
            set => __pbn__ProductId = value;
        }
        public bool ShouldSerializeProductId() => __pbn__ProductId != null;
        public void ResetProductId() => __pbn__ProductId = null;

        /// <summary>
        /// Required, so it is always written as field 3. The default 0 is sent if the caller never
        /// assigns Login.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"login")]
        public long Login { get; set; }

        /// <summary>
        /// Required, with no "" fallback and no reset method. It stays null until assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"token")]
        public string Token { get; set; }

        /// <summary>
        /// Optional field 5, following the same pattern: "" when read unset, and serialized only
        /// when the backing field is non-null.
        /// </summary>
        private string __pbn__BrokerName;
        [global::ProtoBuf.ProtoMember(5, Name = @"brokerName")]
        [global::System.ComponentModel.DefaultValue("")]
        public string BrokerName
        {
            get => __pbn__BrokerName ?? "";
            set => __pbn__BrokerName = value;
        }
        public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
        public void ResetBrokerName() => __pbn__BrokerName = null;

        /// <summary>
        /// Optional field 6. Assigning null, or calling ResetPlantId, restores the unset state, so
        /// field 6 is omitted and the getter reads "".
        /// </summary>
        private string __pbn__PlantId;
        [global::ProtoBuf.ProtoMember(6, Name = @"plantId")]
        [global::System.ComponentModel.DefaultValue("")]
        public string PlantId
        {
            get => __pbn__PlantId ?? "";
            set => __pbn__PlantId = value;
        }
        public bool ShouldSerializePlantId() => __pbn__PlantId != null;
        public void ResetPlantId() => __pbn__PlantId = null;

        /// <summary>
        /// Optional field 7. Like the other optional strings, an explicit "" still counts as set
        /// and gets written.
        /// </summary>
        private string __pbn__Environment;
        [global::ProtoBuf.ProtoMember(7, Name = @"environment")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Environment
        {
            get => __pbn__Environment ?? "";
            set => __pbn__Environment = value;
        }
        public bool ShouldSerializeEnvironment() => __pbn__Environment != null;
        public void ResetEnvironment() => __pbn__Environment = null;

        /// <summary>
        /// Optional field 8, the last declared member. It follows the same null-backing pattern as
        /// fields 5 to 7.
        /// </summary>
        private string __pbn__ApplicationType;
        [global::ProtoBuf.ProtoMember(8, Name = @"applicationType")]
        [global::System.ComponentModel.DefaultValue("")]
        public string ApplicationType
        {
            get => __pbn__ApplicationType ?? "";
            set => __pbn__ApplicationType = value;
        }
        public bool ShouldSerializeApplicationType() => __pbn__ApplicationType != null;
        public void ResetApplicationType() => __pbn__ApplicationType = null;

        /// <summary>
        /// Each optional string is passed with its ShouldSerialize flag, letting the builder know
        /// whether the value was actually set or is only the "" fallback. Login and Token are
        /// required, so they carry no flag, and Token alone goes to SecureProperty.
        /// </summary>
        void Protobuf.Common.ILoggableProtoObject.Log(Protobuf.Common.IProtoLogBuilder builder)
        {
            builder.Property(ApplicationType, ShouldSerializeApplicationType(), nameof(ApplicationType))
                .Property(BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName))
                .Property(Environment, ShouldSerializeEnvironment(), nameof(Environment))
                .Property(Login, nameof(Login))
                .Property(PlantId, ShouldSerializePlantId(), nameof(PlantId))
                .Property(ProductId, ShouldSerializeProductId(), nameof(ProductId))
                .SecureProperty(Token, nameof(Token));
        }

        uint global::Core.Protobuf.Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
