/*
 * Immutable data point pairing a day with a follower count, with value equality on both fields.
 * Equals, GetHashCode and the operators agree, so equal points match as keys in sets and
 * dictionaries.
 */
using System;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public class StrategyProviderFollowersChartDay : IStrategyProviderFollowersChartDay, IEquatable<StrategyProviderFollowersChartDay>
    {
        public StrategyProviderFollowersChartDay(DateTime day, long followersCount)
        {
            // The day parameter is stored as DayUtc without any conversion.
            DayUtc = day;
            FollowersCount = followersCount;
        }

        public bool Equals(StrategyProviderFollowersChartDay other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Equal only when both the DateTime and the count match; DateTime equality compares
            // ticks and ignores Kind.
            return DayUtc.Equals(other.DayUtc) && FollowersCount == other.FollowersCount;
        }

        public DateTime DayUtc { get; }

        public long FollowersCount { get; }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Exact type check, so an instance of a derived type never equals a base instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((StrategyProviderFollowersChartDay)obj);
        }

        public override int GetHashCode() => HashCode.Combine(DayUtc, FollowersCount);

        /// <summary>
        /// Routes through object.Equals(object, object), which handles null on either side and then
        /// calls the override above.
        /// </summary>
        public static bool operator ==(StrategyProviderFollowersChartDay left, StrategyProviderFollowersChartDay right) => Equals(left, right);

        public static bool operator !=(StrategyProviderFollowersChartDay left, StrategyProviderFollowersChartDay right) => !Equals(left, right);
    }
}
