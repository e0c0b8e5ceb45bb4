namespace Mobile.AlgoModel.Messages.SymbolsApi;

/// <summary>
/// The settings of a symbol an algo can read: sizes, digits and volume limits.
/// </summary>
public sealed class SymbolInfoData
{
    public long Id { get; init; }

    public string Name { get; init; }

    public string Description { get; init; }

    public double LotSize { get; init; }

    public double TickSize { get; init; }

    public double PipSize { get; init; }

    public int Digits { get; init; }

    public int PipPosition { get; init; }

    public double VolumeInUnitsMin { get; init; }

    public double VolumeInUnitsMax { get; init; }

    public double VolumeInUnitsStep { get; init; }
}
