/*
 * Carries one trading group's settings as a protobuf-net message, keyed by GroupId, with lists of
 * per-symbol entries and dynamic commission entries. Each optional scalar lives in a nullable
 * backing field, so the object can tell an unset field from one set to its default value. The
 * getter supplies a fallback, ShouldSerializeX reports whether a value was set, and ResetX returns
 * the field to unset. protobuf-net uses those ShouldSerialize methods to decide which fields to
 * write, and Log passes the same presence flags to an IProtoLogBuilder. Unknown wire fields are
 * kept in an extension object, so they survive a read and rewrite.
 */
using Core.Protobuf.Common;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Core.Protobuf.Server.Common;

/// <summary>
/// The number in each ProtoMember attribute is the field's identity on the wire, and the Name is
/// its schema name. Changing a number, or giving it to another member, makes this class misread
/// messages from peers that still use the old layout. The DebuggerDisplay string shows the public
/// getters, so unset fields appear with their fallback values, and the two lists appear only as the
/// list objects themselves.
/// </summary>
[ProtoContract]
[System.Diagnostics.DebuggerDisplay("AllowTraderChangeSO:{AllowTraderChangeSO};AllowWorseGSL:{AllowWorseGSL};BlockedChannels:{BlockedChannels};BonusConversionRate:{BonusConversionRate};BonusConversionRateLots:{BonusConversionRateLots};BonusConvertLots:{BonusConvertLots};CopyDisabled:{CopyDisabled};CopyProvidingDisabled:{CopyProvidingDisabled};Deleted:{Deleted};Description:{Description};DisablePasswordLogin:{DisablePasswordLogin};DynamicCommission:{DynamicCommission};Enabled:{Enabled};FairStopOut:{FairStopOut};GroupId:{GroupId};HasAccess:{HasAccess};InactivityChargePeriod:{InactivityChargePeriod};InactivityFeeAmount:{InactivityFeeAmount};InactivityGracePeriod:{InactivityGracePeriod};IsDealingDesk:{IsDealingDesk};IsFakeSpreadBetting:{IsFakeSpreadBetting};LegalEntityId:{LegalEntityId};MarginCall:{MarginCall};MarginStopout:{MarginStopout};MaxAutoExecutionSizeProfileId:{MaxAutoExecutionSizeProfileId};MinimalCommission:{MinimalCommission};Name:{Name};NegativeBalanceProtection:{NegativeBalanceProtection};NegativeBalanceProtectionLimitUsd:{NegativeBalanceProtectionLimitUsd};PriceStreamId:{PriceStreamId};RegionId:{RegionId};SharedAccessEnabled:{SharedAccessEnabled};StopoutDisabled:{StopoutDisabled};StopOutStrategy:{StopOutStrategy};SwapAndDividendProfileId:{SwapAndDividendProfileId};SwapEnabled:{SwapEnabled};Symbol:{Symbol};UtcLastUpdateTimestamp:{UtcLastUpdateTimestamp}")]
public class ProtoGroup : IExtensible, ILoggableProtoObject
{
    /// <summary>
    /// Holds any fields read from the wire that have no ProtoMember here. It stays null until
    /// protobuf-net asks for it with createIfMissing set, which happens when such a field is met
    /// during deserialization.
    /// </summary>
    private IExtension __pbn__extensionData;
    /// <summary>
    /// The only scalar with no nullable backing field and no ShouldSerialize or Reset pair, so it
    /// always counts as present. Log passes it without a presence flag, and a group left unset
    /// carries the id 0.
    /// </summary>
    [ProtoMember(1, Name = @"groupId", IsRequired = true)]
    public long GroupId { get; set; }

