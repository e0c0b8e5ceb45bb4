/*
 * Base for volume limits that derives lot quantities by dividing by LotSize and checks a volume
 * against the limits.
 */
namespace Mobile.Domain.Symbols
{
    public abstract class VolumeConstraintsBase : IVolumeConstraints
    {
        public abstract decimal Min { get; }
        public abstract decimal Max { get; }
        public abstract decimal Step { get; }
        public abstract decimal LotSize { get; }

        public decimal MinQuantity => LotSize > 0.0m ? Min / LotSize : 0.0m;

        public decimal MaxQuantity => LotSize > 0.0m ? Max / LotSize : 0.0m;

        public decimal StepQuantity => LotSize > 0.0m ? Step / LotSize : 0.0m;

        public bool IsVolumeValid(decimal volume)
        {
            // Checks bounds and step. With Step 1000, a volume of 2500 leaves 500 and fails, while
            // 3000 passes.
            return volume >= Min && volume <= Max && (volume % Step) <= 0.0m;
        }
    }
}
