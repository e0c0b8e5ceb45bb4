/*
 * Ribbon rule read with System.Text.Json. Every property is nullable, so a key missing from the
 * JSON leaves that property null.
 */
using System.Text.Json.Serialization;

namespace Mobile.Domain.CId.Account.InAppRules;

public record CIdUserProfileRibbonRule
{
    [JsonPropertyName("enabled")]
    public bool? Enabled { get; set; }

    [JsonPropertyName("closable")]
    public bool? Closable { get; set; }

    [JsonPropertyName("title")]
    public string? Title { get; set; }

    [JsonPropertyName("color")]
    public string? Color { get; set; }

    [JsonPropertyName("action")]
    public CIdUserProfileRibbonRuleAction? Action { get; set; }
}
