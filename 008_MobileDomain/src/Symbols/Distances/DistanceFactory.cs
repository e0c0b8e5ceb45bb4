/*
 * Turns a distance given either in points or as a percentage of a quote into a Distance carrying
 * both points and pips. It uses the quote's digit count for the percentage case and delegates the
 * points-to-pips step to the injected converter.
 */
using System;
using Core.Container;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.Distances
{
    [Export(InstanceKind.PerRequest, typeof(IDistanceFactory))]
    public class DistanceFactory : IDistanceFactory
    {
        private readonly IPointsToPipsConverter _pointsToPipsConverter;

        public DistanceFactory(IPointsToPipsConverter pointsToPipsConverter)
        {
            _pointsToPipsConverter = pointsToPipsConverter;
        }

        public Distance CreateDistance(SymbolDistanceType distanceType, decimal distance, Quote? price)
        {
            // Without a quote there is no price or digit count to work from, so the result is the
            // zero-valued void distance.
            if (price == null)
            {
                return Distance.CreateVoid();
            }

            decimal distanceInPoints;
            switch (distanceType)
            {
                case SymbolDistanceType.DistanceInPoints:
                    distanceInPoints = distance;
                    break;
                case SymbolDistanceType.DistanceInPercentage:
                    // Example: price 1.23456 with 5 digits and distance 0.5 (%) gives 1.23456 ×
                    // 0.01 × 0.5 × 100000 = 617.28, rounded up to 618 points.
                    distanceInPoints = Math.Ceiling(price.Value.Value * 0.01m * distance * (decimal)Math.Pow(10, price.Value.DigitsInfo.Digits));
                    break;
                default:
                    throw new ArgumentOutOfRangeException("distanceType", $"Unsupported value: {distanceType}");
            }

            // The pips are always derived from the points, so both fields describe the same
            // distance.
            var distanceInPips = _pointsToPipsConverter.PointsToPips(price.Value.DigitsInfo, distanceInPoints);
            return new Distance(distanceInPoints, distanceInPips);
        }
    }
}