    /// <summary>
    /// Strings follow the same pattern as the scalars but use null as the unset marker. Assigning
    /// null is the same as calling ResetName, while assigning an empty string marks the field as
    /// set, so an empty value is then written.
    /// </summary>
    [ProtoMember(2, Name = @"name")]
    [DefaultValue("")]
    public string Name
    {
        // Callers never see null: an unset name reads as an empty string, which is also the value
        // the DefaultValue attribute declares.
        get => __pbn__Name ?? "";
        set => __pbn__Name = value;
    }
    /// <summary>
    /// protobuf-net looks up this method by its name pattern, ShouldSerialize plus the property
    /// name, and writes field 2 only when it returns true. The same rule holds for every
    /// ShouldSerialize method in this class.
    /// </summary>
    public bool ShouldSerializeName() => __pbn__Name != null;
    /// <summary>
    /// After this call the getter returns the fallback again and the field is left out of the next
    /// serialization. A reader of that output then also sees the field as unset.
    /// </summary>
    public void ResetName() => __pbn__Name = null;
    private string __pbn__Name;

    [ProtoMember(3, Name = @"enabled")]
    public bool Enabled
    {
        // An unset flag reads as false, but ShouldSerializeEnabled tells the two states apart.
        // After Enabled = false the flag is present and false is written. After ResetEnabled
        // nothing is written, and a reader again falls back to false.
        get => __pbn__Enabled ?? default;
        set => __pbn__Enabled = value;
    }
    public bool ShouldSerializeEnabled() => __pbn__Enabled != null;
    public void ResetEnabled() => __pbn__Enabled = null;
    private bool? __pbn__Enabled;

    [ProtoMember(4, Name = @"swapEnabled")]
    public bool SwapEnabled
    {
        get => __pbn__SwapEnabled ?? default;
        set => __pbn__SwapEnabled = value;
    }
    public bool ShouldSerializeSwapEnabled() => __pbn__SwapEnabled != null;
    public void ResetSwapEnabled() => __pbn__SwapEnabled = null;
    private bool? __pbn__SwapEnabled;

    [ProtoMember(5, Name = @"swapAndDividendProfileId")]
    public long SwapAndDividendProfileId
    {
        get => __pbn__SwapAndDividendProfileId ?? default;
        set => __pbn__SwapAndDividendProfileId = value;
    }
    public bool ShouldSerializeSwapAndDividendProfileId() => __pbn__SwapAndDividendProfileId != null;
    public void ResetSwapAndDividendProfileId() => __pbn__SwapAndDividendProfileId = null;
    private long? __pbn__SwapAndDividendProfileId;

    /// <summary>
    /// Marked obsolete, so code that reads or writes it gets a compiler warning. It is still
    /// serialized and logged like any other field whenever it is set.
    /// </summary>
    [ProtoMember(8, Name = @"marginCall")]
    [System.ObsoleteAttribute]
    public double MarginCall
    {
        get => __pbn__MarginCall ?? default;
        set => __pbn__MarginCall = value;
    }
    public bool ShouldSerializeMarginCall() => __pbn__MarginCall != null;
    public void ResetMarginCall() => __pbn__MarginCall = null;
    private double? __pbn__MarginCall;

    [ProtoMember(9, Name = @"marginStopout")]
    public double MarginStopout
    {
        get => __pbn__MarginStopout ?? default;
        set => __pbn__MarginStopout = value;
    }
    public bool ShouldSerializeMarginStopout() => __pbn__MarginStopout != null;
    public void ResetMarginStopout() => __pbn__MarginStopout = null;
    private double? __pbn__MarginStopout;

    [ProtoMember(11, Name = @"description")]
    [DefaultValue("")]
    public string Description
    {
        get => __pbn__Description ?? "";
        set => __pbn__Description = value;
    }
    public bool ShouldSerializeDescription() => __pbn__Description != null;
    public void ResetDescription() => __pbn__Description = null;
    private string __pbn__Description;

    /// <summary>
    /// Stored as a plain long, with no unit conversion in this class. Its only special treatment is
    /// in Log, where it goes through TimestampProperty instead of Property.
    /// </summary>
    [ProtoMember(12, Name = @"utcLastUpdateTimestamp")]
    public long UtcLastUpdateTimestamp
    {
        get => __pbn__UtcLastUpdateTimestamp ?? default;
        set => __pbn__UtcLastUpdateTimestamp = value;
    }
    public bool ShouldSerializeUtcLastUpdateTimestamp() => __pbn__UtcLastUpdateTimestamp != null;
    public void ResetUtcLastUpdateTimestamp() => __pbn__UtcLastUpdateTimestamp = null;
    private long? __pbn__UtcLastUpdateTimestamp;

