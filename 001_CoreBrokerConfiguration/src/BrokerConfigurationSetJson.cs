/*
 * Defines the object shape that System.Text.Json fills from broker configuration JSON. The root
 * holds a version number and a map of broker entries. Each entry is split into sections: broker
 * info, feature switches, network, funds, swap-free, FIX API, shared mobile, Android, touch and
 * cross-broker. Each section is a plain settable property bag. A section missing from the JSON
 * stays null, and a missing value keeps its CLR default (false, 0 or null).
 * BrokerConfigurationTranslator turns those nulls into fallback values and warning messages;
 * nothing here validates.
 */
using System.Text.Json.Serialization;

namespace Core.BrokerConfiguration;

/// <summary>
/// Root of one configuration document, as returned by DeserializeBrokerConfigurationJsonService.
/// </summary>
public class BrokerConfigurationSetJson
{
    /// <summary>
    /// The translator reads only the dictionary values, so the string keys never reach the produced
    /// configurations. If "brokers" is absent this stays null, and Translate then returns no
    /// brokers and one warning.
    /// </summary>
    [JsonPropertyName("brokers")] public Dictionary<string, BrokerConfigurationJson> Brokers { get; set; }

    /// <summary>
    /// The C# name differs from the JSON key it binds to. BrokerConfigurationTranslator does not
    /// read this value.
    /// </summary>
    [JsonPropertyName("comparableVersionNumber")]
    public int CompatibleVersionNumber { get; set; }
}

/// <summary>
/// One broker's entry. Each section is a nested object that is null when its key is absent, which
/// is why the translator reads every section through ?. with a fallback.
/// </summary>
public class BrokerConfigurationJson
{
    /// <summary>
    ///     Is in XML as BrokerInfo
    /// </summary>
    [JsonPropertyName("BrokerInfo")]
    public BrokerInfoJson BrokerInfo { get; set; }

    /// <summary>
    ///     Is in XML as FeatureSwitchingInfo
    /// </summary>
    [JsonPropertyName("FeatureSwitchingInfo")]
    public FeatureSwitchingInfoJson FeatureSwitchingInfo { get; set; }

    /// <summary>
    ///     Is in XML as NetworkInfo
    /// </summary>
    [JsonPropertyName("NetworkInfo")]
    public NetworkInfoJson NetworkInfo { get; set; }

    /// <summary>
    ///     Is in XML as FundsManagement
    /// </summary>
    [JsonPropertyName("FundsManagement")]
    public FundsManagementJson FundsManagement { get; set; }

    /// <summary>
    ///     Is in XML as SwapFree
    /// </summary>
    [JsonPropertyName("SwapFree")]
    public SwapFreeJson SwapFree { get; set; }

    /// <summary>
    ///     Is in XML as FixApi
    /// </summary>
    [JsonPropertyName("FixApi")]
    public FixApiJson FixApi { get; set; }

    /// <summary>
    ///     Is in XML as Mobile
    /// </summary>
    [JsonPropertyName("Mobile")]
    public MobileJson Mobile { get; set; }

    /// <summary>
    ///     Is in XML as MobileAndroid
    /// </summary>
    [JsonPropertyName("MobileAndroid")]
    public MobileAndroidJson MobileAndroid { get; set; }

    /// <summary>
    ///     Is in XML as MobileTouch
    /// </summary>
    [JsonPropertyName("MobileTouch")]
    public MobileTouchJson MobileTouch { get; set; }

    /// <summary>
    ///     Is in XML as CrossBroker
    /// </summary>
    [JsonPropertyName("CrossBroker")]
    public CrossBrokerJson CrossBroker { get; set; }
}

/// <summary>
/// When this whole section is missing, the translator maps both strings to empty, SortingNumber to
/// 0 and every flag to false.
/// </summary>
public class CrossBrokerJson
{
    [JsonPropertyName("crossbrokergroupname")]
    public string CrossBrokerGroupName { get; set; }

    [JsonPropertyName("isexcludedfrombigcrossbroker")]
    public bool IsExcludedFromBigCrossBroker { get; set; }

    /// <summary>
    ///     isSmallCrossBroker is mapped to this
    /// </summary>
    [JsonPropertyName("isaccountcreationenabled")]
    public bool IsAccountCreationEnabled { get; set; }

    [JsonPropertyName("isfeaturedbroker")] public bool IsFeaturedBroker { get; set; }

    [JsonPropertyName("accountcreationurl")]
    public string AccountCreationUrl { get; set; }

    [JsonPropertyName("sortingnumber")] public int SortingNumber { get; set; }

    [JsonPropertyName("issuspended")] public bool IsSuspended { get; set; }
}

/// <summary>
/// A null Name or ImmutableSimplifiedName here still yields a configuration, but with an empty
/// string and a warning. ImmutableSimplifiedName is also checked against
/// Constants.ImmutableSimplifiedNamePattern.
/// </summary>
public class BrokerInfoJson
{
    [JsonPropertyName("name")] public string Name { get; set; }

    [JsonPropertyName("website")] public string WebSite { get; set; }

    /// <summary>
    ///     Is in XML as immutablesimplifiedname
    /// </summary>
    [JsonPropertyName("immutablesimplifiedname")]
    public string ImmutableSimplifiedName { get; set; }

    /// <summary>
    /// Copied to IBrokerConfiguration.IsUSTradingEnabled, or false when BrokerInfo is missing.
    /// </summary>
    [JsonPropertyName("isustradingenabled")]
    public bool IsUSTradingEnabled { get; set; }
}

