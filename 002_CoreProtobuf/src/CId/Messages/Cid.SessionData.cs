/*
 * Declares the protobuf-net contracts for a session-data request and its reply, and for a
 * drop-session-data request and its reply. Every class keeps its payload type in a nullable field,
 * and the getter falls back to a fixed enum constant when it is unset. Each message therefore
 * reports its own type through Common.IHasPayloadType even when field 1 was never set and is not
 * written. The request carries required identity fields plus optional strings and timestamps that
 * use the same nullable-backing pattern, and its Set* helpers turn DateTime values into the ulong
 * timestamps. Only the request implements logging; the three other classes hold nothing beyond the
 * payload type and extension data.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.CId.Messages
{
    /// <summary>
    /// The DebuggerDisplay string is built from nameof values with doubled braces, so it reads like
    /// "AdditionalSource:{AdditionalSource};…". The debugger then evaluates each property, listing
    /// them in the same alphabetical order that Log uses.
    /// </summary>
    [ProtoContract]
    [DebuggerDisplay($"{nameof(AdditionalSource)}:{{{nameof(AdditionalSource)}}};{nameof(ApplicationType)}:{{{nameof(ApplicationType)}}};{nameof(ApplicationVersion)}:{{{nameof(ApplicationVersion)}}};{nameof(AppStartTimestamp)}:{{{nameof(AppStartTimestamp)}}};{nameof(AuthSessionStart)}:{{{nameof(AuthSessionStart)}}};{nameof(CidSessionId)}:{{{nameof(CidSessionId)}}};{nameof(Ip)}:{{{nameof(Ip)}}};{nameof(MachineId)}:{{{nameof(MachineId)}}};{nameof(MainSource)}:{{{nameof(MainSource)}}};{nameof(PayloadType)}:{{{nameof(PayloadType)}}};{nameof(UnauthSessionStart)}:{{{nameof(UnauthSessionStart)}}}")]
    public class ProtoCIDSessionDataReq : IExtensible, Common.ILoggableProtoObject, Common.IHasPayloadType
    {
        /// <summary>
        /// Holds wire fields that have no matching member on this contract; it is created on demand
        /// by Extensible.GetExtensionObject through the ref in the IExtensible implementation
        /// below.
        /// </summary>
        private IExtension __pbn__extensionData;
        /// <summary>
        /// In these nullable backing fields, null means never set or reset. The ShouldSerialize
        /// methods report null as absent, while the public getters substitute a default, so reading
        /// never shows the difference.
        /// </summary>
        private ProtoCHPayloadType? __pbn__PayloadType;
        private string __pbn__ApplicationType;
        private string __pbn__ApplicationVersion;
        private string __pbn__MachineId;
        private string __pbn__MainSource;
        private string __pbn__AdditionalSource;
        private ulong? __pbn__UnauthSessionStart;
        private ulong? __pbn__AuthSessionStart;

        /// <summary>
        /// Passing the field by ref lets the library create the extension store on first need and
        /// keep it on this instance; with createIfMissing false and nothing stored, it returns
        /// without creating one.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = "payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_SESSION_DATA_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            // An unset payload type still reads as CID_SESSION_DATA_REQ, so the IHasPayloadType
            // view further down does not depend on the sender having written field 1.
            get => this.__pbn__PayloadType ?? ProtoCHPayloadType.CID_SESSION_DATA_REQ;
            set => this.__pbn__PayloadType = value;
        }

        /// <summary>
        /// protobuf-net finds ShouldSerialize{Name} and Reset{Name} by naming convention. Assigning
        /// PayloadType, even to its default, makes it present on the wire, and ResetPayloadType
        /// makes it absent again.
        /// </summary>
        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType.HasValue;
        public void ResetPayloadType() => this.__pbn__PayloadType = new ProtoCHPayloadType?();

        /// <summary>
        /// Required members are plain auto-properties with no fallback, so Ip and CidSessionId stay
        /// null until assigned and have no ShouldSerialize check.
        /// </summary>
        [ProtoMember(2, Name = "ip", IsRequired = true)]
        public string Ip { get; set; }

        [ProtoMember(3, Name = "cidSessionId", IsRequired = true)]
        public string CidSessionId { get; set; }

        /// <summary>
        /// This field is required and non-nullable, so a request built without SetAppStartTimestamp
        /// carries 0 here, and IsRequired has that 0 written anyway.
        /// </summary>
        [ProtoMember(4, Name = "appStartTimestamp", IsRequired = true)]
        public ulong AppStartTimestamp { get; set; }

        [ProtoMember(5, Name = "applicationType")]
        [DefaultValue("")]
        public string ApplicationType
        {
            // Example: after ApplicationType = "" the getter returns "" just as when unset, but
            // ShouldSerializeApplicationType becomes true and the empty string is written;
            // assigning null makes the field absent again.
            get => this.__pbn__ApplicationType ?? string.Empty;
            set => this.__pbn__ApplicationType = value;
        }

        public bool ShouldSerializeApplicationType() => this.__pbn__ApplicationType != null;
        public void ResetApplicationType() => this.__pbn__ApplicationType = (string)null;

        [ProtoMember(6, Name = "applicationVersion")]
        [DefaultValue("")]
        public string ApplicationVersion
        {
            get => this.__pbn__ApplicationVersion ?? string.Empty;
            set => this.__pbn__ApplicationVersion = value;
        }

        public bool ShouldSerializeApplicationVersion() => this.__pbn__ApplicationVersion != null;
        public void ResetApplicationVersion() => this.__pbn__ApplicationVersion = (string)null;

        [ProtoMember(7, Name = "machineId")]
        [DefaultValue("")]
        public string MachineId
        {
            get => this.__pbn__MachineId ?? string.Empty;
            set => this.__pbn__MachineId = value;
        }

        public bool ShouldSerializeMachineId() => this.__pbn__MachineId != null;
        public void ResetMachineId() => this.__pbn__MachineId = (string)null;

        [ProtoMember(8, Name = "mainSource")]
        [DefaultValue("")]
        public string MainSource
        {
            get => this.__pbn__MainSource ?? string.Empty;
            set => this.__pbn__MainSource = value;
        }

        public bool ShouldSerializeMainSource() => this.__pbn__MainSource != null;
        public void ResetMainSource() => this.__pbn__MainSource = (string)null;

        [ProtoMember(9, Name = "additionalSource")]
        [DefaultValue("")]
        public string AdditionalSource
        {
            get => this.__pbn__AdditionalSource ?? string.Empty;
            set => this.__pbn__AdditionalSource = value;
        }

        public bool ShouldSerializeAdditionalSource() => this.__pbn__AdditionalSource != null;
        public void ResetAdditionalSource() => this.__pbn__AdditionalSource = (string)null;

        [ProtoMember(10, Name = "unauthSessionStart")]
        public ulong UnauthSessionStart
        {
            // Zero is both the unset reading and a value that can be stored; only
            // ShouldSerializeUnauthSessionStart tells an explicit 0 apart from a missing field.
            get => this.__pbn__UnauthSessionStart ?? 0UL;
            set => this.__pbn__UnauthSessionStart = value;
        }

        public bool ShouldSerializeUnauthSessionStart() => this.__pbn__UnauthSessionStart.HasValue;
        public void ResetUnauthSessionStart() => this.__pbn__UnauthSessionStart = new ulong?();

        [ProtoMember(11, Name = "authSessionStart")]
        public ulong AuthSessionStart
        {
            // Uses the same presence rules as UnauthSessionStart; SetAuthSessionStart is the
            // DateTime-based way to fill it.
            get => this.__pbn__AuthSessionStart ?? 0UL;
            set => this.__pbn__AuthSessionStart = value;
        }

        public bool ShouldSerializeAuthSessionStart() => this.__pbn__AuthSessionStart.HasValue;
        public void ResetAuthSessionStart() => this.__pbn__AuthSessionStart = new ulong?();

        void Common.ILoggableProtoObject.Log(Common.IProtoLogBuilder builder)
        {
            // Fields are logged alphabetically. Each optional field passes its ShouldSerialize
            // flag, so the builder receives whether it was set. The three required fields use
            // overloads without a flag, and AppStartTimestamp goes through TimestampProperty.
            builder
                .Property<string>(AdditionalSource, ShouldSerializeAdditionalSource(), nameof(AdditionalSource))
                .Property<string>(ApplicationType, ShouldSerializeApplicationType(), nameof(ApplicationType))
                .Property<string>(ApplicationVersion, ShouldSerializeApplicationVersion(), nameof(ApplicationVersion))
                .TimestampProperty(AppStartTimestamp, nameof(AppStartTimestamp))
                .Property<ulong>(AuthSessionStart, ShouldSerializeAuthSessionStart(), nameof(AuthSessionStart))
                .Property(CidSessionId, nameof(CidSessionId))
                .Property(Ip, nameof(Ip))
                .Property<string>(MachineId, ShouldSerializeMachineId(), nameof(MachineId))
                .Property<string>(MainSource, ShouldSerializeMainSource(), nameof(MainSource))
                .Property<ulong>(UnauthSessionStart, ShouldSerializeUnauthSessionStart(), nameof(UnauthSessionStart));
        }

        /// <summary>
        /// Exposes the enum's numeric value; for an unset field this is the number of
        /// CID_SESSION_DATA_REQ.
        /// </summary>
        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;

        public void SetUnauthSessionStart(DateTime dateTime)
        {
            // Stores the helper's result cast to ulong; assigning through the property also marks
            // this optional field as present.
            UnauthSessionStart = (ulong)UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(dateTime);
        }

        public void SetAuthSessionStart(DateTime dateTime)
        {
            AuthSessionStart = (ulong)UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(dateTime);
        }

        public void SetAppStartTimestamp(DateTime dateTime)
        {
            // Unlike the two setters above, this fills a required field, so it changes only the
            // written value, not whether the field is present.
            AppStartTimestamp = (ulong)UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(dateTime);
        }
    }

    /// <summary>
    /// A reply that carries only its payload type, reading CID_SESSION_DATA_RES when unset; it
    /// implements no logging interface.
    /// </summary>
    [ProtoContract]
    public class ProtoCIDSessionDataRes : IExtensible, Common.IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
            Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = "payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_SESSION_DATA_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => this.__pbn__PayloadType ?? ProtoCHPayloadType.CID_SESSION_DATA_RES;
            set => this.__pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType.HasValue;
        public void ResetPayloadType() => this.__pbn__PayloadType = new ProtoCHPayloadType?();

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }

    /// <summary>
    /// The drop request and its reply below share the same payload-only shape, each falling back to
    /// its own payload constant.
    /// </summary>
    [ProtoContract]
    public class ProtoCIDDropSessionDataReq : IExtensible, Common.IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(
            ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = "payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_DROP_SESSION_DATA_REQ)]
        public ProtoCHPayloadType PayloadType
        {
            get => this.__pbn__PayloadType ?? ProtoCHPayloadType.CID_DROP_SESSION_DATA_REQ;
            set => this.__pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType.HasValue;
        public void ResetPayloadType() => this.__pbn__PayloadType = new ProtoCHPayloadType?();

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }

    [ProtoContract]
    public class ProtoCIDDropSessionDataRes : IExtensible, Common.IHasPayloadType
    {
        private IExtension __pbn__extensionData;
        private ProtoCHPayloadType? __pbn__PayloadType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(
            ref this.__pbn__extensionData, createIfMissing);

        [ProtoMember(1, Name = "payloadType")]
        [DefaultValue(ProtoCHPayloadType.CID_DROP_SESSION_DATA_RES)]
        public ProtoCHPayloadType PayloadType
        {
            get => this.__pbn__PayloadType ?? ProtoCHPayloadType.CID_DROP_SESSION_DATA_RES;
            set => this.__pbn__PayloadType = value;
        }

        public bool ShouldSerializePayloadType() => this.__pbn__PayloadType.HasValue;
        public void ResetPayloadType() => this.__pbn__PayloadType = new ProtoCHPayloadType?();

        uint Common.IHasPayloadType.PayloadType => (uint)PayloadType;
    }
}
