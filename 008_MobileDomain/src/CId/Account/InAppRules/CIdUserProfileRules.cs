/*
 * Holds the ribbon rule found under the JSON key "ribbon".
 */
using System.Text.Json.Serialization;

namespace Mobile.Domain.CId.Account.InAppRules;

public record CIdUserProfileRules
{
    [JsonPropertyName("ribbon")]
    public CIdUserProfileRibbonRule RibbonRule { get; set; }
}
