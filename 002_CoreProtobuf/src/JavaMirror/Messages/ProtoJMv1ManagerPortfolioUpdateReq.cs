/*
 * Request that updates the portfolio keyed by StrategyProviderId in field 2, serialized by
 * protobuf-net with fields 1 to 13. Most settings, including privacy, visibility and live-only,
 * are required here and always written. The three fee and commission integers and the risk profile
 * are optional, with nullable backing fields. ShouldSerialize methods report presence for those
 * fields, Reset methods clear it, and the Log method forwards each presence flag so that 0 and
 * unset stay distinct.
 */
using System.ComponentModel;
using System.Diagnostics;
using ProtoBuf;

using Core.Protobuf.Common;


namespace Core.Protobuf.JavaMirror.Messages;

[ProtoContract]
[DebuggerDisplay("CommissionRate:{CommissionRate};Description:{Description};LiveOnly:{LiveOnly};LoginForFees:{LoginForFees};ManagementFee:{ManagementFee};MinInvestmentInUsd:{MinInvestmentInUsd};PayloadType:{PayloadType};PerformanceFee:{PerformanceFee};PortfolioName:{PortfolioName};PrivacySettings:{PrivacySettings};RiskProfile:{RiskProfile};ShowOpenPositions:{ShowOpenPositions};StrategyProviderId:{StrategyProviderId}")]
public class ProtoJMv1ManagerPortfolioUpdateReq : IExtensible, ILoggableProtoObject, IHasPayloadType
{
    private IExtension __pbn__extensionData;
    /// <summary>
    /// Keeps unmapped wire fields so that a read-modify-write cycle does not drop them.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = "payloadType"), DefaultValue(ProtoCHPayloadType.JM_V1_PORTFOLIO_UPDATE_REQ)]
    public ProtoCHPayloadType PayloadType { get => __pbn__PayloadType.GetValueOrDefault(ProtoCHPayloadType.JM_V1_PORTFOLIO_UPDATE_REQ); set => __pbn__PayloadType = value; }
    public bool ShouldSerializePayloadType() => __pbn__PayloadType is not null;
    public void ResetPayloadType() => __pbn__PayloadType = null;
    private ProtoCHPayloadType? __pbn__PayloadType;

    [ProtoMember(2, Name = "strategyProviderId", IsRequired = true)]
    public long StrategyProviderId { get; set; }
    [ProtoMember(3, Name = "description", IsRequired = true)]
    public string Description { get; set; }
    [ProtoMember(4, Name = "privacySettings", IsRequired = true)]
    public ProtoJMPrivacySettings PrivacySettings { get; set; }
    [ProtoMember(5, Name = "managementFee")]
    public int ManagementFee { get => __pbn__ManagementFee.GetValueOrDefault(); set => __pbn__ManagementFee = value; }
    public bool ShouldSerializeManagementFee() => __pbn__ManagementFee is not null;
    public void ResetManagementFee() => __pbn__ManagementFee = null;
    private int? __pbn__ManagementFee;

    [ProtoMember(6, Name = "performanceFee")]
    public int PerformanceFee { get => __pbn__PerformanceFee.GetValueOrDefault(); set => __pbn__PerformanceFee = value; }
    public bool ShouldSerializePerformanceFee() => __pbn__PerformanceFee is not null;
    public void ResetPerformanceFee() => __pbn__PerformanceFee = null;
    private int? __pbn__PerformanceFee;

    [ProtoMember(7, Name = "commissionRate")]
    public int CommissionRate { get => __pbn__CommissionRate.GetValueOrDefault(); set => __pbn__CommissionRate = value; }
    public bool ShouldSerializeCommissionRate() => __pbn__CommissionRate is not null;
    public void ResetCommissionRate() => __pbn__CommissionRate = null;
    private int? __pbn__CommissionRate;

    [ProtoMember(8, Name = "liveOnly", IsRequired = true)]
    public bool LiveOnly { get; set; }
    [ProtoMember(9, Name = "loginForFees", IsRequired = true)]
    public long LoginForFees { get; set; }
    [ProtoMember(10, Name = "showOpenPositions", IsRequired = true)]
    public ProtoJMVisibility ShowOpenPositions { get; set; }
    [ProtoMember(11, Name = "minInvestmentInUsd", IsRequired = true)]
    public long MinInvestmentInUsd { get; set; }
    [ProtoMember(12, Name = "riskProfile"), DefaultValue(ProtoJMRiskProfile.CONSERVATIVE)]
    public ProtoJMRiskProfile RiskProfile { get => __pbn__RiskProfile.GetValueOrDefault(ProtoJMRiskProfile.CONSERVATIVE); set => __pbn__RiskProfile = value; }
    public bool ShouldSerializeRiskProfile() => __pbn__RiskProfile is not null;
    public void ResetRiskProfile() => __pbn__RiskProfile = null;
    private ProtoJMRiskProfile? __pbn__RiskProfile;

    [ProtoMember(13, Name = "portfolioName", IsRequired = true)]
    public string PortfolioName { get; set; }

    /// <summary>
    /// Logs all twelve content fields in alphabetical order with PayloadType excluded; only the
    /// four optional ones pass a presence flag.
    /// </summary>
    void ILoggableProtoObject.Log(IProtoLogBuilder builder)
        => builder
            .Property(CommissionRate, ShouldSerializeCommissionRate(), nameof(CommissionRate))
            .Property(Description, nameof(Description))
            .Property(LiveOnly, nameof(LiveOnly))
            .Property(LoginForFees, nameof(LoginForFees))
            .Property(ManagementFee, ShouldSerializeManagementFee(), nameof(ManagementFee))
            .Property(MinInvestmentInUsd, nameof(MinInvestmentInUsd))
            .Property(PerformanceFee, ShouldSerializePerformanceFee(), nameof(PerformanceFee))
            .Property(PortfolioName, nameof(PortfolioName))
            .Property(PrivacySettings, nameof(PrivacySettings))
            .Property(RiskProfile, ShouldSerializeRiskProfile(), nameof(RiskProfile))
            .Property(ShowOpenPositions, nameof(ShowOpenPositions))
            .Property(StrategyProviderId, nameof(StrategyProviderId));

    /// <summary>
    /// Exposes the tag as a uint, which is the value of JM_V1_PORTFOLIO_UPDATE_REQ when the tag is
    /// unset.
    /// </summary>
    uint IHasPayloadType.PayloadType => (uint)PayloadType;
}
