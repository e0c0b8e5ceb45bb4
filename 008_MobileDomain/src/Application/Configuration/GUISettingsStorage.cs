/*
 * Mutable storage shape for GUI settings: a version string, an integer format, a broker name and
 * many optional byte-array sections, one per settings area. Every member is a public auto-property
 * and all except Format are nullable, so a new instance has every section null and Format 0. The
 * type only holds the bytes and never interprets them.
 */
namespace Mobile.Domain.Application.Configuration;

public class GUISettingsStorage
{
    public string? Version { get; set; }
    public int Format { get; set; }

    public string? ImmutableSimplifiedBrokerName { get; set; }

    public byte[]? CreateDemoAccount { get; set; }

    public byte[]? CreateLiveAccount { get; set; }

    public byte[]? Charts { get; set; }

    public byte[]? FundsManagement { get; set; }

    public byte[]? CTID { get; set; }

    public byte[]? Leverages { get; set; }

    public byte[]? DepositCurrencies { get; set; }

    public byte[]? Language { get; set; }

    public byte[]? ProfileManagement { get; set; }

    public byte[]? Partners { get; set; }

    public byte[]? Jurisdiction { get; set; }

    public byte[]? PopularMarketsPerCountry { get; set; }

    public byte[]? ContactInformation { get; set; }

    public byte[]? LiveDepositCurrencies { get; set; }

    public byte[]? DemoDepositCurrencies { get; set; }

    public byte[]? BrokerOAuth { get; set; }
}
