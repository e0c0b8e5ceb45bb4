/*
 * Pairs country alpha-2 codes with ordered symbol names; both start empty, not null.
 */
namespace Core.GuiSettings.Model;

public class PopularMarketsSet
{
    public string[] CountriesAlpha2Codes { get; set; } = [];

    public string[] OrderedSymbolNames { get; set; } = [];
}