    [ProtoMember(13, Name = @"priceStreamId")]
    public long PriceStreamId
    {
        get => __pbn__PriceStreamId ?? default;
        set => __pbn__PriceStreamId = value;
    }
    public bool ShouldSerializePriceStreamId() => __pbn__PriceStreamId != null;
    public void ResetPriceStreamId() => __pbn__PriceStreamId = null;
    private long? __pbn__PriceStreamId;

    [ProtoMember(14, Name = @"deleted")]
    public bool Deleted
    {
        get => __pbn__Deleted ?? default;
        set => __pbn__Deleted = value;
    }
    public bool ShouldSerializeDeleted() => __pbn__Deleted != null;
    public void ResetDeleted() => __pbn__Deleted = null;
    private bool? __pbn__Deleted;

    /// <summary>
    /// The DefaultValue attribute names false, which is the same value the getter falls back to. As
    /// a result the declared default and the value read for an unset field agree.
    /// </summary>
    [ProtoMember(15, Name = @"hasAccess")]
    [DefaultValue(default(bool))]
    public bool HasAccess
    {
        get => __pbn__HasAccess ?? default;
        set => __pbn__HasAccess = value;
    }
    public bool ShouldSerializeHasAccess() => __pbn__HasAccess != null;
    public void ResetHasAccess() => __pbn__HasAccess = null;
    private bool? __pbn__HasAccess;

    [ProtoMember(16, Name = @"minimalCommission")]
    [System.ObsoleteAttribute]
    public long MinimalCommission
    {
        get => __pbn__MinimalCommission ?? default;
        set => __pbn__MinimalCommission = value;
    }
    public bool ShouldSerializeMinimalCommission() => __pbn__MinimalCommission != null;
    public void ResetMinimalCommission() => __pbn__MinimalCommission = null;
    private long? __pbn__MinimalCommission;

    /// <summary>
    /// Repeated fields have no presence flag. The list is created with the object and has only a
    /// getter, so it is never null, and it cannot be replaced, only filled or cleared.
    /// Deserialization adds the decoded entries to this existing list, and an empty list writes
    /// nothing to the wire.
    /// </summary>
    [ProtoMember(17, Name = @"symbol")]
    public List<ProtoGroupSymbol> Symbol { get; } = new List<ProtoGroupSymbol>();

    /// <summary>
    /// Same rules as Symbol: a get-only list that is never null, that has no presence tracking, and
    /// that Log writes through ListProperty with no options.
    /// </summary>
    [ProtoMember(18, Name = @"dynamicCommission")]
    public List<ProtoDynamicCommission> DynamicCommission { get; } = new List<ProtoDynamicCommission>();

    [ProtoMember(19, Name = @"bonusConversionRate")]
    public long BonusConversionRate
    {
        get => __pbn__BonusConversionRate ?? default;
        set => __pbn__BonusConversionRate = value;
    }
    public bool ShouldSerializeBonusConversionRate() => __pbn__BonusConversionRate != null;
    public void ResetBonusConversionRate() => __pbn__BonusConversionRate = null;
    private long? __pbn__BonusConversionRate;

    [ProtoMember(20, Name = @"bonusConvertLots")]
    public bool BonusConvertLots
    {
        get => __pbn__BonusConvertLots ?? default;
        set => __pbn__BonusConvertLots = value;
    }
    public bool ShouldSerializeBonusConvertLots() => __pbn__BonusConvertLots != null;
    public void ResetBonusConvertLots() => __pbn__BonusConvertLots = null;
    private bool? __pbn__BonusConvertLots;

    [ProtoMember(21, Name = @"bonusConversionRateLots")]
    public long BonusConversionRateLots
    {
        get => __pbn__BonusConversionRateLots ?? default;
        set => __pbn__BonusConversionRateLots = value;
    }
    public bool ShouldSerializeBonusConversionRateLots() => __pbn__BonusConversionRateLots != null;
    public void ResetBonusConversionRateLots() => __pbn__BonusConversionRateLots = null;
    private long? __pbn__BonusConversionRateLots;

