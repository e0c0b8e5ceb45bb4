/*
 * Top of the rules JSON: the object under the key "rules" becomes Rules.
 */
using System.Text.Json.Serialization;

namespace Mobile.Domain.CId.Account.InAppRules;

public record CIdUserProfileRulesRoot
{
    [JsonPropertyName("rules")]
    public CIdUserProfileRules Rules { get; set; }
}
