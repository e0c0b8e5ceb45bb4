/*
 * Response message returning a balance as a long together with its moneyDigits, plus a payloadType
 * tag that defaults to the get-initial-balance response type. Balance and MoneyDigits are
 * presence-tracked through nullable fields. Each is written only when set and reported to the log
 * builder with its presence flag. The class also implements IProtoMoneyDigits, so code working on
 * that interface can read MoneyDigits from it.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.ComponentModel;
using System.Diagnostics;

namespace Core.Protobuf.Server.Common;

[ProtoContract]
[DebuggerDisplay("Balance:{Balance};MoneyDigits:{MoneyDigits};PayloadType:{PayloadType}")]
public class ProtoGetInitialBalanceRes: IExtensible, ILoggableProtoObject, IHasPayloadType, IProtoMoneyDigits
{
    private IExtension? __pbn__extensionData;
    private ProtoCSPayloadType? __pbn__PayloadType;
    private long? __pbn__Balance;
    private uint? __pbn__MoneyDigits;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing) =>
        Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"payloadType")]
    [DefaultValue(ProtoCSPayloadType.PROTO_GET_INITIAL_BALANCE_RES)]
    public ProtoCSPayloadType PayloadType
    {
        get => __pbn__PayloadType.GetValueOrDefault(ProtoCSPayloadType.PROTO_GET_INITIAL_BALANCE_RES);
        set => __pbn__PayloadType = value;
    }

    public bool ShouldSerializePayloadType() => __pbn__PayloadType.HasValue;

    public void ResetPayloadType() => __pbn__PayloadType = null;

    [ProtoMember(2, Name = @"balance")]
    public long Balance
    {
        get => __pbn__Balance.GetValueOrDefault();
        set => __pbn__Balance = value;
    }

    public bool ShouldSerializeBalance() => __pbn__Balance.HasValue;

    public void ResetBalance() => __pbn__Balance = null;

    [ProtoMember(3, Name = @"moneyDigits")]
    public uint MoneyDigits
    {
        // Unset reads as 0, which callers cannot tell from a real 0 without
        // ShouldSerializeMoneyDigits.
        get => __pbn__MoneyDigits.GetValueOrDefault();
        set => __pbn__MoneyDigits = value;
    }

    public bool ShouldSerializeMoneyDigits() => __pbn__MoneyDigits.HasValue;

    public void ResetMoneyDigits() => __pbn__MoneyDigits = null;
    
    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        // Balance goes through SecureProperty rather than Property, while MoneyDigits is logged
        // normally; PayloadType is left out.
        builder.SecureProperty(Balance, ShouldSerializeBalance(), nameof(Balance))
            .Property(MoneyDigits, ShouldSerializeMoneyDigits(), nameof(MoneyDigits));
    }

    uint IHasPayloadType.PayloadType => checked((uint)PayloadType);
}
