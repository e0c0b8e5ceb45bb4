/*
 * Represents a symbol by name; its pip size and digits come from an attachable Info object and
 * read 0 until one is set.
 */
using Mobile.Indicators.SymbolsAPI;

namespace Mobile.AlgoModel.SymbolsApi.Small;

public class SmallSymbol : ISmallSymbol,SymbolInfo
{
    public SmallSymbol(string symbolName)
    {
        Name = symbolName;
    }

    public string Name { get; }

    public double PipSize => Info?.PipSize??0;

    public int Digits => Info?.Digits??0;

    public SymbolInfo? Info { get; set; }
    public bool IsSubscribed { get; set; }

    public override string ToString()
    {
        // Returns empty text if Name is null.
        return Name??"";
    }
}
