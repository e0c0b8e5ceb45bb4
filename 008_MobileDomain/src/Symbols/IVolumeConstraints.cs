/*
 * Limits on order volume (minimum, step and maximum), their quantity counterparts and the lot
 * size, plus a check of whether a given volume is valid.
 */
namespace Mobile.Domain.Symbols
{
    public interface IVolumeConstraints
    {
        decimal Min { get; }
        decimal Step { get; }
        decimal Max { get; }
        decimal MinQuantity { get; }
        decimal StepQuantity { get; }
        decimal MaxQuantity { get; }
        decimal LotSize { get; }

        bool IsVolumeValid(decimal volume);
    }
}
