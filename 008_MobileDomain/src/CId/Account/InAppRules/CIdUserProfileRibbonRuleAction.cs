/*
 * Link targets of a ribbon action. The in-app URL comes from the JSON key spelled exactly
 * "urlinApp".
 */
using System.Text.Json.Serialization;

namespace Mobile.Domain.CId.Account.InAppRules;

public class CIdUserProfileRibbonRuleAction
{
    [JsonPropertyName("urlinApp")]
    public string UrlInApp { get; set; }

    [JsonPropertyName("urlExternal")]
    public string UrlExternal { get; set; }
}
