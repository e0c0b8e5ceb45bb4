namespace Mobile.Domain.Blotter.Events;

using Sizes;

public interface IBlotterSize
{
}

public static class BlotterSizeExtensions
{
    public static Size ToDomainSize(this IBlotterSize blotterSize, decimal lotSize)
    {
        // Volume needs lotSize to become a Size, while a stake ignores lotSize. Any other
        // IBlotterSize implementation throws InvalidOperationException.
        return blotterSize switch
        {
            ContractForDifferenceBlotterSize cfdSize => Size.FromVolume(cfdSize.Volume, lotSize),
            SpreadBettingBlotterSize sbSize => Size.FromStake(sbSize.Stake),
            _ => throw new InvalidOperationException("unachievable line")
        };
    }
}

public sealed class ContractForDifferenceBlotterSize : IBlotterSize
{
    public ContractForDifferenceBlotterSize(decimal volume, string measurementUnits)
    {
        Volume = volume;
        MeasurementUnits = measurementUnits;
    }

    public string MeasurementUnits { get; }
    public decimal Volume { get; }
}