    [ProtoMember(23, Name = @"isDealingDesk")]
    public bool IsDealingDesk
    {
        get => __pbn__IsDealingDesk ?? default;
        set => __pbn__IsDealingDesk = value;
    }
    public bool ShouldSerializeIsDealingDesk() => __pbn__IsDealingDesk != null;
    public void ResetIsDealingDesk() => __pbn__IsDealingDesk = null;
    private bool? __pbn__IsDealingDesk;

    [ProtoMember(24, Name = @"maxAutoExecutionSizeProfileId")]
    public long MaxAutoExecutionSizeProfileId
    {
        get => __pbn__MaxAutoExecutionSizeProfileId ?? default;
        set => __pbn__MaxAutoExecutionSizeProfileId = value;
    }
    public bool ShouldSerializeMaxAutoExecutionSizeProfileId() => __pbn__MaxAutoExecutionSizeProfileId != null;
    public void ResetMaxAutoExecutionSizeProfileId() => __pbn__MaxAutoExecutionSizeProfileId = null;
    private long? __pbn__MaxAutoExecutionSizeProfileId;

    [ProtoMember(25, Name = @"blockedChannels")]
    [DefaultValue("")]
    public string BlockedChannels
    {
        get => __pbn__BlockedChannels ?? "";
        set => __pbn__BlockedChannels = value;
    }
    public bool ShouldSerializeBlockedChannels() => __pbn__BlockedChannels != null;
    public void ResetBlockedChannels() => __pbn__BlockedChannels = null;
    private string __pbn__BlockedChannels;

    [ProtoMember(26, Name = @"fairStopOut")]
    public bool FairStopOut
    {
        get => __pbn__FairStopOut ?? default;
        set => __pbn__FairStopOut = value;
    }
    public bool ShouldSerializeFairStopOut() => __pbn__FairStopOut != null;
    public void ResetFairStopOut() => __pbn__FairStopOut = null;
    private bool? __pbn__FairStopOut;

    [ProtoMember(27, Name = @"regionId")]
    public long RegionId
    {
        get => __pbn__RegionId ?? default;
        set => __pbn__RegionId = value;
    }
    public bool ShouldSerializeRegionId() => __pbn__RegionId != null;
    public void ResetRegionId() => __pbn__RegionId = null;
    private long? __pbn__RegionId;

    [ProtoMember(28, Name = @"copyDisabled")]
    [DefaultValue(default(bool))]
    public bool CopyDisabled
    {
        get => __pbn__CopyDisabled ?? default;
        set => __pbn__CopyDisabled = value;
    }
    public bool ShouldSerializeCopyDisabled() => __pbn__CopyDisabled != null;
    public void ResetCopyDisabled() => __pbn__CopyDisabled = null;
    private bool? __pbn__CopyDisabled;

    [ProtoMember(29, Name = @"stopoutDisabled")]
    [DefaultValue(default(bool))]
    public bool StopoutDisabled
    {
        get => __pbn__StopoutDisabled ?? default;
        set => __pbn__StopoutDisabled = value;
    }
    public bool ShouldSerializeStopoutDisabled() => __pbn__StopoutDisabled != null;
    public void ResetStopoutDisabled() => __pbn__StopoutDisabled = null;
    private bool? __pbn__StopoutDisabled;

    /// <summary>
    /// This and the next two inactivity fields are plain int values with the default varint
    /// encoding. A negative value is therefore written as ten bytes on the wire.
    /// </summary>
    [ProtoMember(30, Name = @"inactivityGracePeriod")]
    public int InactivityGracePeriod
    {
        get => __pbn__InactivityGracePeriod ?? default;
        set => __pbn__InactivityGracePeriod = value;
    }
    public bool ShouldSerializeInactivityGracePeriod() => __pbn__InactivityGracePeriod != null;
    public void ResetInactivityGracePeriod() => __pbn__InactivityGracePeriod = null;
    private int? __pbn__InactivityGracePeriod;

