/*
 * Volume limits whose four values can be replaced in place.
 */
namespace Mobile.Domain.Symbols
{
    public class VolumeConstraints : VolumeConstraintsBase
    {
        private decimal _lotSize;
        private decimal _max;
        private decimal _min;
        private decimal _step;

        public VolumeConstraints(decimal min, decimal max, decimal step, decimal lotSize)
        {
            _min = min;
            _max = max;
            _step = step;
            _lotSize = lotSize;
        }

        public override decimal Min => _min;
        public override decimal Step => _step;
        public override decimal Max => _max;
        public override decimal LotSize => _lotSize;

        /// <summary>
        /// Copies all four values from another constraint set, so holders of this same instance see
        /// the new limits without swapping references.
        /// </summary>
        public void Update(IVolumeConstraints volumeConstraints)
        {
            _min = volumeConstraints.Min;
            _max = volumeConstraints.Max;
            _step = volumeConstraints.Step;
            _lotSize = volumeConstraints.LotSize;
        }
    }
}
