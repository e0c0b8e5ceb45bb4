/*
 * Declares protobuf-net message contracts for a family of requests, responses and one event, each
 * carrying a payload-type enum in field 1 plus account, notification, margin-call, price-alert or
 * credential fields. Every class keeps field 1 in a nullable backing field: the getter falls back
 * to that message's own enum constant, ShouldSerializePayloadType reports whether a value was
 * assigned, and ResetPayloadType returns it to unset. The IHasPayloadType implementation
 * re-exposes the enum as a uint, so generic code can read the message kind without knowing the
 * concrete class. Most classes also implement ILoggableProtoObject, choosing field by field what
 * goes to an IProtoLogBuilder and whether through Property, ListProperty or SecureProperty. The
 * warning codes silenced here cover missing XML docs, use of obsolete members, CLS-compliance
 * attributes and the naming rule that the __pbn__ fields break.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Core.Protobuf.CId.Messages
{

    /// <summary>
    /// Response carrying an auth token at tag 2; AuthToken has no backing field or fallback, so it
    /// reads as null until it is set or deserialized.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    [global::System.Diagnostics.DebuggerDisplay("AuthToken:{AuthToken};PayloadType:{PayloadType}")]
    public class ProtoCHGetTraderAccountAuthTokenRes : global::ProtoBuf.IExtensible, Common.ILoggableProtoObject, Common.IHasPayloadType
    {
        /// <summary>
        /// Holds fields read from the wire that no property here maps to; it stays null until
        /// GetExtensionObject is called with createIfMissing true, and protobuf-net writes those
        /// fields back out when the message is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Null means field 1 was never assigned, which differs from being assigned the default
        /// constant; the getter below hides that difference and ShouldSerializePayloadType exposes
        /// it.
        /// </summary>
        private ProtoCHPayloadType? __pbn__PayloadType;
        /// <summary>
        /// Implemented explicitly so the extension hook is reached only through IExtensible;
        /// passing the field by ref lets the library create and store the object on first demand.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_GET_TRADER_ACCOUNT_AUTH_TOKEN_RES)]
        public ProtoCHPayloadType PayloadType
        {
            // Example: a fresh instance reads CH_GET_TRADER_ACCOUNT_AUTH_TOKEN_RES here while
            // ShouldSerializePayloadType returns false, so the kind is reported to callers but
            // field 1 is left off the wire.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_GET_TRADER_ACCOUNT_AUTH_TOKEN_RES;
            set => __pbn__PayloadType = value;
        }
        /// <summary>
        /// protobuf-net finds ShouldSerializeX by name and consults it before writing X, so
        /// renaming either member changes what gets serialized without any compile error.
        /// </summary>
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        /// <summary>
        /// After this call the getter falls back to the constant again and field 1 is omitted on
        /// the next serialization.
        /// </summary>
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Tag 2 is the field's wire identity while Name only labels it in the schema, so changing
        /// the number breaks exchange with peers that already use it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"authToken")]
        public string AuthToken { get; set; }


        /// <summary>
        /// The token goes through SecureProperty rather than the Property call used for ordinary
        /// fields; being an explicit implementation, this Log is reachable only through the
        /// interface.
        /// </summary>
        void Common.ILoggableProtoObject.Log(Common.IProtoLogBuilder builder) => builder.SecureProperty(AuthToken, nameof(AuthToken));

        /// <summary>
        /// Casts the enum to its underlying number so callers dispatch on a uint; a value assigned
        /// outside the enum's named members passes through unchanged.
        /// </summary>
        global::System.UInt32 Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }

    /// <summary>
    /// Request pairing an account id with a password hash at tags 2 and 5; tags 3 and 4 are not
    /// part of this contract, so such fields from a peer end up in the extension data. Its Log is
    /// public rather than explicit, logging the id with Property and then the hash with
    /// SecureProperty.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ProtoCHChangeTraderPasswordReq : global::ProtoBuf.IExtensible, Common.IHasPayloadType, Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CHANGE_TRADER_PASSWORD_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // Same fallback scheme: an instance built without setting PayloadType still reports
            // CH_CHANGE_TRADER_PASSWORD_REQ.
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CHANGE_TRADER_PASSWORD_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// A plain long marked IsRequired, so protobuf-net writes it even when it is 0; nothing
        /// here tells an unset id apart from id 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ctidTraderAccountId")]
        public long CtidTraderAccountId { get; set; }


        /// <summary>
        /// Required string with no fallback, so it stays null until assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"passwordHash")]
        public string PasswordHash { get; set; }

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <inheritdoc cref="Common.ILoggableProtoObject.Log"/>
        public void Log(Common.IProtoLogBuilder protoLogger)
            => protoLogger.Property(CtidTraderAccountId, nameof(CtidTraderAccountId))
                .SecureProperty(PasswordHash, nameof(PasswordHash));
    }

    /// <summary>
    /// Response with no fields besides the payload type; a default instance serializes with no
    /// fields at all because field 1 is skipped while unset, and it has no logging implementation.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ProtoCHChangeTraderPasswordRes : global::ProtoBuf.IExtensible, Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CHANGE_TRADER_PASSWORD_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CHANGE_TRADER_PASSWORD_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }

    /// <summary>
    /// Request with two optional strings, each using the same nullable-backing pattern as
    /// PayloadType, so an explicit empty string stays distinguishable from an unset field.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    [global::System.Diagnostics.DebuggerDisplay("BrokerName:{BrokerName};PayloadType:{PayloadType};RedirectAppName:{RedirectAppName}")]
    public class ProtoCIDSendConfirmationEmailReq : global::ProtoBuf.IExtensible, Common.ILoggableProtoObject, Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CTID_SEND_CONFIRMATION_EMAIL_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CTID_SEND_CONFIRMATION_EMAIL_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// DefaultValue("") matches the getter's fallback, so readers see "" and not null when the
        /// broker name is absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"brokerName")]
        [global::System.ComponentModel.DefaultValue("")]
        public string BrokerName
        {
            // Example: assigning "" makes the getter return "" exactly as when unset, yet
            // ShouldSerializeBrokerName now returns true, so the empty string is written to the
            // wire.
            get => __pbn__BrokerName ?? "";
            set => __pbn__BrokerName = value;
        }
        public bool ShouldSerializeBrokerName() => __pbn__BrokerName != null;
        public void ResetBrokerName() => __pbn__BrokerName = null;
        /// <summary>
        /// The field sits after its accessors; member order in the class has no effect on the wire
        /// format, which follows the ProtoMember tags.
        /// </summary>
        private string __pbn__BrokerName;

        [global::ProtoBuf.ProtoMember(3, Name = @"redirectAppName")]
        [global::System.ComponentModel.DefaultValue("")]
        public string RedirectAppName
        {
            // Same fallback as BrokerName: unset reads as "", and only
            // ShouldSerializeRedirectAppName shows whether field 3 was present.
            get => __pbn__RedirectAppName ?? "";
            set => __pbn__RedirectAppName = value;
        }
        public bool ShouldSerializeRedirectAppName() => __pbn__RedirectAppName != null;
        public void ResetRedirectAppName() => __pbn__RedirectAppName = null;
        private string __pbn__RedirectAppName;


        /// <summary>
        /// Passes each ShouldSerialize result alongside the value, letting the builder tell an
        /// unset field from one explicitly set to "", which the getters alone cannot show.
        /// </summary>
        void Common.ILoggableProtoObject.Log(Common.IProtoLogBuilder builder)
            => builder.Property(BrokerName, ShouldSerializeBrokerName(), nameof(BrokerName))
                .Property(RedirectAppName, ShouldSerializeRedirectAppName(), nameof(RedirectAppName));

        global::System.UInt32 Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }

    /// <summary>
    /// Response carrying only the payload type and not implementing ILoggableProtoObject.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ProtoCIDSendConfirmationEmailRes : global::ProtoBuf.IExtensible, Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CTID_SEND_CONFIRMATION_EMAIL_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CTID_SEND_CONFIRMATION_EMAIL_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;

    }

    /// <summary>
    /// Request naming one account in required field 2; its Log writes only that id.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ProtoCHNotificationsListReq : global::ProtoBuf.IExtensible, Common.IHasPayloadType, Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_NOTIFICATIONS_LIST_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_NOTIFICATIONS_LIST_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Required long, written even when 0, so a request with no id assigned goes out as account
        /// 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ctidTraderAccountId")]
        public long CtidTraderAccountId { get; set; }

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <inheritdoc cref="Common.ILoggableProtoObject.Log"/>
        public void Log(Common.IProtoLogBuilder protoLogger)
            => protoLogger.Property(CtidTraderAccountId, nameof(CtidTraderAccountId));
    }

    /// <summary>
    /// Response holding three repeated fields of notifications, margin calls and price alerts; it
    /// also implements IProtoCHNotificationsListRes.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ProtoCHNotificationsListRes : global::ProtoBuf.IExtensible, Common.IHasPayloadType, Common.ILoggableProtoObject, IProtoCHNotificationsListRes
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_NOTIFICATIONS_LIST_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_NOTIFICATIONS_LIST_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Repeated fields are get-only and start empty, so they are not null; protobuf-net adds
        /// decoded items to the existing list, and callers fill it with Add rather than by
        /// assigning a new list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"notification")]
        public global::System.Collections.Generic.List<ProtoCHNotification> Notification { get; } = new global::System.Collections.Generic.List<ProtoCHNotification>();

        [global::ProtoBuf.ProtoMember(3, Name = @"marginCall")]
        public global::System.Collections.Generic.List<ProtoCHMarginCall> MarginCall { get; } = new global::System.Collections.Generic.List<ProtoCHMarginCall>();

        /// <summary>
        /// An empty list writes nothing for its tag, so the receiver cannot tell an absent field
        /// from an empty list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"priceAlert")]
        public global::System.Collections.Generic.List<ProtoCHPriceAlert> PriceAlert { get; } = new global::System.Collections.Generic.List<ProtoCHPriceAlert>();

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Logs the lists in MarginCall, Notification, PriceAlert order, alphabetical rather than
        /// by tag, passing LogAll as the list option for each.
        /// </summary>
        public void Log(Common.IProtoLogBuilder protoLogger)
            => protoLogger.ListProperty(MarginCall, nameof(MarginCall), Common.ListPropertyOptions.LogAll)
                .ListProperty(Notification, nameof(Notification), Common.ListPropertyOptions.LogAll)
                .ListProperty(PriceAlert, nameof(PriceAlert), Common.ListPropertyOptions.LogAll);
    }

    /// <summary>
    /// Request carrying one notification, where the account id is optional, unlike the required id
    /// in the other account requests.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ProtoCHUpdateNotificationReq : global::ProtoBuf.IExtensible, Common.IHasPayloadType, Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_UPDATE_NOTIFICATION_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_UPDATE_NOTIFICATION_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Optional long stored as long?: the getter returns 0 when unset and
        /// ShouldSerializeCtidTraderAccountId separates that from an explicit 0; Log passes only
        /// the value, so an unset id is logged as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"ctidTraderAccountId")]
        public long CtidTraderAccountId
        {
            get => __pbn__CtidTraderAccountId.GetValueOrDefault();
            set => __pbn__CtidTraderAccountId = value;
        }
        public bool ShouldSerializeCtidTraderAccountId() => __pbn__CtidTraderAccountId != null;
        public void ResetCtidTraderAccountId() => __pbn__CtidTraderAccountId = null;
        private long? __pbn__CtidTraderAccountId;

        /// <summary>
        /// Required message-typed field; being a reference, it stays null until set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"notification")]
        public ProtoCHNotification Notification { get; set; }

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <inheritdoc cref="Common.ILoggableProtoObject.Log"/>
        public void Log(Common.IProtoLogBuilder protoLogger)
            => protoLogger.Property(CtidTraderAccountId, nameof(CtidTraderAccountId))
                .Property(Notification, nameof(Notification));
    }

    /// <summary>
    /// Response acknowledging the notification update with only the payload type.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ProtoCHUpdateNotificationRes : global::ProtoBuf.IExtensible, Common.IHasPayloadType
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_UPDATE_NOTIFICATION_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_UPDATE_NOTIFICATION_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }

    /// <summary>
    /// Request pairing a required account id at tag 3 with a required margin call at tag 4; no tag
    /// 2 is declared, so field 1 is followed directly by tag 3 on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ProtoCHMarginCallUpdateReq : global::ProtoBuf.IExtensible, Common.IHasPayloadType, Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CRUD_MARGIN_CALL_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CRUD_MARGIN_CALL_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Required long, so 0 is written when no id has been assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"ctidTraderAccountId")]
        public long CtidTraderAccountId { get; set; }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"marginCall")]
        public ProtoCHMarginCall MarginCall { get; set; }

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <inheritdoc cref="Common.ILoggableProtoObject.Log"/>
        public void Log(Common.IProtoLogBuilder protoLogger)
            => protoLogger.Property(CtidTraderAccountId, nameof(CtidTraderAccountId))
                .Property(MarginCall, nameof(MarginCall));
    }

    /// <summary>
    /// Response returning one margin call at tag 2 and logging only that field.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ProtoCHMarginCallUpdateRes : global::ProtoBuf.IExtensible, Common.IHasPayloadType, Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CRUD_MARGIN_CALL_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CRUD_MARGIN_CALL_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"marginCall")]
        public ProtoCHMarginCall MarginCall { get; set; }

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(Common.IProtoLogBuilder protoLogger)
            => protoLogger.Property(MarginCall, nameof(MarginCall));
    }

    /// <summary>
    /// Request applying one action to a price alert on an account; ProtoContract without
    /// parentheses is the same attribute used on the other classes.
    /// </summary>
    [global::ProtoBuf.ProtoContract]
    public class ProtoCHCrudPriceAlertReq : global::ProtoBuf.IExtensible, Common.IHasPayloadType, Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CRUD_PRICE_ALERT_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CRUD_PRICE_ALERT_REQ;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// The initializer gives a fresh instance NOTIFICATION_SUBSCRIPTION_CREATED, and since the
        /// field is required that value is sent unless the caller assigns another action.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"action")]
        public ProtoCHNotificationSubscriptionUpdateAction Action { get; set; } = ProtoCHNotificationSubscriptionUpdateAction.NOTIFICATION_SUBSCRIPTION_CREATED;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"ctidTraderAccountId")]
        public long CtidTraderAccountId { get; set; }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"priceAlert")]
        public ProtoCHPriceAlert PriceAlert { get; set; }

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <summary>
        /// Logs in tag order: action, account id, then the alert.
        /// </summary>
        public void Log(Common.IProtoLogBuilder protoLogger)
            => protoLogger.Property(Action, nameof(Action))
                .Property(CtidTraderAccountId, nameof(CtidTraderAccountId))
                .Property(PriceAlert, nameof(PriceAlert));
    }

    /// <summary>
    /// Response returning the price alert alone at tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoContract]
    public class ProtoCHCrudPriceAlertRes : global::ProtoBuf.IExtensible, Common.IHasPayloadType, Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_CRUD_PRICE_ALERT_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_CRUD_PRICE_ALERT_RES;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"priceAlert")]
        public ProtoCHPriceAlert PriceAlert { get; set; }

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;

        public void Log(Common.IProtoLogBuilder protoLogger)
            => protoLogger.Property(PriceAlert, nameof(PriceAlert));
    }

    /// <summary>
    /// Event message carrying a notification with an optional account id at tag 3; like the
    /// margin-call request it declares no tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ProtoCHNotificationUpdateEvent : global::ProtoBuf.IExtensible, Common.IHasPayloadType, Common.ILoggableProtoObject
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"payloadType")]
        [global::System.ComponentModel.DefaultValue(ProtoCHPayloadType.CH_NOTIFICATION_UPDATE_EVENT)]
        public ProtoCHPayloadType PayloadType
        {
            get => __pbn__PayloadType ?? ProtoCHPayloadType.CH_NOTIFICATION_UPDATE_EVENT;
            set => __pbn__PayloadType = value;
        }
        public bool ShouldSerializePayloadType() => __pbn__PayloadType != null;
        public void ResetPayloadType() => __pbn__PayloadType = null;

        /// <summary>
        /// Example: an event decoded without tag 3 reads CtidTraderAccountId as 0 and
        /// ShouldSerializeCtidTraderAccountId as false, and re-serializing it leaves tag 3 out;
        /// unlike the update request, Log here forwards that flag with the value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"ctidTraderAccountId")]
        public long CtidTraderAccountId
        {
            get => __pbn__CtidTraderAccountId.GetValueOrDefault();
            set => __pbn__CtidTraderAccountId = value;
        }
        public bool ShouldSerializeCtidTraderAccountId() => __pbn__CtidTraderAccountId != null;
        public void ResetCtidTraderAccountId() => __pbn__CtidTraderAccountId = null;
        private long? __pbn__CtidTraderAccountId;

        /// <summary>
        /// Required notification at tag 4, null until assigned, logged after the account id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"notification")]
        public ProtoCHNotification Notification { get; set; }

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;

        /// <inheritdoc cref="Common.ILoggableProtoObject.Log"/>
        public void Log(Common.IProtoLogBuilder protoLogger)
            => protoLogger.Property(CtidTraderAccountId, ShouldSerializeCtidTraderAccountId(), nameof(CtidTraderAccountId))
                .Property(Notification, nameof(Notification));
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