    [ProtoMember(31, Name = @"inactivityChargePeriod")]
    public int InactivityChargePeriod
    {
        get => __pbn__InactivityChargePeriod ?? default;
        set => __pbn__InactivityChargePeriod = value;
    }
    public bool ShouldSerializeInactivityChargePeriod() => __pbn__InactivityChargePeriod != null;
    public void ResetInactivityChargePeriod() => __pbn__InactivityChargePeriod = null;
    private int? __pbn__InactivityChargePeriod;

    [ProtoMember(32, Name = @"inactivityFeeAmount")]
    public int InactivityFeeAmount
    {
        get => __pbn__InactivityFeeAmount ?? default;
        set => __pbn__InactivityFeeAmount = value;
    }
    public bool ShouldSerializeInactivityFeeAmount() => __pbn__InactivityFeeAmount != null;
    public void ResetInactivityFeeAmount() => __pbn__InactivityFeeAmount = null;
    private int? __pbn__InactivityFeeAmount;

    [ProtoMember(33, Name = @"copyProvidingDisabled")]
    [DefaultValue(default(bool))]
    public bool CopyProvidingDisabled
    {
        get => __pbn__CopyProvidingDisabled ?? default;
        set => __pbn__CopyProvidingDisabled = value;
    }
    public bool ShouldSerializeCopyProvidingDisabled() => __pbn__CopyProvidingDisabled != null;
    public void ResetCopyProvidingDisabled() => __pbn__CopyProvidingDisabled = null;
    private bool? __pbn__CopyProvidingDisabled;

    [ProtoMember(35, Name = @"legalEntityId")]
    public long LegalEntityId
    {
        get => __pbn__LegalEntityId ?? default;
        set => __pbn__LegalEntityId = value;
    }
    public bool ShouldSerializeLegalEntityId() => __pbn__LegalEntityId != null;
    public void ResetLegalEntityId() => __pbn__LegalEntityId = null;
    private long? __pbn__LegalEntityId;

    [ProtoMember(36, Name = @"disablePasswordLogin")]
    public bool DisablePasswordLogin
    {
        get => __pbn__DisablePasswordLogin ?? default;
        set => __pbn__DisablePasswordLogin = value;
    }
    public bool ShouldSerializeDisablePasswordLogin() => __pbn__DisablePasswordLogin != null;
    public void ResetDisablePasswordLogin() => __pbn__DisablePasswordLogin = null;
    private bool? __pbn__DisablePasswordLogin;

    /// <summary>
    /// This is the one boolean whose fallback is true rather than false. An unset AllowWorseGSL
    /// reads as true. Calling ResetAllowWorseGSL turns the getter back to true, not false, and
    /// leaves the field off the wire.
    /// </summary>
    [ProtoMember(37, Name = @"allowWorseGSL")]
    [DefaultValue(true)]
    public bool AllowWorseGSL
    {
        // The fallback here must stay equal to the DefaultValue(true) attribute above. If they
        // differ, an unset field reads differently here than in code that trusts the declared
        // default.
        get => __pbn__AllowWorseGSL ?? true;
        set => __pbn__AllowWorseGSL = value;
    }
    public bool ShouldSerializeAllowWorseGSL() => __pbn__AllowWorseGSL != null;
    public void ResetAllowWorseGSL() => __pbn__AllowWorseGSL = null;
    private bool? __pbn__AllowWorseGSL;

    [ProtoMember(38, Name = @"isFakeSpreadBetting")]
    public bool IsFakeSpreadBetting
    {
        get => __pbn__IsFakeSpreadBetting ?? default;
        set => __pbn__IsFakeSpreadBetting = value;
    }
    public bool ShouldSerializeIsFakeSpreadBetting() => __pbn__IsFakeSpreadBetting != null;
    public void ResetIsFakeSpreadBetting() => __pbn__IsFakeSpreadBetting = null;
    private bool? __pbn__IsFakeSpreadBetting;

    [ProtoMember(39, Name = @"negativeBalanceProtection")]
    public bool NegativeBalanceProtection
    {
        get => __pbn__NegativeBalanceProtection ?? default;
        set => __pbn__NegativeBalanceProtection = value;
    }
    public bool ShouldSerializeNegativeBalanceProtection() => __pbn__NegativeBalanceProtection != null;
    public void ResetNegativeBalanceProtection() => __pbn__NegativeBalanceProtection = null;
    private bool? __pbn__NegativeBalanceProtection;

