/*
 * Response message reporting an account's deposit asset id, leverage in cents, account type, fair
 * stop-out flag and stop-out strategy. Each field sits in a nullable backing field, so
 * protobuf-net writes it only when it has been set, and ResetX clears it back to absent. Reads of
 * an absent field return the type's default, so callers that must tell unset from zero have to use
 * the ShouldSerializeX methods, as Log does.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[DebuggerDisplay("AccountType:{AccountType};DepositAssetId:{DepositAssetId};FairStopOut:{FairStopOut};LeverageInCents:{LeverageInCents};PayloadType:{PayloadType};StopOutStrategy:{StopOutStrategy}")]
public class ProtoChangeBasicAccountAttributesRes : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    /// <summary>
    /// Holds wire fields this class does not declare; it is created on demand through the explicit
    /// IExtensible implementation.
    /// </summary>
    private IExtension? __pbn__extensionData;
    private ProtoCSPayloadType? __pbn__PayloadType;
    private long? __pbn__DepositAssetId;
    private uint? __pbn__LeverageInCents;
    private ProtoAccountType? __pbn__AccountType;
    private bool? __pbn__FairStopOut;
    private ProtoStopOutStrategy? __pbn__StopOutStrategy;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType")] 
    [DefaultValue(ProtoCSPayloadType.PROTO_CHANGE_BASIC_ACCOUNT_ATTRIBUTES_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_CHANGE_BASIC_ACCOUNT_ATTRIBUTES_RES);
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType.HasValue;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    [ProtoMember(2, Name = @"depositAssetId")]
    public long DepositAssetId
    {
        get => __pbn__DepositAssetId.GetValueOrDefault();
        set => __pbn__DepositAssetId = value;
    }

    public bool ShouldSerializeDepositAssetId() => __pbn__DepositAssetId.HasValue;

    public void ResetDepositAssetId() => __pbn__DepositAssetId = null;

    [ProtoMember(3, Name = @"leverageInCents")]
    public uint LeverageInCents
    {
        get => __pbn__LeverageInCents.GetValueOrDefault();
        set => __pbn__LeverageInCents = value;
    }

    public bool ShouldSerializeLeverageInCents() => __pbn__LeverageInCents.HasValue;

    public void ResetLeverageInCents() => __pbn__LeverageInCents = null;

    [ProtoMember(4, Name = @"accountType")]
    [DefaultValue(ProtoAccountType.HEDGED)]
    public ProtoAccountType AccountType
    {
        // GetValueOrDefault() yields the enum's zero value when unset; ShouldSerializeAccountType
        // is the only way to tell that apart from an explicit value.
        get => __pbn__AccountType.GetValueOrDefault();
        set => __pbn__AccountType = value;
    }

    public bool ShouldSerializeAccountType() => __pbn__AccountType.HasValue;

    public void ResetAccountType() => __pbn__AccountType = null;

    [ProtoMember(5, Name = @"fairStopOut")]
    public bool FairStopOut
    {
        // An absent flag reads as false, the same as an explicit false; only
        // ShouldSerializeFairStopOut separates them.
        get => __pbn__FairStopOut.GetValueOrDefault();
        set => __pbn__FairStopOut = value;
    }

    public bool ShouldSerializeFairStopOut() => __pbn__FairStopOut.HasValue;

    public void ResetFairStopOut() => __pbn__FairStopOut = null;

    [ProtoMember(6, Name = @"stopOutStrategy")]
    [DefaultValue(ProtoStopOutStrategy.MOST_MARGIN_USED_FIRST)]
    public ProtoStopOutStrategy StopOutStrategy
    {
        get => __pbn__StopOutStrategy.GetValueOrDefault();
        set => __pbn__StopOutStrategy = value;
    }

    public bool ShouldSerializeStopOutStrategy() => __pbn__StopOutStrategy.HasValue;

    public void ResetStopOutStrategy() => __pbn__StopOutStrategy = null;
    
    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        // Each property is passed with its presence flag, so the builder receives unset fields and
        // explicit defaults as different inputs; PayloadType is not logged.
        builder.Property(AccountType, ShouldSerializeAccountType(), nameof(AccountType))
            .Property(DepositAssetId, ShouldSerializeDepositAssetId(), nameof(DepositAssetId))
            .Property(FairStopOut, ShouldSerializeFairStopOut(), nameof(FairStopOut))
            .Property(LeverageInCents, ShouldSerializeLeverageInCents(), nameof(LeverageInCents))
            .Property(StopOutStrategy, ShouldSerializeStopOutStrategy(), nameof(StopOutStrategy));
    }
    
    /// <summary>
    /// Exposes the payload type as a uint for IHasPayloadType; the checked cast throws rather than
    /// wrapping a negative enum value.
    /// </summary>
    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
