/*
 * Converts volume limits into size constraints, either in lots (values divided by lot size, 0 when
 * lot size isn't positive) or in raw units unchanged.
 */
namespace Mobile.Domain.Symbols
{
    public static class VolumeConstraintsExtensions
    {
        public static ISizeConstraints ToLotsConstraints(this IVolumeConstraints constraints)
        {
            return new SizeConstraints(constraints.MinQuantity, constraints.MaxQuantity, constraints.StepQuantity);
        }

        public static ISizeConstraints ToUnitsConstraints(this IVolumeConstraints constraints)
        {
            return new SizeConstraints(constraints.Min, constraints.Max, constraints.Step);
        }
    }
}