    [ProtoMember(40, Name = @"allowTraderChangeSO")]
    public bool AllowTraderChangeSO
    {
        get => __pbn__AllowTraderChangeSO ?? default;
        set => __pbn__AllowTraderChangeSO = value;
    }
    public bool ShouldSerializeAllowTraderChangeSO() => __pbn__AllowTraderChangeSO != null;
    public void ResetAllowTraderChangeSO() => __pbn__AllowTraderChangeSO = null;
    private bool? __pbn__AllowTraderChangeSO;

    [ProtoMember(41, Name = @"sharedAccessEnabled")]
    public bool SharedAccessEnabled
    {
        get => __pbn__SharedAccessEnabled ?? default;
        set => __pbn__SharedAccessEnabled = value;
    }
    public bool ShouldSerializeSharedAccessEnabled() => __pbn__SharedAccessEnabled != null;
    public void ResetSharedAccessEnabled() => __pbn__SharedAccessEnabled = null;
    private bool? __pbn__SharedAccessEnabled;

    /// <summary>
    /// The DefaultValue attribute names MOST_MARGIN_USED_FIRST as the declared default for field
    /// 42.
    /// </summary>
    [ProtoMember(42, Name = @"stopOutStrategy")]
    [DefaultValue(ProtoStopOutStrategy.MOST_MARGIN_USED_FIRST)]
    public ProtoStopOutStrategy StopOutStrategy
    {
        // When the field is unset, this returns default(ProtoStopOutStrategy), which is the enum
        // member whose numeric value is zero.
        get => __pbn__StopOutStrategy ?? default;
        set => __pbn__StopOutStrategy = value;
    }
    public bool ShouldSerializeStopOutStrategy() => __pbn__StopOutStrategy != null;
    public void ResetStopOutStrategy() => __pbn__StopOutStrategy = null;
    private ProtoStopOutStrategy? __pbn__StopOutStrategy;

    /// <summary>
    /// ZigZag encoding maps signed values to unsigned ones before the varint step: 0 becomes 0, -1
    /// becomes 1, 1 becomes 2, and -2 becomes 3. This keeps small negative limits to a byte or two
    /// instead of ten. A peer must read field 43 as a ZigZag integer, or it will decode different
    /// numbers.
    /// </summary>
    [ProtoMember(43, Name = @"negativeBalanceProtectionLimitUsd", DataFormat = DataFormat.ZigZag)]
    public int NegativeBalanceProtectionLimitUsd
    {
        get => __pbn__NegativeBalanceProtectionLimitUsd ?? default;
        set => __pbn__NegativeBalanceProtectionLimitUsd = value;
    }
    public bool ShouldSerializeNegativeBalanceProtectionLimitUsd() => __pbn__NegativeBalanceProtectionLimitUsd != null;
    public void ResetNegativeBalanceProtectionLimitUsd() => __pbn__NegativeBalanceProtectionLimitUsd = null;
    private int? __pbn__NegativeBalanceProtectionLimitUsd;

