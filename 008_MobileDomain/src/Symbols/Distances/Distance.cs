/*
 * Immutable pair giving one distance in both points and pips; CreateVoid returns the default
 * value, with both amounts zero.
 */
namespace Mobile.Domain.Symbols.Distances
{
    public struct Distance
    {
        public static Distance CreateVoid()
        {
            return new Distance();
        }

        public Distance(decimal valueInPoints, decimal valueInPips)
        {
            ValueInPoints = valueInPoints;
            ValueInPips = valueInPips;
        }

        public decimal ValueInPoints { get; }

        public decimal ValueInPips { get; }
    }
}
