/*
 * Request message that reports a client session's details: address, session ids, application type
 * and version, machine and source strings, user and account ids, start times and a MAC address.
 * The two required strings and the required app start timestamp are plain properties. Every other
 * member keeps a nullable backing field, returns a default when unset, and has ShouldSerialize and
 * Reset methods, so protobuf-net writes only the members that were actually assigned. The Set
 * methods turn DateTime values into the long timestamps, and Log reports each optional member
 * together with whether it was set.
 */
namespace Core.Protobuf.Server.Common;

[ProtoContract]
[DebuggerDisplay("AdditionalSource:{AdditionalSource};ApplicationType:{ApplicationType};ApplicationVersion:{ApplicationVersion};AppStartTimestamp:{AppStartTimestamp};CidAuthSessionStart:{CidAuthSessionStart};CidSessionId:{CidSessionId};CidUnauthSessionStart:{CidUnauthSessionStart};CServerSessionId:{CServerSessionId};CtidTraderAccountId:{CtidTraderAccountId};Ip:{Ip};MacAddress:{MacAddress};MachineId:{MachineId};MainSource:{MainSource};PayloadType:{PayloadType};TechData:{TechData};UserId:{UserId}")]
public class ProtoSessionDataReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref this.__pbn__extensionData, createIfMissing);

    /// <summary>
    /// When the backing field is unset, the getter returns the session-data request type, and
    /// ShouldSerializePayloadType is false, so the tag is not written.
    /// </summary>
    [ProtoMember(1, Name = @"payloadType"), DefaultValue(ProtoCSPayloadType.PROTO_SESSION_DATA_REQ)]
    public ProtoCSPayloadType PayloadType { get => this.__pbn__PayloadType ?? ProtoCSPayloadType.PROTO_SESSION_DATA_REQ; set => this.__pbn__PayloadType = value; }

    public bool ShouldSerializePayloadType() => this.__pbn__PayloadType != null;
    public void ResetPayloadType() => this.__pbn__PayloadType = null;
    private ProtoCSPayloadType? __pbn__PayloadType;

    /// <summary>
    /// Required string with no default and no initializer, so unlike the optional strings below it
    /// reads as null, not empty, until assigned.
    /// </summary>
    [ProtoMember(2, Name = @"ip", IsRequired = true)]
    public string Ip { get; set; }

    [ProtoMember(3, Name = @"cServerSessionId", IsRequired = true)]
    public string CServerSessionId { get; set; }

    /// <summary>
    /// The getter returns an empty string when unset, but ShouldSerialize checks the backing field.
    /// An explicitly assigned empty string is therefore written, while an unset one is not;
    /// ResetCidSessionId returns the member to the unset state.
    /// </summary>
    [ProtoMember(4, Name = @"cidSessionId"), DefaultValue("")]
    public string CidSessionId { get => this.__pbn__CidSessionId ?? ""; set => this.__pbn__CidSessionId = value; }

    public bool ShouldSerializeCidSessionId() => this.__pbn__CidSessionId != null;
    public void ResetCidSessionId() => this.__pbn__CidSessionId = null;
    private string? __pbn__CidSessionId;

    /// <summary>
    /// Unlike the other optional strings, this one reads as "other" when unset, but it is still not
    /// written until something is assigned.
    /// </summary>
    [ProtoMember(5, Name = @"applicationType"), DefaultValue("other")]
    public string ApplicationType { get => this.__pbn__ApplicationType ?? "other"; set => this.__pbn__ApplicationType = value; }

    public bool ShouldSerializeApplicationType() => this.__pbn__ApplicationType != null;
    public void ResetApplicationType() => this.__pbn__ApplicationType = null;
    private string? __pbn__ApplicationType;

    [ProtoMember(6, Name = @"applicationVersion"), DefaultValue("")]
    public string ApplicationVersion { get => this.__pbn__ApplicationVersion ?? ""; set => this.__pbn__ApplicationVersion = value; }

    public bool ShouldSerializeApplicationVersion() => this.__pbn__ApplicationVersion != null;
    public void ResetApplicationVersion() => this.__pbn__ApplicationVersion = null;
    private string? __pbn__ApplicationVersion;

    [ProtoMember(7, Name = @"machineId"), DefaultValue("")]
    public string MachineId { get => this.__pbn__MachineId ?? ""; set => this.__pbn__MachineId = value; }

    public bool ShouldSerializeMachineId() => this.__pbn__MachineId != null;
    public void ResetMachineId() => this.__pbn__MachineId = null;
    private string? __pbn__MachineId;

    [ProtoMember(8, Name = @"mainSource"), DefaultValue("")]
    public string MainSource { get => this.__pbn__MainSource ?? ""; set => this.__pbn__MainSource = value; }

    public bool ShouldSerializeMainSource() => this.__pbn__MainSource != null;
    public void ResetMainSource() => this.__pbn__MainSource = null;
    private string? __pbn__MainSource;

    [ProtoMember(9, Name = @"additionalSource"), DefaultValue("")]
    public string AdditionalSource { get => this.__pbn__AdditionalSource ?? ""; set => this.__pbn__AdditionalSource = value; }

    public bool ShouldSerializeAdditionalSource() => this.__pbn__AdditionalSource != null;
    public void ResetAdditionalSource() => this.__pbn__AdditionalSource = null;
    private string? __pbn__AdditionalSource;

    /// <summary>
    /// The nullable backing field separates unset from an explicit 0: the getter returns 0 in both
    /// cases, but only an assigned 0 makes ShouldSerializeUserId true and gets written.
    /// </summary>
    [ProtoMember(10, Name = @"userId")]
    public long UserId { get => this.__pbn__UserId ?? default; set => this.__pbn__UserId = value; }

    public bool ShouldSerializeUserId() => this.__pbn__UserId != null;
    public void ResetUserId() => this.__pbn__UserId = null;
    private long? __pbn__UserId;
    
    /// <summary>
    /// Same presence rule as UserId: reading 0 does not tell whether the account id was sent, so
    /// check ShouldSerializeCtidTraderAccountId for that.
    /// </summary>
    [ProtoMember(11, Name = @"ctidTraderAccountId")]
    public long CtidTraderAccountId { get => this.__pbn__CtidTraderAccountId ?? default; set => this.__pbn__CtidTraderAccountId = value; }

    public bool ShouldSerializeCtidTraderAccountId() => this.__pbn__CtidTraderAccountId != null;
    public void ResetCtidTraderAccountId() => this.__pbn__CtidTraderAccountId = null;
    private long? __pbn__CtidTraderAccountId;

    /// <summary>
    /// Required and non-nullable, so it has no presence flag; a message built without calling
    /// SetAppStartTimestamp carries 0 here.
    /// </summary>
    [ProtoMember(12, Name = @"appStartTimestamp", IsRequired = true)]
    public long AppStartTimestamp { get; set; }

    /// <summary>
    /// Filled by SetUnauthSessionStart; when left unset it is not written and reads as 0.
    /// </summary>
    [ProtoMember(13, Name = @"cidUnauthSessionStart")]
    public long CidUnauthSessionStart { get => this.__pbn__CidUnauthSessionStart ?? default; set => this.__pbn__CidUnauthSessionStart = value; }

    public bool ShouldSerializeCidUnauthSessionStart() => this.__pbn__CidUnauthSessionStart != null;
    public void ResetCidUnauthSessionStart() => this.__pbn__CidUnauthSessionStart = null;
    private long? __pbn__CidUnauthSessionStart;

    /// <summary>
    /// Filled by SetAuthSessionStart, and follows the same rule as the unauth start: unset means
    /// not written and read as 0.
    /// </summary>
    [ProtoMember(14, Name = @"cidAuthSessionStart")]
    public long CidAuthSessionStart { get => this.__pbn__CidAuthSessionStart ?? default; set => this.__pbn__CidAuthSessionStart = value; }

    public bool ShouldSerializeCidAuthSessionStart() => this.__pbn__CidAuthSessionStart != null;
    public void ResetCidAuthSessionStart() => this.__pbn__CidAuthSessionStart = null;
    private long? __pbn__CidAuthSessionStart;

    /// <summary>
    /// Like the other optional strings, TechData and MacAddress below read as empty when unset and
    /// are written only after assignment.
    /// </summary>
    [ProtoMember(15, Name = @"techData"), DefaultValue("")]
    public string TechData { get => this.__pbn__TechData ?? ""; set => this.__pbn__TechData = value; }

    public bool ShouldSerializeTechData() => this.__pbn__TechData != null;
    public void ResetTechData() => this.__pbn__TechData = null;
    private string? __pbn__TechData;

    [ProtoMember(16, Name = @"macAddress"), DefaultValue("")]
    public string MacAddress { get => this.__pbn__MacAddress ?? ""; set => this.__pbn__MacAddress = value; }

    public bool ShouldSerializeMacAddress() => this.__pbn__MacAddress != null;
    public void ResetMacAddress() => this.__pbn__MacAddress = null;
    private string? __pbn__MacAddress;

    /// <summary>
    /// Passes each optional member's ShouldSerialize result along with its value, so the log can
    /// show whether the member was set. Ip and CServerSessionId get no flag. AppStartTimestamp goes
    /// through TimestampProperty, while the two session start times are logged as plain numbers.
    /// </summary>
    void ILoggableProtoObject.Log(IProtoLogBuilder builder) =>
        builder.Property(this.AdditionalSource, this.ShouldSerializeAdditionalSource(), nameof(this.AdditionalSource))
            .Property(this.ApplicationType, this.ShouldSerializeApplicationType(), nameof(this.ApplicationType))
            .Property(this.ApplicationVersion, this.ShouldSerializeApplicationVersion(), nameof(this.ApplicationVersion))
            .TimestampProperty(this.AppStartTimestamp, nameof(this.AppStartTimestamp))
            .Property(this.CidAuthSessionStart, this.ShouldSerializeCidAuthSessionStart(), nameof(this.CidAuthSessionStart))
            .Property(this.CidSessionId, this.ShouldSerializeCidSessionId(), nameof(this.CidSessionId))
            .Property(this.CidUnauthSessionStart, this.ShouldSerializeCidUnauthSessionStart(), nameof(this.CidUnauthSessionStart))
            .Property(this.CServerSessionId, nameof(this.CServerSessionId))
            .Property(this.CtidTraderAccountId, this.ShouldSerializeCtidTraderAccountId(), nameof(this.CtidTraderAccountId))
            .Property(this.Ip, nameof(this.Ip))
            .Property(this.MacAddress, this.ShouldSerializeMacAddress(), nameof(this.MacAddress))
            .Property(this.MachineId, this.ShouldSerializeMachineId(), nameof(this.MachineId))
            .Property(this.MainSource, this.ShouldSerializeMainSource(), nameof(this.MainSource))
            .Property(this.TechData, this.ShouldSerializeTechData(), nameof(this.TechData))
            .Property(this.UserId, this.ShouldSerializeUserId(), nameof(this.UserId));

    uint IHasPayloadType.PayloadType => (uint)this.PayloadType;

    /// <summary>
    /// Each Set method converts the DateTime with UnixTimeFormatHelper and assigns the result
    /// through the property. For the two session starts this also marks the field as set, so it
    /// will be written.
    /// </summary>
    public void SetUnauthSessionStart(DateTime dateTime) => 
        this.CidUnauthSessionStart = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(dateTime);

    public void SetAuthSessionStart(DateTime dateTime) =>
        this.CidAuthSessionStart = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(dateTime);

    public void SetAppStartTimestamp(DateTime dateTime) =>
        this.AppStartTimestamp = UnixTimeFormatHelper.GetTotalMillisecondsFrom1970(dateTime);

    private IExtension? __pbn__extensionData;
}
