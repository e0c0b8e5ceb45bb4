/*
 * Request message for creating a manager portfolio, serialized by protobuf-net with fields 1 to
 * 14. Required fields are plain auto-properties that are always written. Optional ones keep a
 * nullable backing field whose null state means absent; a ShouldSerialize method checks that state
 * and a Reset method clears it. The Log method feeds each content field to the log builder in
 * alphabetical order, passing the presence flag for the optional ones. IHasPayloadType exposes the
 * payload tag as a uint.
 */
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;

using Core.Protobuf.Common;

namespace Core.Protobuf.JavaMirror.Messages;

[ProtoContract]
[DebuggerDisplay("CommissionRate:{CommissionRate};Description:{Description};LiveOnly:{LiveOnly};LoginForFees:{LoginForFees};ManagementFee:{ManagementFee};MinInvestmentInUsd:{MinInvestmentInUsd};PayloadType:{PayloadType};PerformanceFee:{PerformanceFee};PortfolioImage:{PortfolioImage};PortfolioName:{PortfolioName};PrivacySettings:{PrivacySettings};RiskProfile:{RiskProfile};ShowOpenPositions:{ShowOpenPositions};TraderLogin:{TraderLogin}")]
public class ProtoJMv1ManagerPortfolioCreateReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    /// <summary>
    /// Holds fields read from the wire that this class does not map, so they survive a
    /// read-then-write round trip.
    /// </summary>
    private IExtension __pbn__extensionData;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.JM_V1_CREATE_PORTFOLIO_REQ)]
    public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.JM_V1_CREATE_PORTFOLIO_REQ); set => __pbn__PayloadType = value; }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCHPayloadType? __pbn__PayloadType;

    /// <summary>
    /// IsRequired makes protobuf-net write fields 2 to 6, 9, 11 and 14 even when they hold zero,
    /// since these properties have no presence tracking.
    /// </summary>
    [ProtoMember(2, Name = "traderLogin", IsRequired = true)]
    public long TraderLogin { get; set; }
    [ProtoMember(3, Name = "description", IsRequired = true)]
    public string Description { get; set; }
    [ProtoMember(4, Name = "commissionRate", IsRequired = true)]
    public int CommissionRate { get; set; }
    [ProtoMember(5, Name = "managementFee", IsRequired = true)]
    public int ManagementFee { get; set; }
    [ProtoMember(6, Name = "performanceFee", IsRequired = true)]
    public int PerformanceFee { get; set; }
    [ProtoMember(7, Name = "privacySettings"), DefaultValue(ProtoJMPrivacySettings.NO_LIMITS)]
    public ProtoJMPrivacySettings PrivacySettings { get => __pbn__PrivacySettings.GetValueOrDefault(); set => __pbn__PrivacySettings = value; }
    public bool ShouldSerializePrivacySettings() => __pbn__PrivacySettings is not null;
    public void ResetPrivacySettings() => __pbn__PrivacySettings = null;
    private ProtoJMPrivacySettings? __pbn__PrivacySettings;

    [ProtoMember(8, Name = "liveOnly"), DefaultValue(false)]
    public bool LiveOnly { get => __pbn__LiveOnly.GetValueOrDefault(); set => __pbn__LiveOnly = value; }
    public bool ShouldSerializeLiveOnly() => __pbn__LiveOnly is not null;
    public void ResetLiveOnly() => __pbn__LiveOnly = null;
    private bool? __pbn__LiveOnly;

    [ProtoMember(9, Name = "loginForFees", IsRequired = true)]
    public long LoginForFees { get; set; }
    [ProtoMember(10, Name = "showOpenPositions"), DefaultValue(ProtoJMVisibility.TO_ALL)]
    public ProtoJMVisibility ShowOpenPositions { get => __pbn__ShowOpenPositions.GetValueOrDefault(); set => __pbn__ShowOpenPositions = value; }
    public bool ShouldSerializeShowOpenPositions() => __pbn__ShowOpenPositions is not null;
    public void ResetShowOpenPositions() => __pbn__ShowOpenPositions = null;
    private ProtoJMVisibility? __pbn__ShowOpenPositions;

    [ProtoMember(11, Name = "minInvestmentInUsd", IsRequired = true)]
    public long MinInvestmentInUsd { get; set; }
    [ProtoMember(12, Name = "riskProfile"), DefaultValue(ProtoJMRiskProfile.CONSERVATIVE)]
    public ProtoJMRiskProfile RiskProfile { get => __pbn__RiskProfile.GetValueOrDefault(ProtoJMRiskProfile.CONSERVATIVE); set => __pbn__RiskProfile = value; }
    public bool ShouldSerializeRiskProfile() => __pbn__RiskProfile is not null;
    public void ResetRiskProfile() => __pbn__RiskProfile = null;
    private ProtoJMRiskProfile? __pbn__RiskProfile;

    [ProtoMember(13, Name = "portfolioImage")]
    public byte[] PortfolioImage { get => __pbn__PortfolioImage; set => __pbn__PortfolioImage = value; }
    public bool ShouldSerializePortfolioImage() => __pbn__PortfolioImage is not null;
    public void ResetPortfolioImage() => __pbn__PortfolioImage = null;
    private byte[] __pbn__PortfolioImage;

    [ProtoMember(14, Name = "portfolioName", IsRequired = true)]
    public string PortfolioName { get; set; }

    /// <summary>
    /// Fields go out in alphabetical order with PayloadType left out; optional fields also pass
    /// their ShouldSerialize result, so an unset LiveOnly and an explicit false reach the builder
    /// as different calls.
    /// </summary>
    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        => builder
            .Property(CommissionRate, nameof(CommissionRate))
            .Property(Description, nameof(Description))
            .Property(LiveOnly, ShouldSerializeLiveOnly(), nameof(LiveOnly))
            .Property(LoginForFees, nameof(LoginForFees))
            .Property(ManagementFee, nameof(ManagementFee))
            .Property(MinInvestmentInUsd, nameof(MinInvestmentInUsd))
            .Property(PerformanceFee, nameof(PerformanceFee))
            .Property(PortfolioImage, ShouldSerializePortfolioImage(), nameof(PortfolioImage))
            .Property(PortfolioName, nameof(PortfolioName))
            .Property(PrivacySettings, ShouldSerializePrivacySettings(), nameof(PrivacySettings))
            .Property(RiskProfile, ShouldSerializeRiskProfile(), nameof(RiskProfile))
            .Property(ShowOpenPositions, ShouldSerializeShowOpenPositions(), nameof(ShowOpenPositions))
            .Property(TraderLogin, nameof(TraderLogin));

    /// <summary>
    /// Reports the tag's numeric value, which is the create-request value when the tag is unset.
    /// </summary>
    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
