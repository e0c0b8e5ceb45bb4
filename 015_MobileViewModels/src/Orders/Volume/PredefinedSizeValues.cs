using System.Collections.Generic;

namespace Mobile.ViewModels.Orders.Volume;

/// <summary>
/// The preset sizes offered in the size control, in ascending order (PredefinedSizesFactory
/// relies on the order): volumes for units, amounts for stakes.
/// </summary>
public sealed class PredefinedSizeValues
{
    public static readonly PredefinedSizeValues Standard = new(new decimal[]
    {
        1_000, 2_000, 5_000, 10_000, 20_000, 50_000, 100_000, 200_000, 500_000, 1_000_000,
        2_000_000, 5_000_000, 10_000_000
    });

    private static readonly decimal[] StandardStakes =
    {
        1, 2, 5, 10, 20, 50, 100, 200, 500, 1_000, 2_000, 5_000, 10_000
    };

    private PredefinedSizeValues(IReadOnlyList<decimal> volumes)
    {
        Volumes = volumes;
    }

    public IReadOnlyList<decimal> Volumes { get; }

    public static IEnumerable<decimal> GetStandardStakes()
    {
        return StandardStakes;
    }
}