    /// <summary>
    /// Implemented explicitly, so the method is reachable only through IExtensible. protobuf-net
    /// calls it when it needs somewhere to store or read unknown fields. Passing false returns the
    /// existing store or null, without allocating one.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    /// <summary>
    /// Also an explicit interface implementation, so it is called only through
    /// ILoggableProtoObject. It builds a log entry for the group from the current state of the
    /// object, and it does not change that state.
    /// </summary>
    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
    {
        // Members are logged in alphabetical order, each with its ShouldSerialize result, so the
        // builder can tell set values from fallbacks. GroupId goes in without a flag, and the two
        // lists go through ListProperty. The two negative-balance-protection fields go through
        // SecureProperty, and the update timestamp goes through TimestampProperty. A new
        // ProtoMember only appears in logs if a matching call is added to this chain.
        builder
            .Property(AllowTraderChangeSO, ShouldSerializeAllowTraderChangeSO(), nameof(AllowTraderChangeSO))
            .Property(AllowWorseGSL, ShouldSerializeAllowWorseGSL(), nameof(AllowWorseGSL))
            .Property(BlockedChannels, ShouldSerializeBlockedChannels(), nameof(BlockedChannels))
            .Property(BonusConversionRate, ShouldSerializeBonusConversionRate(), nameof(BonusConversionRate))
            .Property(BonusConversionRateLots, ShouldSerializeBonusConversionRateLots(), nameof(BonusConversionRateLots))
            .Property(BonusConvertLots, ShouldSerializeBonusConvertLots(), nameof(BonusConvertLots))
            .Property(CopyDisabled, ShouldSerializeCopyDisabled(), nameof(CopyDisabled))
            .Property(CopyProvidingDisabled, ShouldSerializeCopyProvidingDisabled(), nameof(CopyProvidingDisabled))
            .Property(Deleted, ShouldSerializeDeleted(), nameof(Deleted))
            .Property(Description, ShouldSerializeDescription(), nameof(Description))
            .ListProperty(DynamicCommission, nameof(DynamicCommission), ListPropertyOptions.None)
            .Property(Enabled, ShouldSerializeEnabled(), nameof(Enabled))
            .Property(FairStopOut, ShouldSerializeFairStopOut(), nameof(FairStopOut))
            .Property(GroupId, nameof(GroupId))
            .Property(HasAccess, ShouldSerializeHasAccess(), nameof(HasAccess))
            .Property(InactivityChargePeriod, ShouldSerializeInactivityChargePeriod(), nameof(InactivityChargePeriod))
            .Property(InactivityFeeAmount, ShouldSerializeInactivityFeeAmount(), nameof(InactivityFeeAmount))
            .Property(InactivityGracePeriod, ShouldSerializeInactivityGracePeriod(), nameof(InactivityGracePeriod))
            .Property(IsDealingDesk, ShouldSerializeIsDealingDesk(), nameof(IsDealingDesk))
            .Property(IsFakeSpreadBetting, ShouldSerializeIsFakeSpreadBetting(), nameof(IsFakeSpreadBetting))
            .Property(LegalEntityId, ShouldSerializeLegalEntityId(), nameof(LegalEntityId))
            .Property(MarginCall, ShouldSerializeMarginCall(), nameof(MarginCall))
            .Property(MarginStopout, ShouldSerializeMarginStopout(), nameof(MarginStopout))
            .Property(MaxAutoExecutionSizeProfileId, ShouldSerializeMaxAutoExecutionSizeProfileId(), nameof(MaxAutoExecutionSizeProfileId))
            .Property(MinimalCommission, ShouldSerializeMinimalCommission(), nameof(MinimalCommission))
            .Property(Name, ShouldSerializeName(), nameof(Name))
            .SecureProperty(NegativeBalanceProtection, ShouldSerializeNegativeBalanceProtection(), nameof(NegativeBalanceProtection))
            .SecureProperty(NegativeBalanceProtectionLimitUsd, ShouldSerializeNegativeBalanceProtectionLimitUsd(), nameof(NegativeBalanceProtectionLimitUsd))
            .Property(PriceStreamId, ShouldSerializePriceStreamId(), nameof(PriceStreamId))
            .Property(RegionId, ShouldSerializeRegionId(), nameof(RegionId))
            .Property(SharedAccessEnabled, ShouldSerializeSharedAccessEnabled(), nameof(SharedAccessEnabled))
            .Property(StopoutDisabled, ShouldSerializeStopoutDisabled(), nameof(StopoutDisabled))
            .Property(StopOutStrategy, ShouldSerializeStopOutStrategy(), nameof(StopOutStrategy))
            .Property(SwapAndDividendProfileId, ShouldSerializeSwapAndDividendProfileId(), nameof(SwapAndDividendProfileId))
            .Property(SwapEnabled, ShouldSerializeSwapEnabled(), nameof(SwapEnabled))
            .ListProperty(Symbol, nameof(Symbol), ListPropertyOptions.None)
            .TimestampProperty(UtcLastUpdateTimestamp, ShouldSerializeUtcLastUpdateTimestamp(), nameof(UtcLastUpdateTimestamp));
    }
}