/// <summary>
/// Both switches become false in the translator when this section is absent.
/// </summary>
public class FeatureSwitchingInfoJson
{
    [JsonPropertyName("showautochartists")]
    public bool ShowAutochartists { get; set; }

    [JsonPropertyName("sqaenabled")] public bool SQAEnabled { get; set; }
}

/// <summary>
/// A null PlantId produces the warning "NetworkInfo.PlantId is null" and an empty string.
/// ProxyListUrl is passed through with no fallback, so it may stay null.
/// </summary>
public class NetworkInfoJson
{
    [JsonPropertyName("plantid")] public string PlantId { get; set; }

    [JsonPropertyName("proxylisturl")]
    public string ProxyListUrl { get; set; }
}

public class FundsManagementJson
{
    [JsonPropertyName("isenabled")] public bool IsEnabled { get; set; }
}

public class SwapFreeJson
{
    [JsonPropertyName("isenabled")] public bool IsEnabled { get; set; }
}

public class FixApiJson
{
    [JsonPropertyName("available")] public bool Available { get; set; }
}

/// <summary>
/// Settings shared by both platforms, unlike MobileAndroid and MobileTouch, between which the
/// translator chooses by its isAndroid flag.
/// </summary>
public class MobileJson
{
    [JsonPropertyName("isnotenoughbalanceredirectenabled")]
    public bool IsNotEnoughBalanceRedirectEnabled { get; set; }

    [JsonPropertyName("hidecopyhelpmessagebutton")]
    public bool HideCopyHelpMessageButton { get; set; }

    [JsonPropertyName("showrefer")] public bool ShowRefer { get; set; }

    [JsonPropertyName("showmarketsentiments")]
    public bool ShowMarketSentiments { get; set; }

    [JsonPropertyName("showtradingcentral")]
    public bool ShowTradingCentral { get; set; }

    [JsonPropertyName("iscopyenabled")] public bool IsCopyEnabled { get; set; }

    /// <summary>
    /// System.Text.Json does not apply this attribute when reading. A Mobile object that lacks the
    /// key therefore gives false, and the translator's default of true applies only when the whole
    /// Mobile section is missing.
    /// </summary>
    [JsonPropertyName("iscopyhelpbuttonenabled")]
    [System.ComponentModel.DefaultValue(true)]
    public bool IsCopyHelpButtonEnabled { get; set; }

    [JsonPropertyName("createfollowerconfirmation")]
    public bool CreateFollowerConfirmation { get; set; }

    [JsonPropertyName("issignallinkenabled")]
    public bool IsSignalLinkEnabled { get; set; }

    /// <summary>
    /// The translator replaces 0, which is also the value when the key is missing, with 72.
    /// </summary>
    [JsonPropertyName("copystrategyproviderlastdealhours")]
    public int CopyStrategyProviderLastDealHours { get; set; }

    [JsonPropertyName("isinviteappenabled")]
    public bool IsInviteAppEnabled { get; set; }

    [JsonPropertyName("newauthreq")]
    public bool NewAuthReq { get; set; }
}

/// <summary>
/// Read only when the translator runs with isAndroid true. The Huawei, Amazon and website release
/// versions exist only in this section.
/// </summary>
public class MobileAndroidJson
{
    /// <summary>
    ///     Is in XML as blotterenabled
    /// </summary>
    [JsonPropertyName("isblotterenabled")]
    public bool IsBlotterEnabled { get; set; }

    /// <summary>
    ///     Is in XML as bottommenuenabled
    /// </summary>
    [JsonPropertyName("isbottommenuenabled")]
    public bool IsBottomMenuEnabled { get; set; }

    /// <summary>
    ///     Is in XML as depositappenabled
    /// </summary>
    [JsonPropertyName("isdepositappenabled")]
    public bool IsDepositAppEnabled { get; set; }
    
    /// <summary>
    /// All four version strings are copied unchanged and may be null.
    /// </summary>
    [JsonPropertyName("currentreleasedversion")]
    public string CurrentReleasedVersion { get; set; }

    [JsonPropertyName("currentreleasedversionamazon")]
    public string CurrentReleasedVersionAmazon { get; set; }

    [JsonPropertyName("currentreleasedversionwebsite")]
    public string CurrentReleasedVersionWebsite { get; set; }

    [JsonPropertyName("currentreleasedversionhuawei")]
    public string CurrentReleasedVersionHuawei { get; set; }

    [JsonPropertyName("isautomateenabled")]
    public bool IsAutomateEnabled { get; set; }
}

/// <summary>
/// Read only when the translator runs with isAndroid false. It carries the same flags as the
/// Android section and a single release version.
/// </summary>
public class MobileTouchJson
{
    /// <summary>
    ///     Is in XML as blotterenabled
    /// </summary>
    [JsonPropertyName("isblotterenabled")]
    public bool IsBlotterEnabled { get; set; }

    /// <summary>
    ///     Is in XML as bottommenuenabled
    /// </summary>
    [JsonPropertyName("isbottommenuenabled")]
    public bool IsBottomMenuEnabled { get; set; }

    /// <summary>
    ///     Is in XML as depositappenabled
    /// </summary>
    [JsonPropertyName("isdepositappenabled")]
    public bool IsDepositAppEnabled { get; set; }
    
    [JsonPropertyName("currentreleasedversion")]
    public string CurrentReleasedVersion { get; set; }

    [JsonPropertyName("isautomateenabled")]
    public bool IsAutomateEnabled { get; set; }
}
